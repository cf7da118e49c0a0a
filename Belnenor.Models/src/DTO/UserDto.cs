/*
 * Extends basic user data with email, stats and purchased courses.
 */
using System.Collections.Generic;

namespace Belnenor.Models.DTO
{
    public class UserDto : UserBasicDataDto
    {
        public string Email { get; set; }

        public UserStatsDto UserStats { get; set; }

        public List<string> PurchasedCourses { get; set; }

        /// <summary>
        /// Calls InitDefault before copying five User fields, so these copies replace any defaults
        /// it set for them; stats start as a new object whose members are all null, and
        /// PurchasedCourses is set to null.
        /// </summary>
        public static UserDto Create(User user)
        {
            var userDto = new UserDto();
            userDto.InitDefault();
            userDto.Id = user.Id;
            userDto.UserType = user.UserType;
            userDto.Image = user.Image;
            userDto.Name = user.Name;
            userDto.Email = user.Email;
            userDto.UserStats = new UserStatsDto();
            userDto.PurchasedCourses = null;
            return userDto;
        }
    }
}
