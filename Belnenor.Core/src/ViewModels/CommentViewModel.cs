/*
 * View model for a single comment. The second constructor copies Id, UserId, text and date-time
 * from a UserProjectComment. Neither constructor sets UserBasicData.
 */
using Belnenor.Models;
using MvvmCross.ViewModels;

namespace Belnenor.Core.ViewModels
{
    public class CommentViewModel : MvxViewModel
    {
        public string Id { get; set; }
        public string UserId { get; set; }
        public string CommentText { get; set; }
        public string CommentDateTime { get; set; }
        public UserBasicData UserBasicData { get; set; }

        public CommentViewModel()
        {
        }

        /// <summary>
        /// A null comment throws NullReferenceException on the first assignment.
        /// </summary>
        public CommentViewModel(UserProjectComment comment)
        {
            this.Id = comment.Id;
            this.UserId = comment.UserId;
            this.CommentText = comment.CommentText;
            this.CommentDateTime = comment.CommentDateTime;
        }
    }
}
