/*
 * Adds nothing to ResponseBasic, so the reply is just its int error code.
 */
namespace Belnenor.Models
{
	public class ResponseSetReminder : ResponseBasic
	{
	}
}
