/*
 * Capture callback given to each still capture; it keeps no reference to the camera it is passed
 * and only forwards completion to its base class.
 */
using Android.Hardware.Camera2;

namespace Belnenor.Android.General.CameraApi.CameraSupportV2.Listeners
{
    public class CameraCaptureCallback : CameraCaptureSession.CaptureCallback
    {
        public CameraCaptureCallback(CameraV2 camera)
        {
        }
        public override void OnCaptureCompleted(CameraCaptureSession session, CaptureRequest request, TotalCaptureResult result)
        {
            base.OnCaptureCompleted(session, request, result);
        }
    }
}
