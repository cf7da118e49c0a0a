/*
 * Main menu entry using enums for its type and display type, where MainMenuItemDto uses ints.
 */
namespace Belnenor.Models
{
    public class MainMenuItem
    {
        public string Title { get; set; }
        public EMainMenuItemType Type { get; set; }
        public EMainMenuItemDisplayType DisplayType { get; set; }
        public string ImageUrl { get; set; }
        public string Data { get; set; }
    }
}
