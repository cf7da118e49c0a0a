/*
 * Carries the permission action that OpenCamera raises through CameraEventHandler when camera
 * permissions are missing.
 */
namespace Belnenor.Android.General.CameraApi.EventArgs
{
    public class CameraArgs : System.EventArgs
    {
        public CameraPermission CameraPermission { get; set; }
        
        public CameraArgs(CameraPermission cameraPermission)
        {
            CameraPermission = cameraPermission;
        }
    }
}
