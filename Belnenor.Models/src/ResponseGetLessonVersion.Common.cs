/*
 * Error code, one lesson version DTO and a ShowGallery flag.
 */
using Belnenor.Models.DTO;

namespace Belnenor.Models
{
	public class ResponseGetLessonVersion : ResponseBasic
	{
		public LessonVersionDto LessonVersion { get; set; }
		public bool ShowGallery { get; set; }
	}
}
