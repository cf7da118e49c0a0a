/*
 * Lesson kinds numbered from 1 in declared order, so Video is 10 and the last is 13.
 */
namespace Belnenor.Models
{
  public enum ELessonType
  {
    Intro = 1,
    Default,
    Creative,
      Challenge,
    Tutorial,
    Practice,
    Project,
    NextProject,
    Empty,
    Video,
    Document,
    American_sign_language,
    American_sign_language_original
  }
}
