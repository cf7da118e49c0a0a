using System.Collections.Generic;

namespace Belnenor.Models.DTO
{
    public class UserDto : UserBasicDataDto
    {
        public string Email { get; set; }

        public UserStatsDto UserStats { get; set; }

        public List<string> PurchasedCourses { get; set; }

        /// <summary>
        /// Builds a DTO from a User; stats start empty and the purchased course list is left null,
        /// so readers must check for null.
        /// </summary>
        public static UserDto Create(User user)
        {
            var u = new UserDto();
            // Runs before the fields are copied so the copied values win over the defaults.
            u.InitDefault();
            u.Id = user.Id;
            u.UserType = user.UserType;
            u.Image = user.Image;
            u.Name = user.Name;
            u.Email = user.Email;
            u.UserStats = new UserStatsDto();
            u.PurchasedCourses = null;
            return u;
        }
    }
}
