/*
 * Request to skip the lesson definition with the given id.
 */
namespace Belnenor.Models
{
	public class RequestSkipLesson
	{
		public string LessonDefinitionId { get; set; }
	}
}
