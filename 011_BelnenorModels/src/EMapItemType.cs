namespace Belnenor.Models
{
  public enum EMapItemType
  {
    /// <summary>
    /// Values are fixed at 1 to 3; 0 is not a valid position.
    /// </summary>
    Middle = 1,
    Left = 2,
    Right = 3
  }
}
