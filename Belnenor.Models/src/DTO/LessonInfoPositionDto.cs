/*
 * Layout positions for the groups on a lesson info screen, each given as a Point, plus the width
 * of the description group.
 */
namespace Belnenor.Models.DTO
{
    public class LessonInfoPositionDto
    {
        public Point DefinitionGroupPos { get; set; }
        public Point SubtitleGroupPos { get; set; }
        public Point XpGroupPos { get; set; }
        public Point DescriptionGroupPos { get; set; }
        public Point ButtonsGroupPos { get; set; }
        public Point KitGroupPos { get; set; }
        public int DescriptionGroupWidth { get; set; }
    }
}
