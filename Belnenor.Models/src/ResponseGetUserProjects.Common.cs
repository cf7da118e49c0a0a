/*
 * Error code, a list of project DTOs and basic data for their users.
 */
using System.Collections.Generic;
using Belnenor.Models.DTO;

namespace Belnenor.Models
{
	public class ResponseGetUserProjects : ResponseBasic
	{
		public List<UserProjectDto> UserProjects { get; set; }
		public List<UserBasicDataDto> UsersData { get; set; }
	}
}
