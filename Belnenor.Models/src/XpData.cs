/*
 * XP summary with a name, a total held as a string, a colour and an image.
 */
namespace Belnenor.Models
{
    public class XpData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Total { get; set; }
        public string Color { get; set; }
        public Resource Image { get; set; }

        /// <summary>
        /// Empty string when Image is null; otherwise Image.Url as it stands, which may itself be
        /// null.
        /// </summary>
        public string ImageUrl
        {
            get { return Image != null ? this.Image.Url : string.Empty; }
        }
    }
}
