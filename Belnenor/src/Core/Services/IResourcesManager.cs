/*
 * Contract that says whether resizing is enabled and builds resized image URLs from explicit
 * dimensions or a resize type.
 */
namespace Belnenor.Core.Services
{
    public interface IResourcesManager
    {
        bool IsResizeEnabled { get; }
        bool IsContentResizeEnabled { get;}
        string GetResizeImageUrl(string url, int width, int height);
        string GetResizeImageUrl(string url, EResizeResourceType type);
    }


}
