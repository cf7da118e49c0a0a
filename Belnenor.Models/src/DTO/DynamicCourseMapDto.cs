/*
 * Course map drawn over an image of a given height, with its positioned items in LessonMapItems.
 */
namespace Belnenor.Models.DTO
{
    public class DynamicCourseMapDto : CourseMapDto
    {
        public string MapImageUrl { get; set; }

        public int MapHeight { get; set; }

        public DynamicCourseMapItemDto[] LessonMapItems { get; set; }

    }
}
