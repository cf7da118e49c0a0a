/*
 * Feedback request identifying the user, the lesson by name, definition id and version id, and the
 * step number.
 */
namespace Belnenor.Models
{
	public class RequestFeedBack
	{
	    public string UserId { get; set; }

        public string UserName { get; set; }

        public string LessonName { get; set; }

	    public string LessonId { get; set; }

       public string LessonVersionId { get; set; }

        public int StepId { get; set; }


    }
}
