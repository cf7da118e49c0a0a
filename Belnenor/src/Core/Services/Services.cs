/*
 * Enumerations naming device kinds and the categories of images requested in resized form.
 */
namespace Belnenor.Core.Services
{
    public enum EDeviceType
    {
        Phone,
        Tablet,
        iPad
    }
    public enum EResizeResourceType
    {
        Section,
        Map,
        Lesson,
        ProgressbarThumbnail,
        MainMenuIcon
    }
}
