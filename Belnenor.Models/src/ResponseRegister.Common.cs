/*
 * Registration reply carrying only an ELoginError value.
 */
namespace Belnenor.Models
{
	public class ResponseRegister
	{
		public ELoginError Error { get; set; }
	}
}
