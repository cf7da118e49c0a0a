using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Android.App;
using Android.Widget;
using Belnenor.Android;
using Belnenor.Android.Extensions;
using Belnenor.Android.Views.LoginScreen;
using Belnenor.Common;
using Belnenor.Core.Data;
using Belnenor.Core.ViewModels;
using Belnenor.Models;
using MvvmCross.Plugin.WebBrowser;
using MvvmCross.Plugin.WebBrowser.Platforms.Android;
using Xunit;
using Resource = Belnenor.Android.Resource;

namespace Belnenor.Tests
{
    [Collection("Mvx")]
    public class StartJobTests
    {
        static EDataMode Mode => AppHarness.Resolve<IDataModeManager>().Mode;

        [Fact]
        public void LaunchRunsSetupAndAppAndOpensTheLoginScreenWhichAsksAFreshInstallForTheGroup()
        {
            var presenter = AppHarness.Start();

            Assert.IsType<SplashScreen>(AndroidHost.Started[0]);
            var login = Assert.IsType<LoginScreenActivity>(AndroidHost.Started[1]);
            Assert.Same(presenter.Shown[0], Assert.IsType<LoginScreenViewModel>(login.ViewModel));
            Assert.Equal(EDataMode.Online, Mode);
            Assert.IsType<UserGroupScreenViewModel>(presenter.Shown[1]);
            Assert.IsType<UserGroupScreenActivity>(AndroidHost.Current);
            login.FindViewById(Resource.Id.tv_privacy_policy).PerformClick();
            Assert.Equal("http://127.0.0.1:5080/privacy", ((MvxAndroidWebBrowserTask)AppHarness.Resolve<IMvxWebBrowserTask>()).LastUrl);
        }

        [Fact]
        public async Task SignUpDialogChecksItsFieldsThenRegistersInTheGroupLogsInAndOpensTheMainScreen()
        {
            var presenter = AppHarness.Start();
            var signUp = await AppHarness.JoinGroup("GARDEN7");
            EditText Field(int id) => signUp.View.FindViewById<EditText>(id);
            var email = "start-" + Guid.NewGuid().ToString("N") + "@example.com";

            Field(Resource.Id.edit_txt_email).Text = "not-an-email";
            signUp.View.FindViewById(Resource.Id.btn_signup).PerformClick();
            Assert.Equal(signUp.ViewModel.GetText("enterValidEmailText"), Field(Resource.Id.edit_txt_email).Error);
            Assert.Equal(signUp.ViewModel.GetText("nameEmptyText"), Field(Resource.Id.edit_txt_fullname).Error);
            Field(Resource.Id.edit_txt_fullname).Text = "Ari";
            Field(Resource.Id.edit_txt_email).Text = email;
            Field(Resource.Id.edit_txt_password).Text = "ari12345";
            signUp.View.FindViewById(Resource.Id.btn_signup).PerformClick();
            await AppHarness.Until(() => presenter.Last<MainScreenViewModel>());

            var account = AppHarness.Server.Users.Single(u => u.Email == email);
            Assert.Equal((Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes("ari12345"))).ToLowerInvariant(), "group-garden"), (account.HashedPassword, account.UserGroupId));
            Assert.Equal(account.Id, AppHarness.Resolve<IUserData>().GetUser().Id);
            // Throws unless the login screen has loaded the user's own settings.
            AppHarness.Resolve<IUserSettingsProvider>().SaveSetting(EUserSetting.FirstProjectPhoto, bool.TrueString);
        }

        [Fact]
        public async Task SignInWithAWrongPasswordAlertsAndStaysAndForgotPasswordAsksTheServer()
        {
            AppHarness.Start();
            var signUp = await AppHarness.JoinGroup("MAKERS1");
            signUp.View.FindViewById(Resource.Id.btn_member_login).PerformClick();
            var signIn = signUp.Activity.SupportFragmentManager.Fragments.OfType<SignInScreenFragment>().Single();
            signIn.View.FindViewById<EditText>(Resource.Id.edit_txt_email).Text = "noa@example.com";
            signIn.View.FindViewById<EditText>(Resource.Id.edit_txt_password).Text = "wrong";

            signIn.View.FindViewById(Resource.Id.btn_login).PerformClick();
            var login = await AppHarness.Until(() => AndroidHost.Current is LoginScreenActivity { HasAlert: true } current ? current : null);
            signIn.View.FindViewById(Resource.Id.tv_forgot_password).PerformClick();

            Assert.False(AppHarness.Resolve<IUserData>().IsUserLoggedIn);
            Assert.False(login.IsFinishing);
            await AppHarness.Until(() => { lock (AppHarness.Server) return AppHarness.Server.PasswordResets.LastOrDefault(r => r.Email == "noa@example.com").Email; });
        }

        [Fact]
        public async Task UnderThirteenMakesAChildAccountKeptOnTheDeviceAndLogsIn()
        {
            var presenter = AppHarness.Start();
            var signUp = await AppHarness.JoinGroup("MAKERS1");

            signUp.View.FindViewById(Resource.Id.tv_under_13).PerformClick();
            await AppHarness.Until(() => presenter.Last<MainScreenViewModel>());

            var user = AppHarness.Resolve<IUserData>().GetUser();
            var child = AppHarness.Server.Users.Single(u => u.Email == AppHarness.Resolve<IUserSettingsProvider>().GetChildCredentialsUser());
            Assert.Equal((child.Id, EUserType.Child), (user.Id, user.UserType));
        }

        [Fact]
        public async Task SetupGoesOfflineOnlyWhenTheServerIsUnreachableAndOfflineDataExistsAndTheLoginScreenThenLogsInOffline()
        {
            AppHarness.Start();
            var kept = AndroidHost.DataFolder;
            Assert.False(await AppHarness.Construct<LoginScreenViewModel>().InitOfflineMode());
            Assert.Equal(EDataMode.Online, Mode);
            Assert.Equal(ELoginError.NoError, await AppHarness.Construct<LoginScreenViewModel>().LoginWithUserCredentials("dana@example.com", "dana1234".ToCrypto(), "US", EClientType.Android));
            var unreachable = ResourcesWithServer("http://127.0.0.1:1/");

            AppHarness.Launch(Directory.CreateTempSubdirectory("belnenor").FullName, unreachable);
            Assert.Equal(EDataMode.Online, Mode);
            AppHarness.Launch(kept);
            Assert.Equal(EDataMode.Online, Mode);
            var presenter = AppHarness.Launch(kept, unreachable);
            Assert.Equal(EDataMode.Offline, Mode);

            await AppHarness.Until(() => presenter.Last<MainScreenViewModel>());
            var user = AppHarness.Resolve<IUserData>().GetUser();
            Assert.Equal(("user-dana", EUserType.Adult), (user.Id, user.UserType));
            Assert.Equal(bool.TrueString, AppHarness.Resolve<IUserSettingsProvider>().GetGlobalSetting(EGlobalSetting.OfflineMode));
        }

        /// <summary>A copy of the app's resources whose configured server (config_base_api_url_2) is another address.</summary>
        static string ResourcesWithServer(string url)
        {
            var folder = Directory.CreateTempSubdirectory("belnenor-resources").FullName;
            foreach (var file in Directory.GetFiles(AndroidHost.ResourcesFolder, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(folder, Path.GetRelativePath(AndroidHost.ResourcesFolder, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            var strings = Path.Combine(folder, "values", "strings.xml");
            File.WriteAllText(strings, File.ReadAllText(strings).Replace(">http://127.0.0.1:5080/<", ">" + url + "<"));
            return folder;
        }
    }
}
