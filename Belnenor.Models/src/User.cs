/*
 * Full user record: identity, image, email, user type, projects, and peers and purchased courses
 * as string lists.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
    public class User
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Image { get; set; }
        public string Email { get; set; }
        public EUserType UserType { get; set; }
        public List<UserProject> UserProjects { get; set; }
        public List<string> Peers { get; set; }
        public List<string> PurchasedCourses { get; set; }
    }
}
