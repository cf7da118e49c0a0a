/*
 * Video formats; mp4 is the only named value, equal to zero.
 */
namespace Belnenor.Models
{
  public enum EVideoFormat
  {
    mp4
  }
}
