/*
 * Routes publishing, removing and listing of user projects to the IUserProjectsService
 * implementation that IDataServicesProxy chose for the data mode when this object was constructed.
 * Every method awaits the inner call and returns its response without change, so results and
 * exceptions all come from that implementation.
 */
using System.Threading.Tasks;
using Belnenor.DataApi.Server;
using Belnenor.Models;

namespace Belnenor.DataApi.Services
{
    public class UserProjectsService : IUserProjectsService
    {
        private IUserProjectsService proxy;

        public UserProjectsService(IDataServicesProxy servicesProxy)
        {
            proxy = servicesProxy.GetService<IUserProjectsService>();
        }

        /// <summary>
        /// The image is passed on as the same byte array instance, and nothing here copies or
        /// checks it.
        /// </summary>
        public async Task<ResponsePublishUserProject> PublishUserProject(string userGroupId, 
            string lessonDefinitionId, string lessonVersionId, byte[] imageData, string description)
        {
            return await proxy.PublishUserProject(userGroupId, lessonDefinitionId, lessonVersionId, imageData, description);
        }

        /// <summary>
        /// Takes separate thumbnail and video byte arrays, yet returns the same response type as
        /// PublishUserProject.
        /// </summary>
        public async Task<ResponsePublishUserProject> PublishUserProjectVideo(string userGroupId, 
            string lessonDefinitionId, string lessonVersionId, byte[] thumbData, byte[] videoData,
            string description)
        {
            return await proxy.PublishUserProjectVideo(userGroupId, lessonDefinitionId, lessonVersionId, thumbData, videoData, description);
        }

        /// <summary>
        /// Both the project id and the resource id are forwarded, so one resource is named within
        /// one project.
        /// </summary>
        public async Task<ResponseRemoveUserProject> RemoveUserProjectResource(string projectId, string resourceId)
        {
            return await proxy.RemoveUserProjectResource(projectId, resourceId);
        }

        public async Task<ResponseGetUserProject> GetUserProject(string projectId)
        {
            return await proxy.GetUserProject(projectId);
        }

        public async Task<ResponseGetUserProjects> GetUserProjects()
        {
            return await proxy.GetUserProjects();
        }

        /// <summary>
        /// Unlike GetUserProjects, which takes no arguments, this call needs a user group id.
        /// </summary>
        public async Task<ResponseGetUserPeersProjects> GetUserPeersProjects(string userGroupId)
        {
            return await proxy.GetUserPeersProjects(userGroupId);
        }

        public async Task<ResponseGetUserProjects> GetCreativeProjects(string lessonDefinitionId)
        {
            return await proxy.GetCreativeProjects(lessonDefinitionId);
        }

        /// <summary>
        /// Shares its signature and response type with GetCreativeProjects; only the inner method
        /// called differs.
        /// </summary>
        public async Task<ResponseGetUserProjects> GetStarProjects(string lessonDefinitionId)
        {
            return await proxy.GetStarProjects(lessonDefinitionId);
        }
    }
}
