/*
 * Registers the Android implementations of the shared service interfaces with the MvvmCross IoC
 * container and gives other Android code a static way to resolve them. Initialize has to run
 * before Resolve is used for these interfaces. For example, UITaskExecutor resolves ILogger and
 * IInternetHandler in its constructor.
 */
using Belnenor.Common;
using MvvmCross;
using MvvmCross.IoC;
using Plugin.Settings.Abstractions;

namespace Belnenor.Android.General
{
    public static class IoCWrapper
    {
        /// <summary>
        /// Register all needed Singletons
        /// </summary>
        public static void Initialize()
        {
            // Lazy singletons are only constructed on the first resolve. Their constructor
            // dependencies are resolved from the container at that point, for example the
            // IInsightsServices that AndroidLogger takes.
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IInsightsServices, AppCenterInsightsService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<ILogger, AndroidLogger>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IEnvironment, AndroidEnvronment>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IConfigurationProvider, ConfigurationProvider>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IFileHelper, Helpers.FileHelper>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IAnalyticsServices, Services.Analytics.FirebaseAnalyticsServices>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IPushNotificationsService, FirebasePushNotificationsService>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<Belnenor.Services.Managers.IThemesManager, ThemesManager>();
            Mvx.IoCProvider.LazyConstructAndRegisterSingleton<IInternetHandler, InternetHandler>();
            // This is a factory registration rather than a singleton, so each resolve calls the
            // lambda and returns whatever CrossSettings.Current is at that moment.
            Mvx.IoCProvider.RegisterType(typeof(ISettings), () => Plugin.Settings.CrossSettings.Current);
        }

        public static T Resolve<T>() where T : class
            => Mvx.IoCProvider.Resolve<T>();
    }
}
