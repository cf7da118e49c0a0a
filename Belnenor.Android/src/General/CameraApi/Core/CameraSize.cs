/*
 * A plain mutable width and height pair used to choose video sizes.
 */
namespace Belnenor.Android.General.CameraApi.Core
{
    public class CameraSize
    {
        public int Width { get; set; }
        public int Height { get; set; }

        public CameraSize(int width, int height)
        {
            Width = width;
            Height = height;
        }
    }
}
