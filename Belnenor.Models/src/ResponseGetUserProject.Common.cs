/*
 * Returns one UserProject model object, not a DTO, together with its comment DTOs and basic data
 * for the related users.
 */
using System.Collections.Generic;
using Belnenor.Models;
using Belnenor.Models.DTO;

namespace Belnenor.Models
{
	public class ResponseGetUserProject : ResponseBasic
	{
		public UserProject UserProject { get; set; }
		public List<UserProjectCommentDto> Comments { get; set; }
		public List<UserBasicDataDto> UsersBasicData { get; set; }
	}
}
