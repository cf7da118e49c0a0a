/*
 * Turns lesson and course operations into calls on the injected request helper, building each
 * endpoint URL from the configured base API address. Reads go out as GET with their parameters in
 * the query string. Skip, complete and access-code actions wrap their arguments in a request
 * object and POST it. Each method returns the helper's typed response unchanged, so error and
 * status fields are left for callers to inspect.
 */
using System;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.DataApi.Services;
using Belnenor.Models;
using Belnenor.Models.DTO;

namespace Belnenor.DataApi.Server
{
    public class ServerLessonsService : IServerLessonsService, ILessonsService
    {
        /// <summary>
        /// Configured base API URL, read once in the constructor. Endpoint paths are appended with
        /// no separator, so it has to end with a slash.
        /// </summary>
        private string baseHost;

        private IServerRequest serverRequest;

        public ServerLessonsService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            this.baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }

        public async Task<ResponseGetLessonVersion> GetLessonVersion(
                string lessonVersionId, 
                string language, 
                ELessonType lessonType)
        {
            // lessonType is concatenated as an enum, so its member name, not its number, ends up
            // in the query. All three values are inserted as given, without escaping.
            return await serverRequest.RequestGET<ResponseGetLessonVersion>(baseHost + "Lesson/GetLessonVersion?LessonVersionId=" + lessonVersionId + "&Language=" + language + "&lessonType=" + lessonType);
        }

        public async Task<ResponseGetLessonDefinition> GetLessonDefinition(
                string lessonDefinitionId,
                string language)
        {
            ResponseGetLessonDefinition responseGetLessonDefinition = await serverRequest.RequestGET<ResponseGetLessonDefinition>(baseHost + "Lesson/GetLessonDefinition?LessonDefinitionId=" + lessonDefinitionId + "&Language=" + language);

            return responseGetLessonDefinition;
        }

        public async Task<ResponseSkipLesson> SkipLesson(
                        string lessonDefinitionId)
        {

            RequestSkipLesson requestSkipLesson = new RequestSkipLesson();
            requestSkipLesson.LessonDefinitionId = lessonDefinitionId;

            return await serverRequest.RequestPOST<RequestSkipLesson, ResponseSkipLesson>(baseHost + "Lesson/SkipLesson", requestSkipLesson);
        }

        public async Task<ResponseCompleteLesson> CompleteLesson(
                        string lessonDefinitionId)

        { 
            RequestCompleteLesson requestCompleteLesson = new RequestCompleteLesson();
            requestCompleteLesson.LessonDefinitionId = lessonDefinitionId;

            return await serverRequest.RequestPOST<RequestCompleteLesson, ResponseCompleteLesson>(baseHost + "Lesson/CompleteLesson", requestCompleteLesson);
        }


        /// <summary>
        /// T selects the concrete CourseMapDto type the response carries. The URL is the same for
        /// every T.
        /// </summary>
        public async Task<ResponseGetCourseData<T>> GetCourseData<T>(
                        string courseId, 
                        string language)
                  where T : CourseMapDto
        {
            return await serverRequest.RequestGET<ResponseGetCourseData<T>>(baseHost + "course/GetCourseData?CourseId=" + courseId + "&Language=" + language);
        }

        public async Task<ResponseBasic> OpenCourseWithAccessCode(
                        string courseId, 
						string accessCode)
        { 
            RequestOpenCourseWithAccessCode requestOpenCourseWithAccessCode = new RequestOpenCourseWithAccessCode();
            requestOpenCourseWithAccessCode.CourseId = courseId;
            requestOpenCourseWithAccessCode.AccessCode = accessCode;

            // The course id and access code travel in the POST body rather than the URL, and only
            // a basic response comes back.
            return await serverRequest.RequestPOST<RequestOpenCourseWithAccessCode, ResponseBasic>(baseHost + "course/OpenCourseWithAccessCode", requestOpenCourseWithAccessCode);
        }
    }
}
