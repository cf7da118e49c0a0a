/*
 * Keeps the user's own projects and peers' projects in two observable collections created once and
 * refilled in place, so views bound to them follow every change. The loaded flags turn true when a
 * full list is set and false again on ClearData. Lookups by project id search own projects before
 * peers, which IncProjectCommentsNumber relies on to reach either list.
 */
using System;
using Belnenor.Models;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Belnenor.Core.Data
{
    public class UserProjectsData : IUserProjectsData
    {
        private ObservableCollection<UserProject> userProjects;
        private ObservableCollection<UserProject> peersProjects;

        private bool isUserProjectsLoaded;
        private bool isPeersProjectsLoaded;

        public int NewProjectsNumber { get; set; }

        public UserProjectsData()
        {
            NewProjectsNumber = 0;          

            isUserProjectsLoaded = false;
            isPeersProjectsLoaded = false;

            userProjects = new ObservableCollection<UserProject>();
            peersProjects = new ObservableCollection<UserProject>();
        }

        public bool IsUserProjectsLoaded { get { return isUserProjectsLoaded; } }
        public bool IsPeersProjectsLoaded { get { return isPeersProjectsLoaded; } }


        public ObservableCollection<UserProject> GetUserProjects()
        {
            return userProjects;
        }

        public ObservableCollection<UserProject> GetPeersProjects()
        {
            return peersProjects;
        }

        public void ClearData()
        {
            isUserProjectsLoaded = false;
            isPeersProjectsLoaded = false;
            peersProjects.Clear();
            userProjects.Clear();
        }

        public void SetData(int newProjectsNumber)
        {
            // Caps the count at 99, so 150 is stored as 99; values up to 99, including negatives,
            // pass unchanged.
            if(newProjectsNumber > 99)
            {
                newProjectsNumber = 99;
            }
            NewProjectsNumber = newProjectsNumber;
        }

        public void SetUserProjects(List<UserProject> projects)
        {
            // The same collection instance is cleared and refilled rather than replaced, so
            // references from GetUserProjects stay valid.
            isUserProjectsLoaded = true;
            userProjects.Clear();
            foreach(UserProject project in projects)
            {
                userProjects.Add(project);
            }
        }

        public void SetPeersProjects(List<UserProject> projects)
        {
            isPeersProjectsLoaded = true;
            peersProjects.Clear();
            foreach (UserProject project in projects)
            {
                peersProjects.Add(project);
            }
        }

        public void AddUserProject(UserProject userProject)
        {
            // An existing project with the same id is replaced at its position; a new one goes to
            // the front.
            var foundUserProject = userProjects.FirstOrDefault(p => p.Id == userProject.Id);
            if (foundUserProject == null)
            {
                userProjects.Insert(0,userProject);
            }
            else
            {
                var index = userProjects.IndexOf(foundUserProject);
                // Inserting at index pushes the old project to index + 1, which is then removed;
                // with the old one at 2, the new project ends at 2. The collection raises an add
                // then a remove notification.
                userProjects.Insert(index, userProject);
                userProjects.RemoveAt(index+1);
            }
        }

        public void IncProjectCommentsNumber(string userProjectId)
        {
            var foundProject = GetProjectById(userProjectId);
            if(foundProject != null)
            {
                foundProject.CommentsNumber++;
            }
        }

        public void RemovePeerProjects(string peerId)
        {
            if (peersProjects != null)
            {
                // ToList takes a snapshot first, since removing from the collection while
                // enumerating the query over it would throw.
                var projects = peersProjects.Where(p => p.UserId == peerId).ToList();
                foreach (var project in projects)
                {
                    peersProjects.Remove(project);
                }
            }
        }

        public UserProject GetUserProjectById(string userProjectId)
        {
            return userProjects.FirstOrDefault(p => p.Id == userProjectId);
        }

        public UserProject GetProjectById(string projectId)
        {
            // When the same id is in both lists, the user's own project is returned.
            var foundUserProject = userProjects.FirstOrDefault(p => p.Id == projectId);
            if (foundUserProject == null)
            {
                foundUserProject = peersProjects.FirstOrDefault(p => p.Id == projectId);
            }
            return foundUserProject;
        }

        public void RemoveUserProject(string userProjectId)
        {
            var foundUserProject = GetUserProjectById(userProjectId);
            if (foundUserProject != null)
                userProjects.Remove(foundUserProject);
        }

        public void RemoveUserProjectResource(string userProjectId, string resourceId)
        {
            var userProject = GetUserProjectById(userProjectId);
            // Needs an existing user project; a resource id that is not found leaves the resources
            // unchanged.
            var resource = userProject.Resources.FirstOrDefault(p => p.Id == resourceId);
            if( resource != null)
            {
                userProject.Resources.Remove(resource);
            }
        }
    }
}
