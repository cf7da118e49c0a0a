using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Belnenor.Common;
using Belnenor.Services.Managers;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Plugin.WebBrowser;
using Plugin.Settings.Abstractions;

namespace Belnenor.Tests
{
    /// <summary>
    /// Until 001 builds: a fresh IoC with in-memory stand-ins for the platform interfaces that 001's
    /// IoCWrapper and setup register. Every member answers its type's default, except the local folder.
    /// </summary>
    static class PlatformTestRegistrations
    {
        public static RecordingIoC Fresh()
        {
            var ioc = new RecordingIoC();
            Mvx.IoCProvider = ioc;
            ioc.RegisterType(typeof(ISettings), () => Plugin.Settings.CrossSettings.Current);
            ioc.RegisterSingleton(Silent<ILogger>());
            ioc.RegisterSingleton(Silent<IInsightsServices>());
            ioc.RegisterSingleton(Silent<IConfigurationProvider>());
            ioc.RegisterSingleton(Silent<IFileHelper>());
            ioc.RegisterSingleton(Silent<IAnalyticsServices>());
            ioc.RegisterSingleton(Silent<IThemesManager>());
            ioc.RegisterSingleton(Silent<IInternetHandler>());
            ioc.RegisterSingleton(Silent<IMvxWebBrowserTask>());
            ioc.RegisterSingleton<IEnvironment>(new TempEnvironment());
            ioc.LazyConstructAndRegisterSingleton<IMvxNavigationService, MvxNavigationService>();
            ioc.Registered.Clear();
            return ioc;
        }

        static T Silent<T>() where T : class => DispatchProxy.Create<T, DefaultAnswers>();

        public class DefaultAnswers : DispatchProxy
        {
            protected override object Invoke(MethodInfo method, object[] args)
                => method.ReturnType.IsValueType && method.ReturnType != typeof(void) ? Activator.CreateInstance(method.ReturnType) : null;
        }

        class TempEnvironment : IEnvironment
        {
            public string LocalFolder { get; } = Directory.CreateTempSubdirectory("belnenor").FullName;
            public int ScreenWidth => 1080;
            public EEnvironmentType EnvironmentType => EEnvironmentType.Android;
        }
    }

    /// <summary>The IoC with a record of the types registered through it.</summary>
    class RecordingIoC : IMvxIoCProvider
    {
        readonly MvxIoCProvider inner = new MvxIoCProvider();
        public List<Type> Registered { get; } = new List<Type>();

        public T Resolve<T>() where T : class => inner.Resolve<T>();
        public object Resolve(Type type) => inner.Resolve(type);
        public bool CanResolve(Type type) => inner.CanResolve(type);
        public T IoCConstruct<T>() where T : class => inner.IoCConstruct<T>();
        public object IoCConstruct(Type type) => inner.IoCConstruct(type);
        public void RegisterType<TFrom, TTo>() where TFrom : class where TTo : class, TFrom { Registered.Add(typeof(TFrom)); inner.RegisterType<TFrom, TTo>(); }
        public void RegisterType(Type type, Func<object> factory) { Registered.Add(type); inner.RegisterType(type, factory); }
        public void RegisterType<T>(Func<T> factory) where T : class { Registered.Add(typeof(T)); inner.RegisterType(factory); }
        public void RegisterSingleton<T>(T instance) where T : class { Registered.Add(typeof(T)); inner.RegisterSingleton(instance); }
        public void RegisterSingleton<T>(Func<T> factory) where T : class { Registered.Add(typeof(T)); inner.RegisterSingleton(factory); }
    }
}
