using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Belnenor.Common;
using Belnenor.Core;
using Belnenor.Core.ViewModels;
using Belnenor.Models;
using Belnenor.ServerStub;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using MvvmCross;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belnenor.Tests
{
    /// <summary>
    /// Starts the server replacement once on the address the app is configured with (config_base_api_url_2), and the
    /// app through its own App.Initialize. Until 001 builds, the platform interfaces come from PlatformTestRegistrations.
    /// </summary>
    static class AppHarness
    {
        static readonly Lazy<WebApplication> server = new Lazy<WebApplication>(() => Program.Start(Setting("config_base_api_url_2").TrimEnd('/')));

        public static Store Server => server.Value.Services.GetRequiredService<Store>();

        public static RecordingPresenter Start()
        {
            _ = server.Value;
            var ioc = PlatformTestRegistrations.Fresh();
            ioc.RegisterSingleton(DispatchProxy.Create<IConfigurationProvider, Configured>());
            var presenter = new RecordingPresenter();
            ioc.RegisterSingleton<IMvxViewPresenter>(presenter);
            new App().Initialize();
            return presenter;
        }

        /// <summary>Starts the app and logs in with e-mail and password as the login screen does.</summary>
        public static async Task<RecordingPresenter> StartLoggedIn(string email, string password)
        {
            var presenter = Start();
            var login = Construct<LoginScreenViewModel>();
            Assert.Equal(ELoginError.NoError, await login.LoginWithUserCredentials(email, Md5(password), "US", EClientType.Android));
            return presenter;
        }

        public static string Md5(string text) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();

        public static T Resolve<T>() where T : class => Mvx.IoCProvider.Resolve<T>();

        public static T Construct<T>() where T : class => Mvx.IoCProvider.IoCConstruct<T>();

        static readonly Dictionary<string, string> settings = LoadSettings();

        static string Setting(string name) => settings[name];

        static Dictionary<string, string> LoadSettings()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "001_BelnenorAndroid/Resources/values/strings.xml"))) dir = dir.Parent;
            return XDocument.Load(Path.Combine(dir.FullName, "001_BelnenorAndroid/Resources/values/strings.xml")).Root
                .Elements("string").ToDictionary(e => (string)e.Attribute("name"), e => e.Value);
        }

        public class Configured : DispatchProxy
        {
            protected override object Invoke(MethodInfo method, object[] args) => method.Name switch
            {
                "get_BaseApiUrl" => Setting("config_base_api_url_2"),
                "get_ApplicationId" => Setting("config_application_id"),
                _ => method.ReturnType.IsValueType ? Activator.CreateInstance(method.ReturnType) : null,
            };
        }
    }

    /// <summary>Records what the app navigates to.</summary>
    class RecordingPresenter : IMvxViewPresenter
    {
        public List<IMvxViewModel> Shown { get; } = new List<IMvxViewModel>();
        public List<IMvxViewModel> Closed { get; } = new List<IMvxViewModel>();

        public T Last<T>() => Shown.OfType<T>().LastOrDefault();

        public Task<bool> Show(MvxViewModelRequest request) { Shown.Add(request.ViewModelInstance); return Task.FromResult(true); }

        public Task<bool> Close(IMvxViewModel viewModel) { Closed.Add(viewModel); return Task.FromResult(true); }
    }
}
