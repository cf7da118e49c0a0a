/*
 * A comment on a user project, with its author id and its date-time held as a string.
 */
namespace Belnenor.Models.DTO
{
    public class UserProjectCommentDto
    {
        public string Id { get; set; }

        public string UserId { get; set; }

        public string CommentText { get; set; }

        public string CommentDateTime { get; set; }
    }
}
