/*
 * Per-lesson display switches: info color mode, step font text and shadow, section name and
 * challenge guideline visibility.
 */
namespace Belnenor.Models
{
    public class LessonSettings
    {
        public EColorMode InfoColorMode { get; set; }
        public string StepsFontText { get; set; }
        public bool StepsFontShadow { get; set; }
        public bool ShowSectionName { get; set; }
        public bool HideChallengeGuidelines { get; set; }
    }
}
