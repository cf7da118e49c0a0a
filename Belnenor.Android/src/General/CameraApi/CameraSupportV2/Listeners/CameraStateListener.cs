/*
 * Handles the device callbacks for the CameraManager.OpenCamera call in SetCameraInstance, which
 * holds CameraOpenCloseLock's permit until one of these callbacks gives it back.
 */
using Android.Hardware.Camera2;
using Android.Runtime;
using Belnenor.Android.General.CameraApi.CameraSupportV2;

namespace Belnenor.Android.General.CameraApi.CameraSupportV2.Listeners
{
    public class CameraStateListener : CameraDevice.StateCallback
    {
        private readonly CameraV2 Camera;

        public CameraStateListener(CameraV2 camera)
        {
            Camera = camera;
        }

        /// <summary>
        /// The device is stored before StartPreview, which returns early without it, and the permit
        /// is released only after the session is requested.
        /// </summary>
        public override void OnOpened(CameraDevice camera)
        {
            Camera.CameraDevice = camera;
            Camera.StartPreview();
            Camera.CameraOpenCloseLock.Release();
        }

        /// <summary>
        /// The permit goes back, the device is closed and dropped, and IsOppening is cleared so
        /// OpenCamera can try again.
        /// </summary>
        public override void OnDisconnected(CameraDevice camera)
        {
            try
            {
                Camera.CameraOpenCloseLock.Release();
                camera.Close();
                Camera.CameraDevice = null;
                Camera.Parameters.IsOppening = false;
            }
            catch
            {
            }
        }

        public override void OnError(CameraDevice camera, [GeneratedEnum] CameraError error)
        {
            Camera.CameraOpenCloseLock.Release();
            camera.Close();
            Camera.CameraDevice = null;
            Camera.Parameters.IsOppening = false;
        }

        public override void OnClosed(CameraDevice camera)
        {
            base.OnClosed(camera);
            Camera.Parameters.IsOppening = false;
        }
    }
}
