/*
 * Talks to the UserProject endpoints. A project image, or a video with its thumbnail, is uploaded
 * as a multipart POST. Removing a project resource is a POST of a request object. The
 * single-project lookup and the four listing queries are GETs with any id in the query string.
 * Each method returns the injected helper's typed response unchanged. The two upload methods wrap
 * the call in try/finally, so the request's byte-array fields and the local reference are cleared
 * once the upload ends, whether it succeeded or threw.
 */
using System.Net.Http;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.DataApi.Services;
using Belnenor.Models;
using Belnenor.Models.DTO;

namespace Belnenor.DataApi.Server
{
    public class ServerUserProjectsService : IServerUserProjectsService, IUserProjectsService
    {
        /// <summary>
        /// Base API URL from configuration, prefixed to every endpoint path exactly as stored.
        /// </summary>
        string baseHost;

        IServerRequest serverRequest;

        public ServerUserProjectsService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            this.baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }

        public async Task<ResponsePublishUserProject> PublishUserProject(
                    string userGroupId,
                    string lessonDefinitionId,
                    string lessonVersionId,
                    byte[] imageData,
                    string description)
        {
            RequestPublishUserProject request = new RequestPublishUserProject();
            try
            { 
                request.UserGroupId = userGroupId;
                request.LessonDefinitionId = lessonDefinitionId;
                request.LessonVersionId = lessonVersionId;
                request.Description = description;

                // The image bytes travel as the multipart data part rather than on the request
                // object, and the extra part is null.
                return await serverRequest.RequestMultipartPOST<RequestPublishUserProject, ResponsePublishUserProject>(baseHost + "UserProject/PublishUserProjectImageMultipart", imageData, null, request);
            }
            finally
            {
                // Because the method is async, this finally runs after the awaited upload
                // completes or faults, not when the method first yields.
                request.ImageData = null;  
                request = null;
            }
        }

        public async Task<ResponsePublishUserProject> PublishUserProjectVideo(
                    string userGroupId,
                    string lessonDefinitionId,
                    string lessonVersionId,
                    byte[] thumbData,
                    byte[] videoData,
                    string description)
        {
            RequestPublishUserProject request = new RequestPublishUserProject();
 
            try
            { 
                request.UserGroupId = userGroupId;
                request.LessonDefinitionId = lessonDefinitionId;
                // The format is always set to mp4, whatever the bytes contain.
                request.VideoFormat = EVideoFormat.mp4;
                request.LessonVersionId = lessonVersionId;
                request.Description = description;

                // Video bytes go as the main data part and the thumbnail as the extra part, the
                // reverse of the parameter order.
                return await serverRequest.RequestMultipartPOST<RequestPublishUserProject, ResponsePublishUserProject>(baseHost + "UserProject/PublishUserProjectVideoMultipart", videoData, thumbData, request);
            }
            finally
            {
                request.ThumbData = null;
                request.VideoData = null;
                request = null;
            }
        }

        public async Task<ResponseRemoveUserProject> RemoveUserProjectResource(
                    string projectId,
                    string resourceId)
        { 
            RequestRemoveUserProject requestRemoveUserProject = new RequestRemoveUserProject();
            requestRemoveUserProject.UserProjectId = projectId;
            requestRemoveUserProject.ResourceId = resourceId;

            // projectId is sent as UserProjectId alongside the resource id, and both go in the
            // POST body.
            return await serverRequest.RequestPOST<RequestRemoveUserProject, ResponseRemoveUserProject>(baseHost + "UserProject/RemoveUserProjectResource", requestRemoveUserProject);
        }

        public async Task<ResponseGetUserProject> GetUserProject(
                    string projectId)
        {
            // The project id is concatenated into the query string as given.
            ResponseGetUserProject responseGetUserProject = await serverRequest.RequestGET<ResponseGetUserProject>(baseHost + "UserProject/GetUserProject?UserProjectId=" + projectId);
            return responseGetUserProject;
        }

        public async Task<ResponseGetUserProjects> GetUserProjects()
        {
            return await serverRequest.RequestGET<ResponseGetUserProjects>(baseHost + "UserProject/GetUserProjects");
        }

        public async Task<ResponseGetUserPeersProjects> GetUserPeersProjects(string userGroupId)
        {
            return await serverRequest.RequestGET<ResponseGetUserPeersProjects>(baseHost + "UserProject/GetUserPeersProjects?userGroupId=" + userGroupId);
        }

        public async Task<ResponseGetUserProjects> GetCreativeProjects(string lessonDefinitionId)
        {
            // This method and GetStarProjects share the ResponseGetUserProjects type with
            // GetUserProjects and differ only in endpoint. Their query key is lower-case
            // lessondefinitionid.
            return await serverRequest.RequestGET<ResponseGetUserProjects>(baseHost + "UserProject/GetCreativeProjects?lessondefinitionid=" + lessonDefinitionId);
        }

        
        public async Task<ResponseGetUserProjects> GetStarProjects(string lessonDefinitionId)
        {
            return await serverRequest.RequestGET<ResponseGetUserProjects>(baseHost + "UserProject/GetStarProjects?lessondefinitionid=" + lessonDefinitionId);
        }
    }
}
