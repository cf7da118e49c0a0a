/*
 * Receives state for the session StartPreview requests. Once configured, or when a surface is
 * prepared, it stores the session on the camera and starts the repeating preview; OnReady then
 * marks the camera open and no longer opening, which makes OpenCamera a no-op and lets CloseCamera
 * proceed.
 */
using Android.Hardware.Camera2;
using Android.Runtime;
using Android.Views;
using Belnenor.Android.General.CameraApi.CameraSupportV2;

namespace Belnenor.Android.General.CameraApi.CameraSupportV2.Listeners
{
    public class CameraCaptureListener : CameraCaptureSession.StateCallback
    {
        private readonly CameraV2 camera;
        public CameraCaptureListener(CameraV2 camera)
        {
            this.camera = camera;
        }

        public override void OnConfigured(CameraCaptureSession session)
        {
            camera.PreviewSession = session;
            camera.UpdatePreview();
        }

        public override void OnConfigureFailed(CameraCaptureSession session)
        { }


        public override void OnSurfacePrepared(CameraCaptureSession session, Surface surface)
        {
            camera.PreviewSession = session;
            camera.UpdatePreview();
        }

        public override void OnReady(CameraCaptureSession session)
        {
            base.OnReady(session);
            camera.Parameters.IsOppen = true;
            camera.Parameters.IsOppening = false;
        }
    }
}
