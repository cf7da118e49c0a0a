/*
 * The replacement peer's basic data, with an EPeersError error value.
 */
using Belnenor.Models;
using Belnenor.Models.DTO;

namespace Belnenor.Models
{
	public class ResponseReplacePeer
	{
		public UserBasicDataDto Peer { get; set; }
		public EPeersError Error { get; set; }
	}
}
