/*
 * Display settings for a lesson: info colour mode, step font text and shadow, and whether the
 * section name and challenge guidelines are shown.
 */
namespace Belnenor.Models
{
    public class LessonSettingsDto
    {
        public int InfoColorMode { get; set; }

        public string StepsFontText { get; set; }

        public bool StepsFontShadow { get; set; }

        public bool ShowSectionName { get; set; }

        public bool HideChallengeGuidelines { get; set; }
    }
}
