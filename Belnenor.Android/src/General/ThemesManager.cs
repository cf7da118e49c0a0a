/*
 * Builds the app's theme style objects from Android resources. LoadDefaultTheme fills all five
 * style groups, and InitLanguage rescales the two font sizes by optional per-language factors.
 * InitLanguage writes into Fonts, so LoadDefaultTheme must run first. Otherwise the
 * NullReferenceException is swallowed by its catch and nothing changes. Numbers are parsed with
 * the invariant culture, so a value like "1.5" reads the same whatever the device locale is.
 */
using Android.Content;
using Belnenor.Services.Managers;
using System;
using System.Globalization;

namespace Belnenor.Android.General
{
    public class ThemesManager : IThemesManager
    {
        public ThemeButtonStyles ButtonStyles { get; private set; }
        public ThemeLessonStyles LessonStyles { get; private set; }
        public ThemeMenuStyles MenuStyles { get; private set; }
        public ThemeFonts Fonts { get; private set; }
        /// <summary>
        /// Unlike the other groups, this property has a public setter, so other code can replace it
        /// after loading.
        /// </summary>
        public ThemeCongratulationsStyles CongratulationsStyles { get; set; }

        private readonly Context context;

        public ThemesManager(Context context)
        {
            this.context = context;
        }

        public void LoadDefaultTheme()
        {
            // Any font size text that float.Parse cannot read throws out of this method, because
            // nothing here catches it.
            Fonts = new ThemeFonts
            {
                MainFont = context.GetString(Resource.String.main_font),
                MainFontSize = float.Parse(context.GetString(Resource.String.main_font_size), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture),
                SecondaryFont = context.GetString(Resource.String.secondary_font),
                SecondaryFontSize = float.Parse(context.GetString(Resource.String.secondary_font_size), System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture),
            };
            // Colors are read through GetString, so each style stores the color resource's text
            // form rather than a color value.
            ButtonStyles = new ThemeButtonStyles
            {
                MainButtonColor = context.GetString(Resource.Color.main_button_color),
                SecondaryButtonColor = context.GetString(Resource.Color.secondary_button_color),
            };
            LessonStyles = new ThemeLessonStyles
            {
                StepsProgressBackgroundColor = context.GetString(Resource.Color.step_progress_bar_color),
                StepsProgressCellColor = context.GetString(Resource.Color.cell_step_progress_background),
                LessonTitleBoxColor = context.GetString(Resource.Color.main_active_color),
                LessonInfoButtonsTextColor = context.GetString(Resource.Color.lesson_info_buttons_color),
            };
            MenuStyles = new ThemeMenuStyles
            {
                MenuTopBarLeftColor = context.GetString(Resource.Color.menu_topbar_left_color),
                MenuTopBarMiddleColor = context.GetString(Resource.Color.menu_topbar_middle_color),
                MenuTopBarRightColor = context.GetString(Resource.Color.menu_topbar_right_color),
                MenuTopBarSeperatorColor = context.GetString(Resource.Color.menu_topbar_seperator_color),
                MenuTopBarTextColor = context.GetString(Resource.Color.menu_topbar_text),
                MenuBackgroundColor = context.GetString(Resource.Color.menu_background),
                MenuProfileTitleColor = context.GetString(Resource.Color.menu_profile_title),
                MenuFontColor = context.GetString(Resource.Color.menu_font)
            };
            CongratulationsStyles = new ThemeCongratulationsStyles
            {
                UseWhiteIcons = context.Resources.GetBoolean(Resource.Boolean.use_white_congratulation_icons),
                TopColor = context.GetString(Resource.Color.congratulations_top_color),
                FontColor = context.GetString(Resource.Color.congratulations_font_color),
            };
        }

        /// <summary>
        /// Populates theme fonts for a custom language.
        /// Example: Arabic font size 1.1f. 1.1f * default font size.
        /// </summary>
        public void InitLanguage(string language)
        {
            // On a failure partway through, the sizes already reset or scaled are kept. For
            // example, a bad secondary factor leaves the main size scaled and the secondary size
            // at its default.
            try
            {
                // Both sizes are reset to their defaults first, so repeated calls do not compound.
                // For example, a default of 16 with factor 1.1 gives 17.6 on every call, not 19.36
                // on the second.
                Fonts.MainFontSize = float.Parse(context.GetString(Resource.String.main_font_size), NumberStyles.Any, CultureInfo.InvariantCulture);
                Fonts.SecondaryFontSize = float.Parse(context.GetString(Resource.String.secondary_font_size), NumberStyles.Any, CultureInfo.InvariantCulture);
                // GetIdentifier returns 0 when no resource has that name, for example
                // "fr_main_size" when no such string exists.
                int mainFontSizeResourceId = context.Resources.GetIdentifier($"{language}_main_size", "string", context.PackageName);
                int secondFontSizeResourceId = context.Resources.GetIdentifier($"{language}_secondary_size", "string", context.PackageName);

                // Without a factor resource, the size stays at the default it was just reset to.
                if (mainFontSizeResourceId > 0)
                {
                    var fontFactorString = context.Resources.GetString(mainFontSizeResourceId);
                    float fontFactor = float.Parse(fontFactorString, NumberStyles.Any, CultureInfo.InvariantCulture);
                    Fonts.MainFontSize *= fontFactor;
                }
                if (secondFontSizeResourceId > 0)
                {
                    var fontFactorString = context.Resources.GetString(secondFontSizeResourceId);
                    float fontFactor = float.Parse(fontFactorString, NumberStyles.Any, CultureInfo.InvariantCulture);
                    Fonts.SecondaryFontSize *= fontFactor;
                }
            }
            catch
            {
                // exceptions are not important and don't matter in the end
            }
        }
    }
}
