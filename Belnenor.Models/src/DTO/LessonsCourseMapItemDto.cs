/*
 * One entry on a lessons course map: a lesson definition Id, an integer item type and an image.
 */
namespace Belnenor.Models.DTO
{
    public class LessonsCourseMapItemDto
    {
        public string LessonDefinitionId { get; set; }
        public int MapItemType { get; set; }
        public string ImageUrl { get; set; }
    }
}
