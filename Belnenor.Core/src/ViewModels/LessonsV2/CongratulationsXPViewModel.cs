/*
 * Holds the total, color and image for an XP congratulation display and derives a resource-scheme
 * image path from the image.
 */
using Belnenor.Models;

namespace Belnenor.Core.ViewModels.LessonsV2
{
    public class CongratulationsXPViewModel
    {
        public string Total { get; set; }
        public Resource Image { get; set; }
        public string Color { get; set; }
        /// <summary>
        /// With Image.Url "gold" this returns "res:profile_gold"; with no Image, an empty string.
        /// </summary>
        public string ImageUrl
        {
            get
            {
                if (Image != null)
                {
                    return "res:profile_" + Image.Url;
                }

                return string.Empty;
            }

            set
            {
            }
        }
    }
}
