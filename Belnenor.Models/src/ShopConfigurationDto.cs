/*
 * Same four banner fields as ShopConfiguration, kept as a separate type.
 */
namespace Belnenor.Models
{
    public class ShopConfigurationDto
    {
        public string BannerUrl { get; set; }
        public string BannerImageUrl { get; set; }
        public int BannerOrder { get; set; }
        public string BannerText { get; set; }
    }
}
