/*
 * Declares the store for the user's own projects and peers' projects, exposed as observable
 * collections, with a new-project count and add, remove and lookup by id.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Belnenor.Models;

namespace Belnenor.Core.Data
{
    public interface IUserProjectsData
    {
        int NewProjectsNumber { get; set; }
        void ClearData();
        void SetData(int newProjectsNumber);
        void RemoveUserProjectResource(string userProjectId, string resourceId);
        ObservableCollection<UserProject> GetUserProjects();
        ObservableCollection<UserProject> GetPeersProjects();
        void SetUserProjects(List<UserProject> projects);
        void SetPeersProjects(List<UserProject> projects);
        UserProject GetUserProjectById(string userProjectId);
        UserProject GetProjectById(string projectId);
        void RemoveUserProject(string userProjectId);
        void AddUserProject(UserProject userProject);
        void RemovePeerProjects(string peerId);
        void IncProjectCommentsNumber(string userProjectId);
        /// <summary>
        /// The loaded flags let callers tell an empty list from one never fetched.
        /// </summary>
        bool IsUserProjectsLoaded { get; }
        bool IsPeersProjectsLoaded { get; }
    }
}
