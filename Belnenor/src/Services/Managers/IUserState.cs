/*
 * Contract that holds the user's current lesson definition, lesson, course, language and group
 * ids, plus flags for completed and skipped lessons.
 */
using Belnenor.Models;

namespace Belnenor.Services.Managers
{
    public interface IUserState
    {
        string CurrentLessonDefinitionId { get; set; }

        string CurrentLessonId { get; set; }

        string CurrentCourseId { get; set; }

        string Language { get; set; }

        string UserGroupId { get; set; }
        bool HasCompletedLesson { get; set; }
        bool HasSkippedLesson { get; set; }
        /// <summary>
        /// These methods return the current lesson definition, the current lesson version and the
        /// current course data.
        /// </summary>
        LessonDefinition GetCurrentLessonDefinition();

        LessonVersion GetCurrentLesson();

        CourseData GetCurrentCourseData();

    }
}
