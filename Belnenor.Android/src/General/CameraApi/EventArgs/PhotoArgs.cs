/*
 * Carries a photo's state; ImageAvailableListener raises it with Taked once Save returns.
 */
namespace Belnenor.Android.General.CameraApi.EventArgs
{
    public class PhotoArgs : System.EventArgs
    {
        public PhotoArgs(PhotoState state)
        {
            State = state;
        }
        public PhotoState State { get; }
    }
}
