/*
 * String constants that name the locations of resource text entries.
 */
namespace Belnenor.Services
{
    public static class Constants
    {
        public const string RootFolderForResources = "ResourcesTexts";
        public const string SharedResources = "Shared";
    }
}
