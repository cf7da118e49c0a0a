/*
 * Gives offline answers for user projects without touching any store. Publishing, removing and
 * fetching a single project complete at once through Task.FromResult with UnknownError and no
 * other fields set. The list queries (own projects, peers' projects, creative and star projects)
 * run on Task.Run and always report success with empty, non-null lists. Callers therefore see
 * "nothing to show" rather than a failure for every listing. No arguments are read by any method.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Belnenor.Models;
using Belnenor.DataApi.Services;
using Belnenor.Common;
using Belnenor.Models.DTO;

namespace Belnenor.DataApi.Local
{
    public class LocalUserProjectsService : Belnenor.DataApi.Local.ILocalUserProjectsService, Belnenor.DataApi.Services.IUserProjectsService

    {
        public Task<ResponsePublishUserProject> PublishUserProject(String userGroupId, String lessonDefinitionId, String lessonVersionId, byte[] imageData, string description)
        {
            // Publishing needs the server: offline the answer is an error response.
            return Task.FromResult(new ResponsePublishUserProject() { Error = (int)EGeneralError.UnknownError });
        }
            
        /// <summary>
        /// The thumbnail and video bytes are ignored, and the result matches PublishUserProject's
        /// failure.
        /// </summary>
        public Task<ResponsePublishUserProject> PublishUserProjectVideo(string userGroupId, string lessonDefinitionId, string lessonVersionId, byte[] thumbData, byte[] videoData, string description)
        {
            return Task.FromResult(new ResponsePublishUserProject() { Error = (int)EGeneralError.UnknownError });
        }

        /// <summary>
        /// Removal never reaches any store; the answer is UnknownError for any project and resource
        /// id.
        /// </summary>
        public Task<ResponseRemoveUserProject> RemoveUserProjectResource(String projectId, String resourceId)
        {
            return Task.FromResult(new ResponseRemoveUserProject() { Error = (int)EGeneralError.UnknownError });
        }

        public Task<ResponseGetUserProject> GetUserProject(String projectId)
        {
            // Single-project fetch has no local answer: an error response.
            return Task.FromResult(new ResponseGetUserProject() { Error = (int)EGeneralError.UnknownError });
        }

        /// <summary>
        /// Error 0 with empty lists means "no projects" rather than a failure, so list screens can
        /// bind the lists directly.
        /// </summary>
        public Task<ResponseGetUserProjects> GetUserProjects()
        {
            return Task.Run(() => 
            {
                return new ResponseGetUserProjects()
                {
                    Error = 0,
                    UserProjects = new List<UserProjectDto>(),
                    UsersData = new List<UserBasicDataDto>()
                };
            });
        }

        /// <summary>
        /// The userGroupId is ignored; every group gets the same empty peer and project lists.
        /// </summary>
        public Task<ResponseGetUserPeersProjects> GetUserPeersProjects(string userGroupId)
        {
            return Task.Run(() => 
            {
                return new ResponseGetUserPeersProjects()
                {
                    Error = 0,
                    Peers = new List<UserBasicDataDto>(),
                    PeersProjects = new List<UserProjectDto>()
                };
            });
        }


        /// <summary>
        /// Both lesson-scoped listings ignore lessonDefinitionId and answer success with empty
        /// lists, like GetUserProjects.
        /// </summary>
        public Task<ResponseGetUserProjects> GetCreativeProjects(string lessonDefinitionId)
        {
            return Task.Run(() => 
            {
                return new ResponseGetUserProjects()
                {
                    Error = 0,
                    UserProjects = new List<UserProjectDto>(),
                    UsersData = new List<UserBasicDataDto>()
                };
            });
        }

        public Task<ResponseGetUserProjects> GetStarProjects(string lessonDefinitionId)
        {
            return Task.Run(() => 
            {
                return new ResponseGetUserProjects()
                {
                    Error = 0,
                    UserProjects = new List<UserProjectDto>(),
                    UsersData = new List<UserBasicDataDto>()
                };
            });
        }

    }
}
