/*
 * Request body that adds comment text to the user project with the given id.
 */
namespace Belnenor.Models
{
	public class RequestAddUserProjectComment
	{
		public string UserProjectId { get; set; }
		public string CommentText { get; set; }
	}
}
