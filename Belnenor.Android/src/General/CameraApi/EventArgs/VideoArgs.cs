/*
 * Event data that carries a single VideoState value, set once at construction.
 */
namespace Belnenor.Android.General.CameraApi.EventArgs
{
    public class VideoArgs : System.EventArgs
    {
        public VideoArgs(VideoState state)
        {
            State = state;
        }

        public VideoState State { get; }
    }
}
