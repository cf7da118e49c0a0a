/*
 * Error code plus the published project as a DTO.
 */
using Belnenor.Models.DTO;

namespace Belnenor.Models
{
	public class ResponsePublishUserProject : ResponseBasic
	{
		public UserProjectDto UserProject { get; set; }
	}
}
