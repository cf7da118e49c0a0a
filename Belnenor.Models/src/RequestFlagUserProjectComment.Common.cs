/*
 * Request that flags the user project comment with the given id.
 */
namespace Belnenor.Models
{
	public class RequestFlagUserProjectComment
	{
		public string CommentId { get; set; }
	}
}
