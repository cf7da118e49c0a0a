/*
 * Configures the MvvmCross Android startup for App. The framework calls these overrides during
 * startup. They build the app, a fragment presenter that other code can also resolve, the IoC
 * container with the Android context, Serilog logging, named value converters, custom binding
 * factories and an extra assembly for view lookup. InitializeLastChance runs after the container
 * is ready. It sets up image loading, applies the default theme and any saved language, starts
 * analytics, insights and optional push, and then picks online or offline data mode from the
 * current connectivity.
 */
using System;
using Android.Views;
using Belnenor.Common;
using Belnenor.Core;
using FFImageLoading;
using FFImageLoading.Config;
using FFImageLoading.Transformations;
using FFImageLoading.Work;
using Belnenor.Android.Extensions.CustomBindings;
using Belnenor.Android.Extensions.CustomConverters;
using Belnenor.Android.General;
using Belnenor.Android.Services;
using Belnenor.Android.Widgets;
using Belnenor.Services.Managers;
using Microsoft.Extensions.Logging;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.DroidX.RecyclerView;
using MvvmCross.IoC;
using MvvmCross.Localization;
using MvvmCross.Platforms.Android.Core;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.ViewModels;
using Plugin.FirebasePushNotification;
using Serilog;
using Serilog.Events;
using Serilog.Extensions.Logging;
using System.Collections.Generic;
using System.Reflection;
using MvvmCross.Platforms.Android.Binding.Views;

namespace Belnenor.Android
{
    public class Setup : MvxAndroidSetup<App>
    {
        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider)
            => new App();

        protected override IMvxAndroidViewPresenter CreateViewPresenter()
        {
            // The same presenter instance the framework uses for navigation is also registered
            // under IFragmentPresenter, so views and services resolving that interface share it.
            var presenter = new Belnenor.Android.General.Presenter.FragmentPresenter(AndroidViewAssemblies);
            Mvx.IoCProvider.RegisterSingleton<Belnenor.Android.General.Presenter.IFragmentPresenter>(presenter);
            return presenter;
        }

        protected override IMvxIoCProvider InitializeIoC()
        {
            // The base call's return value is ignored. The static Mvx.IoCProvider it sets up is
            // what gets registered into and returned, and IoCWrapper is initialized only after it
            // exists.
            base.InitializeIoC();
            IoCWrapper.Initialize();
            // Context and Resources are registered as singletons so services can receive them by
            // type.
            Mvx.IoCProvider.RegisterSingleton(ApplicationContext);
            Mvx.IoCProvider.RegisterSingleton(ApplicationContext.Resources);
            return Mvx.IoCProvider;
        }
   
        protected override void InitializeLastChance(IMvxIoCProvider iocProvider)
        {
            base.InitializeLastChance(iocProvider);

            // Fade animations and load delay are turned off, GIFs are not animated, and a disk
            // cache duration of 100000 days (about 273 years) keeps cached files from expiring.
            // Initialize must follow these assignments for them to take effect.
            Configuration config = ImageService.Instance.Config;
            config.DownsampleInterpolationMode = InterpolationMode.Default;
            config.ClearMemoryCacheOnOutOfMemory = true;
            config.MaxMemoryCacheSize = 5000000;
            config.DelayInMs = 0;
            config.AnimateGifs = false;
            config.HttpHeadersTimeout = 10;
            config.FadeAnimationForCachedImages = false;
            config.FadeAnimationEnabled = false;
            config.FadeAnimationDuration = 0;
            config.DiskCacheDuration = TimeSpan.FromDays(100000);
            ImageService.Instance.Initialize(config);

            // The default theme is loaded first so that a saved language, applied next, is layered
            // on top of it.
            var themesManager = Mvx.IoCProvider.Resolve<IThemesManager>();
            themesManager.LoadDefaultTheme();
            // A language chosen in the profile is applied over the default theme and texts, before
            // the first screen's texts.
            var language = IoCWrapper.Resolve<IUserSettingsProvider>().GetGlobalSetting(EGlobalSetting.Language);
            // A null or empty language setting skips the change and keeps the default texts.
            if (!string.IsNullOrEmpty(language))
                IoCWrapper.Resolve<ILanguageManager>().ChangeLanguage(language);

            StartAppServices();
            
            InitOfflineMode();
        }

