/*
 * Passes lesson, course and course-map requests through to the ILessonsService implementation
 * chosen by IDataServicesProxy, awaiting each call and returning its response as is. The target is
 * fixed when the constructor runs, so a later change of data mode does not redirect an existing
 * instance.
 */
using System.Threading.Tasks;
using Belnenor.DataApi.Local;
using Belnenor.DataApi.Server;
using Belnenor.Models;
using Belnenor.Models.DTO;

namespace Belnenor.DataApi.Services
{
    public class LessonsService : ILessonsService
    {
        private ILessonsService proxy;

        public LessonsService(IDataServicesProxy servicesProxy)
        {
            proxy = servicesProxy.GetService<ILessonsService>();
        }

        public async Task<ResponseGetLessonVersion> GetLessonVersion(string lessonVersionId, string language, ELessonType lessonType)
        {
            return await proxy.GetLessonVersion(lessonVersionId, language, lessonType);
        }

        public async Task<ResponseGetLessonDefinition> GetLessonDefinition(string lessonDefinitionId, string language)
        {
            return await proxy.GetLessonDefinition(lessonDefinitionId, language);
        }

        public async Task<ResponseSkipLesson> SkipLesson(string lessonDefinitionId)
        {
            return await proxy.SkipLesson(lessonDefinitionId);
        }

        public async Task<ResponseCompleteLesson> CompleteLesson(string lessonDefinitionId)
        {
            return await proxy.CompleteLesson(lessonDefinitionId);
        }

        /// <summary>
        /// The type argument, constrained to CourseMapDto, is passed on unchanged, so the inner
        /// call is asked for the same map subtype the caller requested.
        /// </summary>
        public async Task<ResponseGetCourseData<T>> GetCourseData<T>(string courseId, string language) where T : CourseMapDto 
        {
            return await proxy.GetCourseData<T>(courseId, language);
        }

        /// <summary>
        /// The access code is forwarded as given, and nothing here checks it.
        /// </summary>
        public async Task<ResponseBasic> OpenCourseWithAccessCode(string courseId, string accessCode)
        {
            return await proxy.OpenCourseWithAccessCode(courseId, accessCode);
        }
    }
}
