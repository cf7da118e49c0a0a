/*
 * Three camera permission states: Granted, Denied, Request.
 */
namespace Belnenor.Android.General.CameraApi.EventArgs
{
    public enum CameraPermission
    {
        Granted,
        Denied,
        Request
    }
}
