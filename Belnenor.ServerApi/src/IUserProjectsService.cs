/*
 * Contract for user project calls: publishing an image or video project, removing a project
 * resource, and reading one project, the user's own projects, peers' projects in a user group, and
 * creative or star projects for a lesson definition. The publish calls take raw byte arrays, which
 * the implementation in UserProjectsService sends as multipart data.
 */
using System.Threading.Tasks;
using Belnenor.Models;

namespace Belnenor.DataApi.Services
{
    public interface IUserProjectsService
    {
        Task<ResponseRemoveUserProject> RemoveUserProjectResource(string projectId, string resourceId);
        Task<ResponsePublishUserProject> PublishUserProject(string userGroupId, string lessonDefinitionId,
                                                            string lessonVersionId, byte[] imageData, string description);
        Task<ResponsePublishUserProject> PublishUserProjectVideo(string userGroupId, string lessonDefinitionId,
                                                                 string lessonVersionId, byte[] thumbData, byte[] videoData, string description);
        Task<ResponseGetUserProject> GetUserProject(string projectId);
        Task<ResponseGetUserProjects> GetUserProjects();
        Task<ResponseGetUserPeersProjects> GetUserPeersProjects(string userGroupId);
        Task<ResponseGetUserProjects> GetCreativeProjects(string lessonDefinitionId);
        Task<ResponseGetUserProjects> GetStarProjects(string lessonDefinitionId);
    }
}
