/*
 * Main menu item display sizes; Short is zero, the default.
 */
namespace Belnenor.Models
{
    public enum EMainMenuItemDisplayType
    {
        Short,
        Long
    }
}
