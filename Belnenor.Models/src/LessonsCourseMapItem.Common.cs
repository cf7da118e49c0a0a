/*
 * One entry of a LessonsCourseMap, linking a lesson definition with kit text, an image and an item
 * type.
 */
namespace Belnenor.Models
{
	public class LessonsCourseMapItem
	{
		public string LessonDefinitionId { get; set; }
        public string KitId { get; set; }
	    public string KitText { get; set; }
		public string ImageUrl { get; set; }
		public EMapItemType MapItemType { get; set; }
	}
}
