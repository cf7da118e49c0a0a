/*
 * Error code plus the peers' project DTOs and basic data for those peers.
 */
using System.Collections.Generic;
using Belnenor.Models.DTO;

namespace Belnenor.Models
{
	public class ResponseGetUserPeersProjects : ResponseBasic
	{
		public List<UserProjectDto> PeersProjects { get; set; }
		public List<UserBasicDataDto> Peers { get; set; }
	}
}
