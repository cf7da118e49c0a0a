/*
 * Groups the access-code flag, product code and kit purchase link that a Course carries in
 * AccessData.
 */
namespace Belnenor.Models
{
	public class CourseAccessData
	{
		public bool IsAccessCodeRequired { get; set; }
		public string ProductCode { get; set; }
		public string BuyKitUrl { get; set; }
		 
	}
}
