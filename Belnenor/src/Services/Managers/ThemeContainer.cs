/*
 * Plain property holders for theme values: font names with sizes, button colours, lesson screen
 * colours, menu colours, and the congratulations screen's colours and icon choice. Colours are
 * held as strings, and nothing here parses or checks their format.
 */
using Belnenor.Common;
using Belnenor.Core.Repository;


namespace Belnenor.Services.Managers
{
    public class ThemeFonts
    {
        public string MainFont { get; set; }
        /// <summary>
        /// Font sizes are floats, and no unit or range is enforced here.
        /// </summary>
        public float MainFontSize { get; set; }
        public string SecondaryFont { get; set; }
        public float SecondaryFontSize { get; set; }
    }

    public class ThemeButtonStyles
    {
        public string MainButtonColor { get; set; }
        public string SecondaryButtonColor { get; set; }
    }

    public class ThemeLessonStyles
    {
        public string StepsProgressBackgroundColor { get; set; }
        public string StepsProgressCellColor { get; set; }
        public string LessonTitleBoxColor { get; set; }
        public string LessonTitleBoxFontColor { get; set; }
        public string LessonInfoButtonsTextColor { get; set; }
    }

    public class ThemeMenuStyles
    {
        public string MenuTopBarLeftColor { get; set; }
        public string MenuTopBarMiddleColor { get; set; }
        public string MenuTopBarRightColor { get; set; }
        public string MenuTopBarSeperatorColor { get; set; }
        public string MenuTopBarTextColor { get; set; }
        public string MenuBackgroundColor { get; set; }
        public string MenuProfileTitleColor { get; set; }
        public string MenuFontColor { get; set; }
        public string MenuNotificationColor { get; set; }
    }
    public class ThemeCongratulationsStyles
    {
        /// <summary>
        /// A flag for the congratulations screen that selects white icons. The colours beside it
        /// are unvalidated strings.
        /// </summary>
        public bool UseWhiteIcons { get; set; }
        public string TopColor { get; set; }
        public string FontColor { get; set; }
    }
}
