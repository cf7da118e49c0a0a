/*
 * Reduced user view with Id, name, image and user type, without email or lists.
 */
namespace Belnenor.Models
{
    public class UserBasicData
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public EUserType UserType { get; set; }
    }
}
