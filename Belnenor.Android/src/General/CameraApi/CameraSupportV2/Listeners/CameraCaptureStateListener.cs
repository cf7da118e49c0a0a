using System;
using Android.Hardware.Camera2;

namespace Belnenor.Android.General.CameraApi.CameraSupportV2.Listeners
{
    /// <summary>
    /// Session callback for the still capture: runs OnConfiguredAction once the session is
    /// configured.
    /// </summary>
    public class CameraCaptureStateListener : CameraCaptureSession.StateCallback
    {
        public Action<CameraCaptureSession> OnConfiguredAction { get; set; }

        public override void OnConfigured(CameraCaptureSession session)
        {
            OnConfiguredAction?.Invoke(session);
        }

        public override void OnConfigureFailed(CameraCaptureSession session)
        {
        }
    }
}
