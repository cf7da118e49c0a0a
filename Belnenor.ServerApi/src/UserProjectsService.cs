/*
 * Client for the user project endpoints. The two publish methods fill a RequestPublishUserProject
 * with ids and description and pass it to the multipart POST, which sends that object as the JSON
 * part and the raw bytes as the following parts. The other methods are JSON POSTs, or GETs that
 * put their ids into the query string. Each returns the deserialized response unchanged, and
 * errors surface as exceptions from the shared request helper.
 */
using System;
using Belnenor.Common;
using Belnenor.Models;
using System.Threading.Tasks;
using Belnenor.DataApi.Services;

namespace Belnenor.ServerApi
{
    public class UserProjectsService : IUserProjectsService
    {
        string baseHost;
        IServerRequest serverRequest;

        public UserProjectsService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }

        /// <summary>
        /// imageData travels only as the multipart data part and is not assigned to the request
        /// object, so the JSON part holds just the ids and description. No extra part is sent,
        /// which gives two parts in all.
        /// </summary>
        public async Task<ResponsePublishUserProject> PublishUserProject(string userGroupId, string lessonDefinitionId,
                                                string lessonVersionId, byte[] imageData, string description)
        {
            var request = new RequestPublishUserProject();
            try
            {
                request.UserGroupId = userGroupId;
                request.LessonDefinitionId = lessonDefinitionId;
                request.LessonVersionId = lessonVersionId;
                request.Description = description;
                return await serverRequest .RequestMultipartPOST<RequestPublishUserProject, ResponsePublishUserProject>(
                    baseHost + "UserProject/PublishUserProjectImageMultipart", imageData, null, request);
            }
            finally
            {
                // Clears the request's image reference and the local once the call ends, whether
                // it returned or threw.
                request.ImageData = null;
                request = null;
            }
        }

        /// <summary>
        /// The video is the main part and the thumbnail the optional extra part; the format is
        /// always sent as mp4.
        /// </summary>
        public async Task<ResponsePublishUserProject> PublishUserProjectVideo(string userGroupId, string lessonDefinitionId,
                                                string lessonVersionId, byte[] thumbData, byte[] videoData, string description)
        {
            var request = new RequestPublishUserProject();
            try
            {
                request.LessonDefinitionId = lessonDefinitionId;
                request.VideoFormat = EVideoFormat.mp4;
                request.LessonVersionId = lessonVersionId;
                request.Description = description;
                // When thumbData is null the body has two parts. When videoData is null the data
                // part is empty, but the thumbnail still follows it as the third part.
                return await serverRequest .RequestMultipartPOST<RequestPublishUserProject, ResponsePublishUserProject>(
                    baseHost + "UserProject/PublishUserProjectVideoMultipart", videoData, thumbData, request);
            }
            finally
            {
                // Drops the request's thumbnail and video references after the call, on success or
                // exception.
                request.ThumbData = null;
                request.VideoData = null;
                request = null;
            }
        }

        /// <summary>
        /// Posts the project and resource ids together in one JSON body.
        /// </summary>
        public async Task<ResponseRemoveUserProject> RemoveUserProjectResource(string projectId, string resourceId)
        {
            var request = new RequestRemoveUserProject()
            {
                UserProjectId = projectId,
                ResourceId = resourceId,
            };

            return await serverRequest.RequestPOST<RequestRemoveUserProject, ResponseRemoveUserProject>(
                baseHost + "UserProject/RemoveUserProjectResource", request);
        }

        /// <summary>
        /// The project id is appended to the query string unescaped.
        /// </summary>
        public async Task<ResponseGetUserProject> GetUserProject(string projectId)
        {
            return await serverRequest.RequestGET<ResponseGetUserProject>(baseHost + "UserProject/GetUserProject?UserProjectId=" + projectId);
        }

        public async Task<ResponseGetUserProjects> GetUserProjects()
        {
            // Sends no parameters, so the only user-specific data in the request is the bearer
            // header added by the request helper.
            return await serverRequest .RequestGET<ResponseGetUserProjects>(baseHost + "UserProject/GetUserProjects");
        }

        public async Task<ResponseGetUserPeersProjects> GetUserPeersProjects(string userGroupId)
        {
            return await serverRequest .RequestGET<ResponseGetUserPeersProjects>(
                baseHost + "UserProject/GetUserPeersProjects?userGroupId=" + userGroupId);
        }

        /// <summary>
        /// The lesson definition id is appended unescaped under the lower-case name
        /// lessondefinitionid, which GetStarProjects uses as well.
        /// </summary>
        public async Task<ResponseGetUserProjects> GetCreativeProjects(string lessonDefinitionId)
        {
            return await serverRequest.RequestGET<ResponseGetUserProjects>(
                baseHost + "UserProject/GetCreativeProjects?lessondefinitionid=" + lessonDefinitionId);
        }

        public async Task<ResponseGetUserProjects> GetStarProjects(string lessonDefinitionId)
        {
            return await serverRequest.RequestGET<ResponseGetUserProjects>(
                baseHost + "UserProject/GetStarProjects?lessondefinitionid=" + lessonDefinitionId);
        }
    }
}
