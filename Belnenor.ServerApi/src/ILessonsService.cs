/*
 * Declares the lesson and course calls; LessonsService sends the definition, version and
 * course-data reads as GET queries and the skip, complete and access-code actions as JSON POST
 * bodies.
 */
using System.Threading.Tasks;
using Belnenor.Models;
using Belnenor.Models.DTO;

namespace Belnenor.DataApi.Services
{
    /// <summary>
    /// Lesson and course operations; GetCourseData is generic over the course map DTO.
    /// </summary>
    public interface ILessonsService
    {
        Task<ResponseGetLessonDefinition> GetLessonDefinition(string lessonDefinitionId, string language);
        Task<ResponseGetLessonVersion> GetLessonVersion(string lessonVersionId, string language, ELessonType lessonType);
        Task<ResponseSkipLesson> SkipLesson(string lessonDefinitionId);
        Task<ResponseCompleteLesson> CompleteLesson(string lessonDefinitionId);
        Task<ResponseGetCourseData<T>> GetCourseData<T>(string courseId, string language) where T : CourseMapDto;
        /// <summary>
        /// The access code travels in the POST body, never in the URL.
        /// </summary>
        Task<ResponseBasic> OpenCourseWithAccessCode(string courseId, string accessCode);
    }
}
