using System;
using System.Collections.Generic;
using System.IO;
using Belnenor.Common;
using Belnenor.DataApi.Services;
using MvvmCross;
using MvvmCross.IoC;
using Xunit;

namespace Belnenor.Tests
{
    [Collection("Mvx")]
    public class AppTests
    {
        [Fact]
        public void SetupAndAppRegisterOnlyWhatResolves()
        {
            var ioc = new RecordingIoC();

            AppHarness.Launch(Directory.CreateTempSubdirectory("belnenor").FullName, ioc: ioc);

            Assert.Contains(typeof(IUserService), ioc.Registered);
            Assert.Contains(typeof(IInternetHandler), ioc.Registered);
            foreach (var type in ioc.Registered)
                Assert.NotNull(Mvx.IoCProvider.Resolve(type));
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
