/*
 * Access requirements for a course: whether a code is needed, a product code and a kit purchase
 * link.
 */
namespace Belnenor.Models
{
    public class CourseAccessDataDto
    {
        public bool IsAccessCodeRequired { get; set; }
        public string ProductCode { get; set; }
        public string BuyKitUrl { get; set; }
    }
}
