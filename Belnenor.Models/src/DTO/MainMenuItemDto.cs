/*
 * Main menu entry for clients, with its type and display type as ints instead of the enums used by
 * MainMenuItem.
 */
namespace Belnenor.Models.DTO
{
    public class MainMenuItemDto
    {
        public string Title { get; set; }
        public int Type { get; set; }
        public int DisplayType { get; set; }
        public string ImageUrl { get; set; }
        public string Data { get; set; }
    }
}
