/*
 * Sends a user's question about a lesson step to the server as a multipart POST. The group,
 * lesson, version, step, email and text go into a request object, and the image bytes are passed
 * as the data part. The finally block drops the image reference from the request once the call
 * finishes or throws.
 */
using System;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.DataApi.Services;
using Belnenor.Models;

namespace Belnenor.DataApi.Server
{ 
    public class ServerUserQuestionsService : IServerUserQuestionsService, IUserQuestionsService
    {
        string baseHost;

        IServerRequest serverRequest;

        public ServerUserQuestionsService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            this.baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }

        public async Task<ResponseBasic> PostUserQuestion(
            string userGroupId,
            string lessonDefinitionId,
            string lessonVersionId,
            int lessonStepId,
            string email,
            string text,
            byte[] imageData)
        {
            RequestPostUserQuestion request = new RequestPostUserQuestion();

            try
            {
                request.UserGroupId = userGroupId;
                request.LessonDefinitionId = lessonDefinitionId;
                request.LessonVersionId = lessonVersionId;
                request.LessonStepId = lessonStepId;
                request.Email = email;
                request.Text = text;
                // The image is both set on the request object and passed separately as the
                // multipart data part. The extra part is null.
                request.ImageData = imageData;

                return await serverRequest.RequestMultipartPOST<RequestPostUserQuestion, ResponseBasic>(baseHost + "UserQuestion/PostUserQuestion", imageData, null, request);
            }
            finally
            {
                request.ImageData = null; // Release to GC image byes.

                request = null;
            }
        }
    }
}
