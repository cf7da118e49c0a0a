/*
 * Course map whose items each point at a lesson definition.
 */
namespace Belnenor.Models.DTO
{
    public class LessonsCourseMapDto : CourseMapDto
    {
        public LessonsCourseMapItemDto[] LessonMapItems { get; set; }
    }
}
