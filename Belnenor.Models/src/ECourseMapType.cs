/*
 * Course map kinds: Lessons is 1 and Dynamic follows as 2.
 */
namespace Belnenor.Models
{
  public enum ECourseMapType
  {
    Lessons = 1,
    Dynamic
  }
}
