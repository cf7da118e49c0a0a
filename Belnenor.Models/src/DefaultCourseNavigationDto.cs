/*
 * Default course navigation sent as a flat list of items.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
    public class DefaultCourseNavigationDto
    {
        /// <summary>
        /// Хардкоржу.
        /// </summary>
        public string Id { get; set; }

        public IList<DefaultCourseNavigationItemDto> Items { get; set; }

        public DefaultCourseNavigationDto()
        {
            // Every instance gets the same fixed Id, as in MainMenuDto.
            Id = "id";
        }
    }
}
