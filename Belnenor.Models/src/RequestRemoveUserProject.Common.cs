/*
 * Request that removes a user project, identified by its project id and a resource id.
 */
namespace Belnenor.Models
{
	public class RequestRemoveUserProject
	{
		public string UserProjectId { get; set; }
		public string ResourceId { get; set; }
	}
}
