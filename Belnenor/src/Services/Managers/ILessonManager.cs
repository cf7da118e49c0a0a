/*
 * Contract for loading a lesson, checking whether the intro lesson is completed, and preparing a
 * lesson version's resources.
 */
using Belnenor.Models;
using System.Threading.Tasks;

namespace Belnenor.Services.Managers
{
    public interface ILessonManager
    {
        Task<bool> LoadLesson(bool isIntroLesson = true, string lessonDefinitionId = "");
        bool IsIntroLessonCompleted();
        void PrepareResources(LessonVersion lessonVersion);
    }
}
