/*
 * Names the two camera modes, Video and Photo.
 */
namespace Belnenor.Android.General.CameraApi.Core
{
    public enum CameraMode
    {
        Video,
        Photo
    }
}
