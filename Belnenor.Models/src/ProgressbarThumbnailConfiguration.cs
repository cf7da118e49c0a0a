/*
 * On/off flags for progress-bar thumbnails and their cropping, plus a crop rectangle with the same
 * four fields as Crop.
 */
namespace Belnenor.Models
{
    public class ProgressbarThumbnailConfiguration
    {
        public bool IsEnabled { get; set; }
        public bool IsCroppingEnabled { get; set; }
        public float CropX { get; set; }
        public float CropY { get; set; }
        public float CropWidth { get; set; }
        public float CropHeight { get; set; }
    }
}
