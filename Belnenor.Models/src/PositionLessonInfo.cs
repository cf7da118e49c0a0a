/*
 * Screen positions, as Point values, for the groups of a lesson info view, plus the width of the
 * description group.
 */
namespace Belnenor.Models
{
    public class PositionLessonInfo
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
