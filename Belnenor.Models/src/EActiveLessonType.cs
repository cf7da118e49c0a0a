/*
 * Kinds of active lesson, with None as the zero default.
 */
namespace Belnenor.Models
{
    public enum EActiveLessonType
    {
        None,
        AppIntro,
        CourseIntro,
        Lesson,
        PracticeFirstProject,
        PracticeOtherProject,
        Tutorial
    }
}