        protected override ILoggerProvider CreateLogProvider()
        {
            return new SerilogLoggerProvider();
        }

        /// <summary>
        /// The global Log.Logger is set with a Debug minimum level. The SerilogLoggerFactory
        /// created without its own logger then writes through that static logger.
        /// </summary>
        protected override ILoggerFactory CreateLogFactory()
        {            
            Log.Logger = new LoggerConfiguration()
                .MinimumLevel.Debug()
  
                .CreateLogger();
            return new SerilogLoggerFactory();
        }

        /// <summary>
        /// Bindings refer to these converters by the given names. AddOrOverwrite replaces any
        /// converter already registered under the same name.
        /// </summary>
        protected override void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            base.FillValueConverters(registry);

            registry.AddOrOverwrite("Language", new MvxLanguageConverter());
            registry.AddOrOverwrite("IntToString", new IntToStringConverter());
            registry.AddOrOverwrite("HexToColor", new HexToColorConverter());
        }


        /// <summary>
        /// Each factory ties a binding name to a view type, so for example "HexTextColor" on an
        /// ExtendedTextView is handled by HexTextColorBinding.
        /// </summary>
        protected override void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry)
        {
            base.FillTargetFactories(registry);

            registry.RegisterFactory(new MvxCustomBindingFactory<ExtendedTextView>("HexTextColor", textView=>new HexTextColorBinding(textView)));
            registry.RegisterFactory(new MvxCustomBindingFactory<ExtendedTextView>("FontSizeFactorBinding", textView=>new FontSizeFactorBinding(textView)));
            registry.RegisterFactory(new MvxCustomBindingFactory<MvxListView>("KitClickBinding", listView=>new KitClickBinding(listView)));
            registry.RegisterFactory(new MvxCustomBindingFactory<View>("CourseButtonAnimationBinding", view=>new CourseButtonAnimationBinding(view)));
            registry.RegisterFactory(new MvxCustomBindingFactory<View>("AnimationTag", view=>new AnimationTagBinding(view)));
        }

        /// <summary>
        /// Adding the RecyclerView assembly lets MvxRecyclerView be resolved when layouts are
        /// inflated.
        /// </summary>
        protected override IEnumerable<Assembly> AndroidViewAssemblies
        {
            get
            {
                var assemblies = new List<Assembly>(base.AndroidViewAssemblies);
                assemblies.Add(typeof(MvxRecyclerView).Assembly);
                return assemblies;
            }
        }

        /// <summary>
        /// Analytics and insights are started with tokens from the configuration. Push
        /// notifications are initialized only when the configuration enables them.
        /// </summary>
        private void StartAppServices()
        {
            var configService = IoCWrapper.Resolve<IConfigurationProvider>();

            var analyticsService = IoCWrapper.Resolve<IAnalyticsServices>();
            var insightsService = IoCWrapper.Resolve<IInsightsServices>();

            analyticsService.StartAnalyticsServices(configService.AnalyticsToken);
            insightsService.StartInsightsServices(configService.InsightsToken);

            if (configService.IsPushEnabled)
            {
                IoCWrapper.Resolve<IPushNotificationsService>().Init(ApplicationContext);
            }
        }
        private void InitOfflineMode()
        {
            var dataModeManager = IoCWrapper.Resolve<IDataModeManager>();
            var internetMonitor = IoCWrapper.Resolve<IInternetHandler>();
            var settingsProvider = IoCWrapper.Resolve<IUserSettingsProvider>();



            // Offline mode is chosen only when the device is offline and offline data exists.
            // Being offline with no data, for example, gives Online. The flag is saved as "True"
            // or "False" and persisted before the data mode is switched.
            if (internetMonitor.IsOffline() && dataModeManager.IsOfflineDataAvailable())
            {
                settingsProvider.SaveGlobalSetting(EGlobalSetting.OfflineMode, Convert.ToString(true));
                settingsProvider.SaveSettings();
                dataModeManager.SetMode(EDataMode.Offline);
            }
            else
            {
                settingsProvider.SaveGlobalSetting(EGlobalSetting.OfflineMode, Convert.ToString(false));
                settingsProvider.SaveSettings();
                dataModeManager.SetMode(EDataMode.Online);
            }

        }
    }
}
