/*
 * Mutable camera settings shared between the caller and Camera. The constructor sets defaults:
 * sound on, a 5000 ms video maximum, 480p, photo mode and the back camera. Camera fills
 * CameraCount, PhotoPath and VideoPath, and the backends update IsOppen.
 */
using Belnenor.Models;

namespace Belnenor.Android.General.CameraApi.Core
{
    public class Parameters
    {
        public bool IsOppen { get; set; }
        public bool IsOppening { get; set; }
        public bool IsSoundEnabled { get; set; }
        public int VideoMaxMilliseconds { get; set; }
        public EVideoQuality VideoRecordQuality { get; set; }
        public string PhotoPath { get; set; }
        public string VideoPath { get; set; }
        public int DefaultRotation { get; set; }
        public CameraMode CameraMode { get; set; }
        public CameraFacing CameraFacing { get; set; }

        public int CameraCount { get; set; }

        public Parameters()
        {
            IsOppening = false;
            IsOppen = false;
            IsSoundEnabled = true;
            VideoMaxMilliseconds = 5000;
            VideoRecordQuality = EVideoQuality.Quality480p;
            CameraMode = CameraMode.Photo;
            CameraFacing = CameraFacing.Back;
        }
    }
}
