/*
 * CDN and storage names for resources, plus flags that turn resizing on for resources and for
 * content.
 */
namespace Belnenor.Models
{
    public class ResourcesConfiguration
    {
        public string DefaultCDN { get; set; }
        public string DefaultStorageName { get; set; }
        public string ResizeCDN { get; set; }
        public bool ResizeEnabled { get; set; }
        public bool ContentResizeEnabled { get; set; }
    }
}
