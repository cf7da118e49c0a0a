/*
 * Request to unlock the given course with the supplied access code.
 */
namespace Belnenor.Models
{
	public class RequestOpenCourseWithAccessCode
	{
		public string CourseId { get; set; }
		public string AccessCode { get; set; }
	}
}
