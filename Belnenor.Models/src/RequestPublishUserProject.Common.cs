/*
 * Publishes a user project for a lesson definition and version, carrying raw image, thumbnail and
 * video bytes, the video format and a description.
 */
namespace Belnenor.Models
{
	public class RequestPublishUserProject
	{
		public string UserGroupId { get; set; }
		public string LessonDefinitionId { get; set; }
		public string LessonVersionId { get; set; }
		public byte[] ImageData { get; set; }
		public byte[] ThumbData { get; set; }
		public byte[] VideoData { get; set; }
		public EVideoFormat VideoFormat { get; set; }
		public string Description { get; set; }
	}
}
