/*
 * Map item kinds with explicit values 1 to 7, each distinct.
 */
namespace Belnenor.Models
{
  public enum EMapItemType
  {
    Middle = 1,
    Left = 2,
    Right = 3,
    Intro = 4,
    Kit = 5,
    Video = 6,
    MapBonus = 7
  }
}
