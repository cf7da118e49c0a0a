/*
 * Names the two sides a camera can face, Front and Back.
 */
namespace Belnenor.Android.General.CameraApi.Core
{
    public enum CameraFacing
    {
        Front,
        Back
    }
}
