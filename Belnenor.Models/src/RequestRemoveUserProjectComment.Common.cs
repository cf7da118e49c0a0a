/*
 * Request carrying only a user project id for comment removal.
 */
namespace Belnenor.Models
{
	public class RequestRemoveUserProjectComment
	{
		public string UserProjectId { get; set; }
	}
}
