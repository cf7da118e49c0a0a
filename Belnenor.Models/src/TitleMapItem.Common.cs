/*
 * A map title: text with an image URL and float image width and height.
 */
namespace Belnenor.Models
{
	public class TitleMapItem
	{
        public string Text { get; set; }
        public string ImageUrl { get; set; }
        public float ImageWidth { get; set; }
        public float ImageHeight { get; set; }
    }
}
