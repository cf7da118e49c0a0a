/*
 * Kinds of main menu item, numbered from zero in declared order.
 */
namespace Belnenor.Models
{
    public enum EMainMenuItemType
    {
        Courses,
        Course,
        Project,
        Url,
        AAQ,
        Shop
    }
}
