/*
 * Main menu for clients: a fixed Id and its list of items.
 */
using System.Collections.Generic;

namespace Belnenor.Models.DTO
{
    public class MainMenuDto
    {
        /// <summary>
        /// Hardcode lol
        /// </summary>
        public string Id { get; set; }
        public List<MainMenuItemDto> MenuItems { get; set; }

        public MainMenuDto()
        {
            // All instances get this same Id unless it is overwritten.
            Id = "id";
        }
    }
}
