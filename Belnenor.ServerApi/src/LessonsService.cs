/*
 * Wraps the lesson and course endpoints of the server API. Each method builds either a
 * query-string URL for a GET or a small request object for a JSON POST, awaits the shared request
 * helper and returns its deserialized response unchanged, so a 401 or another HTTP failure reaches
 * the caller as an exception from that helper. Paths are appended directly to the configured base
 * URL, so the URL is only well formed when BaseApiUrl ends with a path separator.
 */
using System;
using Belnenor.Common;
using Belnenor.Models;
using System.Threading.Tasks;
using Belnenor.Models.DTO;
using Belnenor.DataApi.Services;

namespace Belnenor.ServerApi
{
    public class LessonsService : ILessonsService
    {
        string baseHost;
        IServerRequest serverRequest;

        public LessonsService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }

        /// <summary>
        /// Query values are concatenated as given, and the lesson type goes by enum member name
        /// through ToString. For example, version "v1" and language "en" give
        /// ...LessonVersionId=v1&amp;Language=en&amp;lessonType= followed by the member name.
        /// </summary>
        public async Task<ResponseGetLessonVersion> GetLessonVersion(string lessonVersionId, string language, ELessonType lessonType)
        {
            return await serverRequest .RequestGET<ResponseGetLessonVersion>(
                baseHost + "Lesson/GetLessonVersion?LessonVersionId=" + lessonVersionId + "&Language=" + language + "&lessonType=" + lessonType.ToString());
        }

        public async Task<ResponseGetLessonDefinition> GetLessonDefinition(string lessonDefinitionId, string language)
        {
            return await serverRequest.RequestGET<ResponseGetLessonDefinition>(
                baseHost + "Lesson/GetLessonDefinition?LessonDefinitionId=" + lessonDefinitionId + "&Language=" + language);
        }

        public async Task<ResponseSkipLesson> SkipLesson(string lessonDefinitionId)
        {
            var request = new RequestSkipLesson()
            {
                LessonDefinitionId = lessonDefinitionId,
            };

            return await serverRequest.RequestPOST<RequestSkipLesson, ResponseSkipLesson>(
                baseHost + "Lesson/SkipLesson", request);
        }

        public async Task<ResponseCompleteLesson> CompleteLesson(string lessonDefinitionId)
        {
            var request = new RequestCompleteLesson()
            {
                LessonDefinitionId = lessonDefinitionId,
            };

            return await serverRequest.RequestPOST<RequestCompleteLesson, ResponseCompleteLesson>(
                baseHost + "Lesson/CompleteLesson", request);
        }

        /// <summary>
        /// T is passed on to ResponseGetCourseData&lt;T&gt;, so the caller chooses which
        /// CourseMapDto type the JSON is read into.
        /// </summary>
        public async Task<ResponseGetCourseData<T>> GetCourseData<T>(string courseId, string language) where T : CourseMapDto
        {
            return await serverRequest.RequestGET<ResponseGetCourseData<T>>(
                baseHost + "course/GetCourseData?CourseId=" + courseId + "&Language=" + language);
        }

        /// <summary>
        /// Sends the course id and access code together in one JSON body and returns the basic
        /// response without checking it.
        /// </summary>
        public async Task<ResponseBasic> OpenCourseWithAccessCode(string courseId, string accessCode)
        {
            var request = new RequestOpenCourseWithAccessCode()
            {
                CourseId = courseId,
                AccessCode = accessCode,
            };

            return await serverRequest.RequestPOST<RequestOpenCourseWithAccessCode, ResponseBasic>(
                baseHost + "course/OpenCourseWithAccessCode", request);
        }
    }
}
