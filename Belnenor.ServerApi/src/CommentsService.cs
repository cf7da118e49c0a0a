/*
 * Sends a user's comment on a project to the server API. The constructor reads the base URL once
 * from configuration and keeps the shared request helper. AddUserProjectComment puts the project
 * id and text in a request object, POSTs it as JSON to the comment endpoint and returns the
 * deserialized basic response.
 */
using System;
using Belnenor.Common;
using Belnenor.Models;
using System.Threading.Tasks;
using Belnenor.DataApi.Services;

namespace Belnenor.ServerApi
{
    public class CommentsService : ICommentsService
    {
        string baseHost;
        IServerRequest serverRequest;

        public CommentsService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }


        public async Task<ResponseBasic> AddUserProjectComment(string projectId, string commentText)
        {
            var request = new RequestAddUserProjectComment()
            {
                UserProjectId = projectId,
                CommentText = commentText,
            };
            return await serverRequest.RequestPOST<RequestAddUserProjectComment, ResponseBasic>(
                baseHost + "Comment/AddUserProjectComment", request);
        }
    }
}
