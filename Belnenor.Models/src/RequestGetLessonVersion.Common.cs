/*
 * Request naming the lesson version to fetch by its id.
 */
namespace Belnenor.Models
{
	public class RequestGetLessonVersion
	{
		public string LessonVersionId { get; set; }
	}
}
