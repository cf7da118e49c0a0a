/*
 * Video quality levels in rising order: 480p is 0, 1080p is 2.
 */
namespace Belnenor.Models
{
  public enum EVideoQuality
  {
    Quality480p,
    Quality720p,
    Quality1080p
  }
}
