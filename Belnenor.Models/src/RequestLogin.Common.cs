/*
 * Login request with a user group id, country code, client type and language.
 */
namespace Belnenor.Models
{
	public class RequestLogin
	{
		public string UserGroupId { get; set; }
		public string CountryCode { get; set; }
		public EClientType ClientType { get; set; }
		public string Language { get; set; }
	}
}
