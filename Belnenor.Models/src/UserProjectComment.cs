/*
 * Comment on a user project, with its date and time stored as a string rather than a DateTime.
 */
namespace Belnenor.Models
{
    public class UserProjectComment
    {
        public string Id { get; set; }
        public string UserId { get; set; }
        public string CommentText { get; set; }
        public string CommentDateTime { get; set; }

    }
}
