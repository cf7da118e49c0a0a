/*
 * Carries one Apple receipt string to be verified.
 */
namespace Belnenor.Models
{
	public class RequestVerifyAppleReceipt
	{
		public string Receipt { get; set; }
	}
}
