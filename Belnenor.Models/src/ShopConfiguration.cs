/*
 * Shop banner link, image, text and order position.
 */
namespace Belnenor.Models
{
    public class ShopConfiguration
    {

        public string BannerUrl { get; set; }
        public string BannerImageUrl { get; set; }
        public int BannerOrder { get; set; }
        public string BannerText { get; set; }

    }
}
