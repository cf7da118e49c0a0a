/*
 * Request that marks the lesson definition with the given id as completed.
 */
namespace Belnenor.Models
{
	public class RequestCompleteLesson
	{
		public string LessonDefinitionId { get; set; }
	}
}
