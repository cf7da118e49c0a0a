/*
 * Shows one user project: its details, resources and comments, with options to share it and remove
 * resources. Navigation passes the project id to Prepare; LoadUserProject then fetches the
 * project, pairs comments with their authors, fills the bindable properties and hands ids and
 * comments to an owned comments view model. RemoveUserProjectResource updates both the server and
 * the local user-projects store, and marks the project deleted when its last resource goes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using AutoMapper;
using MvvmCross.Base;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Belnenor.Common;
using Belnenor.Core.Data;
using Belnenor.DataApi.Common;
using Belnenor.DataApi.Services;
using Belnenor.Models;
using Belnenor.Models.DTO;
using System.Linq;

namespace Belnenor.Core.ViewModels
{
    /// <summary>
    /// Navigation parameter carrying the id of the project to show.
    /// </summary>
    public class UserProjectViewModelParams
    {
        public string UserProjectId { get; set; }
    }

    public class UserProjectViewModel : TranslatableViewModel<UserProjectViewModelParams>
    {
        private readonly ILogger logger;
        private readonly IUserData userData;
        private readonly IUserProjectsService userProjectService;
        private readonly IUserProjectsData userProjectsData;
        private readonly IAppConfigurationData configData;
        private readonly IMvxNavigationService navigationService;

        private string userProjectId;
        private bool isProjectDeleted;
        private string userProjectName;
        private string userProjectUserId;
        private EProjectType projectType;
        private string userProjectDescription;
        private int userProjectCommentsNumber;
        /// <summary>
        /// Created in the constructor with the same services, so posting a comment updates the same
        /// user-projects store this view model reads.
        /// </summary>
        private UserProjectCommentsViewModel commentsViewModel;
        private ObservableCollection<UserProjectResourceViewModel> resources;
        
        public UserProjectViewModel(
            IMvxNavigationService navigationService,
            ILogger logger,
            IUserData userData,
            IAppConfigurationData configData,
            IUserProjectsData userProjectsData,
            ICommentsService commentsService,
            IUserProjectsService userProjectService)
        {
            this.navigationService = navigationService;
            this.logger = logger;
            this.userProjectService = userProjectService;
            this.userProjectsData = userProjectsData;
            this.userData = userData;
            this.configData = configData;
            this.isProjectDeleted = false;
            this.commentsViewModel = new UserProjectCommentsViewModel(logger, userData, commentsService, userProjectsData);
        }

        /// <summary>
        /// Only stores the id; nothing is fetched until LoadUserProject is called.
        /// </summary>
        public override void Prepare(UserProjectViewModelParams parameter)
        {
            this.userProjectId = parameter.UserProjectId;
        }

        /// <summary>
        /// Becomes true only after RemoveUserProjectResource deletes the project along with its
        /// last resource; no change notification is raised for it.
        /// </summary>
        public bool IsProjectDeleted
        {
            get
            {
                return isProjectDeleted;
            }
        }

        public string CurrentUserId
        {
            get
            {
                return userData.GetUser().Id;
            }
        }

        /// <summary>
        /// Replacing the collection raises Resources; additions and removals inside it are reported
        /// by the collection itself.
        /// </summary>
        public ObservableCollection<UserProjectResourceViewModel> Resources
        {
            get
            {
                return this.resources;
            }

            set
            {
                this.resources = value;
                RaisePropertyChanged(() => Resources);
            }
        }

        public string UserProjectId
        {
            get
            {
                return this.userProjectId;
            }

            set
            {
                this.userProjectId = value;
                RaisePropertyChanged(() => UserProjectId);
            }
        }

        public string UserProjectUserId
        {
            get
            {
                return this.userProjectUserId;
            }

            set
            {
                this.userProjectUserId = value;
                RaisePropertyChanged(() => UserProjectUserId);
            }
        }

        public string UserProjectName
        {
            get
            {
                return this.userProjectName;
            }

            set
            {
                this.userProjectName = value;
                RaisePropertyChanged(() => UserProjectName);
            }
        }

        public EProjectType UserProjectType
        {
            get
            {
                return this.projectType;
            }

            set
            {
                this.projectType = value;
                RaisePropertyChanged(() => UserProjectType);
            }
        }

        public string UserProjectDescription
        {
            get
            {
                return this.userProjectDescription;
            }

            set
            {
                this.userProjectDescription = value;
                RaisePropertyChanged(() => UserProjectDescription);
            }
        }

        public int UserProjectCommentsNumber
        {
            get
            {
                return this.userProjectCommentsNumber;
            }

            set
            {
                this.userProjectCommentsNumber = value;
                RaisePropertyChanged(() => UserProjectCommentsNumber);
            }
        }

        public UserProjectCommentsViewModel CommentsViewModel
        {
            get
            {
                return this.commentsViewModel;
            }

            set
            {
                this.commentsViewModel = value;
                RaisePropertyChanged(() => CommentsViewModel);
            }
        }

        /// <summary>
        /// Comments are enabled for every user type except anonymous.
        /// </summary>
        public bool AreCommentsEnabled
        {
            get
            {
                return this.userData.GetUser().UserType != EUserType.Anonymous;
            }
        }

        // SHARE

        public string ShareText
        {
            get
            {
                // Lower-cased project name followed by an exclamation mark, so "My Robot" becomes
                // "my robot!"; the name must be loaded first.
                return this.UserProjectName.ToLower() + "!";
            }
        }

        public string ShareUrl
        {
            get
            {
                // Returns the configured app URL, or an empty string when it is null or empty.
                if (!string.IsNullOrEmpty(configData.ApplicationConfiguration.AppUrl))
                {
                    return configData.ApplicationConfiguration.AppUrl;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// True when the project is found in the local user-projects store; the overload below
        /// checks any given id the same way.
        /// </summary>
        public bool IsProjectFromUser()
        {
            var currentUserProject = userProjectsData.GetUserProjectById(this.userProjectId);

            return currentUserProject != null;
        }

        public bool IsProjectFromUser(string projectId)
        {
            var currentUserProject = userProjectsData.GetUserProjectById(projectId);

            return currentUserProject != null;
        }

        /// <summary>
        /// Changes only the backing field, so no change notification is raised for
        /// UserProjectCommentsNumber.
        /// </summary>
        public void IncreaseCommentsNumber()
        {
            this.userProjectCommentsNumber = this.userProjectCommentsNumber + 1;
        }

        public async Task<bool> LoadUserProject(string projectId = "")
        {
            // Only an empty string falls back to the id stored by Prepare: LoadUserProject() after
            // Prepare with "p1" fetches "p1", while an explicit id loads that project instead.
            if (projectId == string.Empty)
            {
                projectId = this.userProjectId;
            }
                      
            ResponseGetUserProject response = await this.userProjectService.GetUserProject(projectId);
            // Error 0 means success; any other code is logged with the id and false is returned
            // without touching the current properties.
            if (response.Error == 0)
            {
                //map comments
                ObservableCollection<CommentViewModel> comments = new ObservableCollection<CommentViewModel>();
                
                // Comments and user records are mapped from their DTOs, and each comment is paired
                // with the first user record whose Id equals the comment's UserId; null comments
                // are skipped and unmatched ones are added without author data set here.
                for (int i = 0; i<response.Comments.Count; i++)
                {
                    var mappedComments = Mapper.Map<List<UserProjectCommentDto>, List<UserProjectComment>>(response.Comments);
                    var mappedUsersBasicData = Mapper.Map<List<UserBasicDataDto>, List<UserBasicData>>(response.UsersBasicData);

                    var currentComment = mappedComments[i];
                    if (currentComment != null)
                    {
                        var newComment = new CommentViewModel(currentComment);
                        var userCommentBasicData = mappedUsersBasicData.Where(user => currentComment.UserId == user.Id);
                        if (userCommentBasicData.Count() > 0)
                        {
                            newComment.UserBasicData = userCommentBasicData.FirstOrDefault();
                        }

                        comments.Add(newComment);
                    }
                }

                //update user data
                UserProject currentUserProject = response.UserProject;
                // Each assignment goes through its property setter, so bound views are notified
                // field by field.
                this.UserProjectCommentsNumber = currentUserProject.CommentsNumber;
                this.UserProjectId = currentUserProject.Id;
                this.UserProjectName = currentUserProject.Name;
                this.UserProjectType = currentUserProject.UserProjectType;
                this.UserProjectUserId = currentUserProject.UserId;
                // The first ProjectData entry becomes the description; when ProjectData is null
                // the previous description is kept.
                if (currentUserProject.ProjectData != null)
                {
                    this.UserProjectDescription = currentUserProject.ProjectData.FirstOrDefault();
                }
                // Ids and name are passed on before the comments are assigned, so the comments
                // view model has its project id ready when posting.
                commentsViewModel.UserProjectId = this.UserProjectId;
                commentsViewModel.UserProjectName = this.UserProjectName;
                commentsViewModel.UserProjectUserId = this.UserProjectUserId;

                commentsViewModel.Comments = comments;

                // A fresh collection is assigned through the property to notify the binding, then
                // filled through the field; the ObservableCollection still raises a change for
                // each added resource.
                this.Resources = new ObservableCollection<UserProjectResourceViewModel> ();
                foreach (var resource in currentUserProject.Resources)
                {
                    this.resources.Add(new UserProjectResourceViewModel(resource));
                }

                return true;
            }

            this.logger.Error($"LoadUserProject failed, user project id: {projectId}, error: {response.Error}");
            return false;  
        }

        /// <summary>
        /// Error 0 means the server accepted the removal; any other code is logged and false is
        /// returned with local state unchanged.
        /// </summary>
        public async Task<bool> RemoveUserProjectResource(string resourceId, string projectId)
        {
            ResponseRemoveUserProject response = await this.userProjectService.RemoveUserProjectResource(projectId, resourceId);
            if (response.Error == 0)
            {
                var existingProject = userProjectsData.GetUserProjectById(projectId);
                // With one resource left the outcome depends on the server's IsUserProjectDeleted
                // flag and on the project existing locally: only when both hold is the project
                // removed from the store, IsProjectDeleted set and true returned.
                if (this.Resources.Count == 1) //every project must have at least 1 resource, projetc will be deleted from the serer when removing the last resource
                {
                    if (response.IsUserProjectDeleted && existingProject != null)
                    {
                        userProjectsData.RemoveUserProject(projectId);
                        this.isProjectDeleted = true;
                        return true;
                    }
                    //remove project failed, don't remove resource
                    return false;
                }

                // Otherwise the resource is removed from the local store and from the displayed
                // list, matched by Id; with three resources, removing "r2" leaves two.
                userProjectsData.RemoveUserProjectResource(projectId, resourceId);
                var resourceToDelete = this.Resources.FirstOrDefault(p => p.Id == resourceId);
                this.Resources.Remove(resourceToDelete);
                return true;
            }

            this.logger.Error($"Remove user project resource error - project id: {projectId}, resource id: {resourceId}, error: {response.Error}");
            return false; 
        }

        /// <summary>
        /// Asks the navigation service to close this screen.
        /// </summary>
        public void Close()
        {
            this.navigationService.Close(this);
        }
    }
}
