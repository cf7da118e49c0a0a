/*
 * User group id and name, with an EUserGroupError error value.
 */
namespace Belnenor.Models
{
	public class ResponseGetUserGroupData
    {
	    public string UserGroupId { get; set; }

	    public string UserGroupName { get; set; }

		public EUserGroupError Error { get; set; }
	}
}
