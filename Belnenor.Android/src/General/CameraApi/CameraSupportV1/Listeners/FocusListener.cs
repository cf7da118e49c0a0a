/*
 * Autofocus callback that, when a tap-to-focus run ends, puts the camera back into
 * continuous-picture focus with no focus areas and restarts the preview.
 */
using Android.Hardware;
using Java.Lang;

namespace Belnenor.Android.General.CameraApi.CameraSupportV1.Listeners
{
    class FocusListener : Java.Lang.Object, Camera.IAutoFocusCallback
    {
        private Camera camera;

        public FocusListener(Camera camera)
        {
            this.camera = camera;
        }
        public void OnAutoFocus(bool success, Camera camera)
        {
            // Uses the camera passed to the callback and does nothing if continuous-picture is
            // already set.
            if (camera.GetParameters().FocusMode == "continuous-picture")
            {
                return;
            }

            var parameters = camera.GetParameters();
            parameters.FocusMode = "continuous-picture";
            if (parameters.MaxNumFocusAreas > 0)
            {
                parameters.FocusAreas = null;
            }

            camera.SetParameters(parameters);
            camera.StartPreview();
        }
    }
}
