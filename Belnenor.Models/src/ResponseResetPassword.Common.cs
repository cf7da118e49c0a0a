/*
 * Password reset reply carrying only an EResetPasswordError value.
 */
namespace Belnenor.Models
{
	public class ResponseResetPassword
	{
		public EResetPasswordError Error { get; set; }
	}
}
