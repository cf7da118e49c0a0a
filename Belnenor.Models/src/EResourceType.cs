/*
 * Resource kinds numbered 1 to 8 in declared order; zero has no name.
 */
namespace Belnenor.Models
{
  public enum EResourceType
  {
    Image = 1,
    Animation,
    AutomaticVideo,
    Video,
    WebPage,
    YouTube,
    VimeoVideo,
    GoogleDriveImage
  }
}
