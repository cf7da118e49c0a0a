/*
 * A user question tied to a group, lesson definition, version and step, with a reply email, the
 * question text and raw image bytes.
 */
namespace Belnenor.Models
{
	public class RequestPostUserQuestion
	{
		public string UserGroupId { get; set; }
		public string LessonDefinitionId { get; set; }
		public string LessonVersionId { get; set; }
		public int LessonStepId { get; set; }
		public string Email { get; set; }
		public string Text { get; set; }
		public byte[] ImageData { get; set; }
	}
}
