/*
 * Login request carrying an email and a password string.
 */
namespace Belnenor.Models
{
	public class RequestLoginDefault
	{
		public string Email { get; set; }
		public string Password { get; set; }
	}
}
