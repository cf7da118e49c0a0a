/*
 * Holds the comment list of one user project and posts new comments. The owner sets the project id
 * and related fields before use, and Comments must be assigned before CommentsNumber is read or
 * AddComment succeeds, since both use the collection directly. A successful post appends a local
 * comment, bumps the project's comment count in the shared user-projects data and refreshes the
 * displayed count.
 */
using System;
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
using Belnenor.Core.Repository;

namespace Belnenor.Core.ViewModels
{
    public class UserProjectCommentsViewModel : TranslatableViewModel
    {
        private readonly ILogger logger;
        private readonly IUserData userData;
        private readonly ICommentsService commentsService;
        private readonly IUserProjectsData userProjectsData;

        private ObservableCollection<CommentViewModel> comments;

        public string UserProjectId { get; set; }
        public string UserProjectUserId { get; set; }
        public string UserProjectName { get; set; }

        public UserProjectCommentsViewModel(
            ILogger logger,
            IUserData userData,
            ICommentsService commentsService,
            IUserProjectsData userProjectsData)
        {
            this.logger = logger;
            this.userData = userData;
            this.commentsService = commentsService;
            this.userProjectsData = userProjectsData;
        }

        public ObservableCollection<CommentViewModel> Comments
        {
            get
            {
                return this.comments; 
            }

            // Replacing the collection raises both Comments and CommentsNumber, because the count
            // text is derived from the collection and has no notification of its own.
            set
            {
                this.comments = value;
                RaisePropertyChanged(() => Comments);
                RaisePropertyChanged(() => this.CommentsNumber);
            }
        }

        /// <summary>
        /// Count rendered as text, so three comments give "3".
        /// </summary>
        public string CommentsNumber
        {
            get
            {
                return this.comments.Count.ToString();
            }
        }

        public string UserImageUrl
        {
            get
            {
                return this.userData.GetUser().Image;
            }
        }

        public string CurrentUserId
        {
            get
            {
                return this.userData.GetUser().Id;
            }
        }
             
        /// <summary>
        /// Error 0 from the service means success; any other code is logged with the project id and
        /// false is returned, leaving the list and counts untouched.
        /// </summary>
        public async Task<bool> AddComment(string review)
        {                           
            var response = await this.commentsService.AddUserProjectComment(this.UserProjectId, review);
            if (response.Error == 0)
            {
                var commentVM = new CommentViewModel();
                commentVM.CommentText = review;
                // The new entry shows the translated "now" text rather than a server timestamp,
                // and its author data carries only the current user's image and name.
                commentVM.CommentDateTime = GetText("now");
                var currentUser = this.userData.GetUser();
                commentVM.UserBasicData = new UserBasicData()
                { Image = currentUser.Image, Name = currentUser.Name };

                Comments.Add(commentVM);

                // Keeps the stored project comment count in step with the local list.
                this.userProjectsData.IncProjectCommentsNumber(this.UserProjectId);

                await RaisePropertyChanged(() => CommentsNumber); //notify on new comment number

                return true;
            }

            this.logger.Error(
                $"Add comment error - Project {this.UserProjectId} - code - {response.Error}");
            return false;
        }
    }
}
