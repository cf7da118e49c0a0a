/*
 * Contract that returns kit suggestions at three scopes: the current lesson, the app and the
 * course.
 */
using Belnenor.Models;

namespace Belnenor.Services.Managers
{
    public interface IKitSuggestionManager
    {
        KitSuggestion GetCurrentLessonKitSuggestion();
        KitSuggestion GetAppKitSuggestion();
        KitSuggestion GetCourseKitSuggestion();
    }
}
