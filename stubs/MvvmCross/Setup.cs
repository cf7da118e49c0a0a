// Stands in for MvvmCross's platform-neutral setup (MvvmCross is not served here): the sequence that
// Belnenor's Setup (Belnenor.Android Setup.cs) overrides, written from it. The platform part adds its own members.
using Microsoft.Extensions.Logging;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Converters;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;

namespace MvvmCross.Core
{
    public abstract class MvxSetup
    {
        /// <summary>The setup that ran last.</summary>
        public static MvxSetup Instance { get; private set; }

        IMvxIoCProvider initializedFor;

        /// <summary>True once Initialize has run against the current Mvx.IoCProvider.</summary>
        public bool IsInitialized => initializedFor != null && initializedFor == Mvx.IoCProvider;

        /// <summary>
        /// Runs the setup once per IoC provider: IoC, the app and its Initialize, value converters, target
        /// bindings, the view presenter, logging, then InitializeLastChance. StartApp opens the first screen.
        /// </summary>
        public virtual void Initialize()
        {
            if (IsInitialized)
                return;
            var iocProvider = InitializeIoC();

            var app = CreateApp(iocProvider);
            iocProvider.RegisterSingleton<IMvxApplication>(app);
            app.Initialize();

            var converters = new MvxValueConverterRegistry();
            iocProvider.RegisterSingleton<IMvxValueConverterRegistry>(converters);
            iocProvider.RegisterSingleton(converters);
            FillValueConverters(converters);

            var targetFactories = new MvxTargetBindingFactoryRegistry();
            iocProvider.RegisterSingleton<IMvxTargetBindingFactoryRegistry>(targetFactories);
            iocProvider.RegisterSingleton(targetFactories);
            FillTargetFactories(targetFactories);

            iocProvider.RegisterSingleton<IMvxViewPresenter>(CreateViewPresenter());

            var logProvider = CreateLogProvider();
            if (logProvider != null)
                iocProvider.RegisterSingleton<ILoggerProvider>(logProvider);
            var logFactory = CreateLogFactory();
            if (logFactory != null)
                iocProvider.RegisterSingleton<ILoggerFactory>(logFactory);

            InitializeLastChance(iocProvider);
            initializedFor = iocProvider;
            Instance = this;
        }

        /// <summary>Runs the app start the app registered (RegisterAppStart): navigates to the first view model.</summary>
        public virtual void StartApp() => Mvx.IoCProvider.Resolve<IMvxAppStart>().Start();

        /// <summary>Registers the IoC provider itself, the navigation service and the view model loader.</summary>
        protected virtual IMvxIoCProvider InitializeIoC()
        {
            var iocProvider = Mvx.IoCProvider;
            iocProvider.RegisterSingleton(iocProvider);
            iocProvider.LazyConstructAndRegisterSingleton<IMvxNavigationService, MvxNavigationService>();
            iocProvider.LazyConstructAndRegisterSingleton<IMvxViewModelLoader, MvxViewModelLoader>();
            return iocProvider;
        }

        protected abstract IMvxApplication CreateApp(IMvxIoCProvider iocProvider);

        protected virtual void FillValueConverters(IMvxValueConverterRegistry registry) { }

        protected virtual void FillTargetFactories(IMvxTargetBindingFactoryRegistry registry) { }

        protected abstract IMvxViewPresenter CreateViewPresenter();

        protected virtual ILoggerProvider CreateLogProvider() => null;

        protected virtual ILoggerFactory CreateLogFactory() => null;

        protected virtual void InitializeLastChance(IMvxIoCProvider iocProvider) { }
    }
}
