/*
 * A user group's Id and name.
 */
namespace Belnenor.Models
{
    public class UserGroupData
    {
        public string UserGroupId { get; set; }
        public string UserGroupName { get; set; }
    }
}
