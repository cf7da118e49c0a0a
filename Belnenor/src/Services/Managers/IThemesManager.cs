/*
 * Contract for loading the default theme, initialising it for a language, and exposing font,
 * button, lesson, menu and congratulations styles.
 */
namespace Belnenor.Services.Managers
{
    public interface IThemesManager
    {
        void LoadDefaultTheme();
        ThemeFonts Fonts { get; }
        ThemeButtonStyles ButtonStyles { get; }
        ThemeLessonStyles LessonStyles { get; }
        ThemeMenuStyles MenuStyles { get; }
        ThemeCongratulationsStyles CongratulationsStyles { get; }
        void InitLanguage(string language);
    }
}
