/*
 * A float crop rectangle given by its X and Y origin, width and height.
 */
namespace Belnenor.Models
{
    public class Crop
    {
        public float CropX { get; set; }
        public float CropY { get; set; }
        public float CropWidth { get; set; }
        public float CropHeight { get; set; }
    }
}
