/*
 * Posts a user's question about a lesson step to the server as a multipart request. The filled
 * RequestPostUserQuestion becomes the JSON part and the image bytes become the data part, with no
 * extra part. The request's image reference is cleared afterwards.
 */
using System;
using Belnenor.Common;
using Belnenor.Models;
using System.Threading.Tasks;
using Belnenor.DataApi.Services;

namespace Belnenor.ServerApi
{
    public class UserQuestionsService : IUserQuestionsService
    {
        string baseHost;
        IServerRequest serverRequest;

        public UserQuestionsService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }

        public async Task<ResponseBasic> PostUserQuestion(string userGroupId, string lessonDefinitionId,
                        string lessonVersionId, int lessonStepId, string email, string text, byte[] imageData)
        {
            var request = new RequestPostUserQuestion();
            try
            {
                request.UserGroupId = userGroupId;
                request.LessonDefinitionId = lessonDefinitionId;
                request.LessonVersionId = lessonVersionId;
                request.LessonStepId = lessonStepId;
                request.Email = email;
                request.Text = text;
                // Because the image is also set on the request object, its bytes are serialized
                // into the JSON part as well as sent as the raw data part.
                request.ImageData = imageData;

                // A null imageData goes as an empty data part.
                return await serverRequest .RequestMultipartPOST<RequestPostUserQuestion, ResponseBasic>(
                    baseHost + "UserQuestion/PostUserQuestion", imageData, null, request);
            }
            finally
            {
                // Clears the image reference on the request once the call finishes, whether it
                // returned or threw.
                request.ImageData = null;
                request = null;
            }
        }
    }
}
