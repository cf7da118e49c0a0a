/*
 * Token reply with an int error code, the token string and an int Expire value.
 */
namespace Belnenor.Models
{
	public class ResponseToken
	{
		public int Error { get; set; }
		public string Token { get; set; }
		public int Expire { get; set; }
	}
}
