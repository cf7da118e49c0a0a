// Stands in for MvvmCross's Android setup (MvvmCross is not served here): written from Belnenor's Setup and
// SplashScreen. MvxSplashScreenActivity runs it (see Views.cs).
using System.Collections.Generic;
using System.Reflection;
using Android.App;
using Android.Content;
using MvvmCross.Converters;
using MvvmCross.Core;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Presenters;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Plugin.Visibility;
using MvvmCross.Plugin.WebBrowser;
using MvvmCross.Plugin.WebBrowser.Platforms.Android;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Platforms.Android.Core
{
    public abstract class MvxAndroidSetup : MvxSetup
    {
        /// <summary>The application context, set by PlatformInitialize before the setup runs.</summary>
        public Context ApplicationContext { get; private set; }

        public void PlatformInitialize(Context applicationContext) => ApplicationContext = applicationContext;

        /// <summary>Where the presenter looks for views: the app's assembly (the setup's) and this one.</summary>
        protected virtual IEnumerable<Assembly> AndroidViewAssemblies => new[] { GetType().Assembly, typeof(MvxActivity).Assembly };

        /// <summary>Also registers the platform's web browser task.</summary>
        protected override IMvxIoCProvider InitializeIoC()
        {
            var iocProvider = base.InitializeIoC();
            iocProvider.LazyConstructAndRegisterSingleton<IMvxWebBrowserTask, MvxAndroidWebBrowserTask>();
            return iocProvider;
        }

        /// <summary>The visibility converters that layouts name: Visibility and InvertedVisibility.</summary>
        protected override void FillValueConverters(IMvxValueConverterRegistry registry)
        {
            registry.AddOrOverwrite("Visibility", new MvxVisibilityValueConverter());
            registry.AddOrOverwrite("InvertedVisibility", new MvxVisibilityValueConverter(inverted: true));
        }

        protected override IMvxAndroidViewPresenter CreateViewPresenter() => new MvxAndroidViewPresenter(AndroidViewAssemblies);
    }

    public abstract class MvxAndroidSetup<TApplication> : MvxAndroidSetup where TApplication : class, IMvxApplication, new()
    {
        protected override IMvxApplication CreateApp(IMvxIoCProvider iocProvider) => new TApplication();
    }
}
