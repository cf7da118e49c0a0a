namespace Belnenor.Models
{
  public enum ELessonType
  {
    /// <summary>
    /// Starts at 1: Default is 2, Creative 3, Challenge 4.
    /// </summary>
    Intro = 1,
    Default,
    Creative,
      Challenge
  }
}
