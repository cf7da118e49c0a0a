/*
 * Map item kinds; Kit and Lesson both equal 1, so they compare equal.
 */
namespace Belnenor.Models
{
  public enum EDynamicMapItemType
  {
    Intro,
    Kit = 1,
    Lesson = 1,
    Final,
    Daisy
  }
}
