/*
 * A purchase link with a description, listed in LessonMaterial.PurchaseOptions.
 */
namespace Belnenor.Models
{
    public class MaterialPurchaseOption
    {
        public string Url { get; set; }
        public string Description { get; set; }
    }
}
