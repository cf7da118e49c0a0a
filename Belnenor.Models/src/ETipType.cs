/*
 * Tip content kinds numbered 0 to 3: text, gallery, link, video.
 */
namespace Belnenor.Models
{
  public enum ETipType
  {
    Text = 0,
    Gallery,
    Url,
    Video
  }
}
