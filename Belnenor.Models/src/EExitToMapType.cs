/*
 * Situations in which the user exits back to the map.
 */
namespace Belnenor.Models
{
  public enum EExitToMapType
  {
    AfterLesson,
    AfterCreativeMode,
    AfterCreativeLesson
  }
}
