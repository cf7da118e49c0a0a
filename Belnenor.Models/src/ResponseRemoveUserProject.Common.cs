/*
 * Error code plus a flag saying whether the user project was deleted.
 */
namespace Belnenor.Models
{
	public class ResponseRemoveUserProject : ResponseBasic
	{
		public bool IsUserProjectDeleted { get; set; }
	}
}
