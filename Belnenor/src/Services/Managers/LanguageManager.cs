/*
 * Switches the UI text language: it normalizes the name, reloads text resources through the
 * MvvmCross builder, stores the name in user state and then passes it to the theme manager.
 */
namespace Belnenor.Services.Managers
{
    using System;

    using Belnenor.Common;

    using MvvmCross.Plugin.JsonLocalization;

    public class LanguageManager : ILanguageManager
    {
        private readonly ILogger logger;
        private readonly IThemesManager themeManager;
        private readonly IMvxTextProviderBuilder builder;
        private readonly IUserState userState;

        public LanguageManager(ILogger logger, IMvxTextProviderBuilder builder, IUserState userState, IThemesManager themeManager)
        {
            this.logger = logger;
            this.builder = builder;
            this.userState = userState;
            this.themeManager = themeManager;
        }

        public void ChangeLanguage(string name)
        {
            if (name == null)
            {
                name = string.Empty;
            }

            // Null and the exact, case-sensitive aliases "en", "eng" and "english" all become the
            // empty name; "EN" passes through unchanged.
            if (name == "en" || name == "eng" || name == "english")
            {
                name = string.Empty;
            }

            // Resources load before the name is stored, so if LoadResources throws, the user state
            // keeps its old language.
            this.builder.LoadResources(name);
            this.userState.Language = name;
            // Only the theme step is guarded; its failure is logged, and the language change
            // already made stays in place.
            try
            {
                this.themeManager.InitLanguage(name);
            }
            catch (Exception ex)
            {
                this.logger.Error(ex, nameof(ChangeLanguage));
            }
        }
    }
}
