using System;
using System.Globalization;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Belnenor.Android.Extensions;
using Belnenor.Android.General;
using Belnenor.Android.General.TaskExecutor;
using Belnenor.Android.Widgets;
using Belnenor.Common;
using Belnenor.Core;
using Belnenor.Core.ViewModels;
using Belnenor.Models;

namespace Belnenor.Android.Views.LoginScreen
{
    /// <summary>
    /// The first screen. Offline (as Setup decided) the user of the offline store logs in at once;
    /// online a multi-group app first asks for the group, then after the version check the sign-up
    /// dialog offers sign up, sign in for members and the under-13 login, unless the credentials
    /// saved by an earlier login sign in. A login loads the user's settings and opens the main screen.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Landscape, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class LoginScreenActivity : BaseActivity<LoginScreenViewModel>
    {
        private LoadingDialog loadingDialog;

        private static string CountryCode => RegionInfo.CurrentRegion.TwoLetterISORegionName;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_login_screen);
            HandleBackPress = true;
            ExitIfNavigationEmptyStack = true;
            loadingDialog = new LoadingDialog(this);
            FindViewById(Resource.Id.tv_privacy_policy).Click += (sender, args) => ViewModel.OpenPrivacyPolicy.Execute(null);

            if (IoCWrapper.Resolve<IDataModeManager>().IsOfflineMode)
            {
                // A failed offline login has set the mode back to online: sign-up is offered then.
                Login(ViewModel.InitOfflineMode, loggedIn => loggedIn, ShowSignUp);
                return;
            }
            // The group screen stores the group it joined and opens this screen again.
            var userGroupId = UserSettingsProvider.GetGlobalSetting(EGlobalSetting.UserGroupId);
            if (string.IsNullOrEmpty(userGroupId) && IoCWrapper.Resolve<IConfigurationProvider>().IsMultiGroupApp)
            {
                ViewModel.OpenUserGroupScreen();
                Finish();
                return;
            }
            ViewModel.SetUserGroupId(userGroupId);
            TaskBuilder<VersionUpdateResult>.From(this, () => ViewModel.CheckVersionUpdate(EClientType.Android))
                .SetChecker(version =>
                {
                    // A forced update leaves no login: the message, then the store page.
                    if (version.IsForceUpdate)
                        this.ShowErrorAlert(version.GeneralMessage, () => StartActivity(new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(version.AppStoreUrl))));
                    return !version.IsForceUpdate;
                })
                .OnSuccess(LoginSavedOrShowSignUp)
                .OnError(ShowSignUp)
                .Build()
                .Run();
        }

        /// <summary>
        /// The child's credentials sign in while the child is signed in, else the saved e-mail
        /// ones. Without them, or when that sign-in fails, the sign-up dialog shows.
        /// </summary>
        private void LoginSavedOrShowSignUp()
        {
            var child = UserSettingsProvider.IsChildAutoLoggedIn();
            var user = child ? UserSettingsProvider.GetChildCredentialsUser() : UserSettingsProvider.GetCredentialsEmail();
            var password = child ? UserSettingsProvider.GetChildCredentialsPassword() : UserSettingsProvider.GetCredentialsPassword();
            if (string.IsNullOrEmpty(user))
                ShowSignUp();
            else
                Login(() => ViewModel.LoginWithUserCredentials(user, password, CountryCode, EClientType.Android), error => error == ELoginError.NoError, ShowSignUp);
        }

        private void ShowSignUp()
        {
            var signUp = new SignUpScreenFragment { ViewModel = (SignUpScreenViewModel)GetViewModel(typeof(SignUpScreenViewModel)) };
            signUp.SignUpEvent += (sender, args) => Login(async () => SaveCredentials(args, await ViewModel.Register(args.FullName, args.Email, args.Password, CountryCode, EUserType.Adult, EClientType.Android)));
            signUp.AlreadyMemberEvent += (sender, args) => ShowSignIn();
            signUp.Under13Event += (sender, args) => LoginChild();
            signUp.Show(SupportFragmentManager, nameof(SignUpScreenFragment));
        }

        private void ShowSignIn()
        {
            var signIn = new SignInScreenFragment { ViewModel = (SignInScreenViewModel)GetViewModel(typeof(SignInScreenViewModel)) };
            signIn.SignInEvent += (sender, args) => Login(async () => SaveCredentials(args, await ViewModel.LoginWithUserCredentials(args.Email, args.Password, CountryCode, EClientType.Android)));
            signIn.Show(SupportFragmentManager, nameof(SignInScreenFragment));
        }

        // An e-mail sign-up or login that succeeds is kept (the password as its hash) for the next start.
        private ELoginError SaveCredentials(SignUpEventArgs args, ELoginError error)
        {
            if (error == ELoginError.NoError)
                UserSettingsProvider.SaveCredentials(args.Email, args.Password);
            return error;
        }

        /// <summary>
        /// Under 13 there is no e-mail: the child account is made on this device with generated
        /// credentials, kept as the child credentials and used again on the next under-13 login.
        /// </summary>
        private void LoginChild()
        {
            var user = UserSettingsProvider.GetChildCredentialsUser();
            var password = UserSettingsProvider.GetChildCredentialsPassword();
            var isNew = string.IsNullOrEmpty(user);
            if (isNew)
            {
                user = Guid.NewGuid().ToString("N") + "@" + ViewModel.ApplicationId;
                password = Guid.NewGuid().ToString("N").ToCrypto();
            }
            Login(async () =>
            {
                var error = isNew
                    ? await ViewModel.Register(string.Empty, user, password, CountryCode, EUserType.Child, EClientType.Android)
                    : await ViewModel.LoginWithUserCredentials(user, password, CountryCode, EClientType.Android);
                if (error == ELoginError.NoError)
                    UserSettingsProvider.SaveChildCredentials(user, password);
                return error;
            });
        }

        private void Login(Func<Task<ELoginError>> login)
            => Login(login, error => error == ELoginError.NoError, null);

        private void Login<T>(Func<Task<T>> login, Predicate<T> succeeded, Action failed)
        {
            Action stop = () => { loadingDialog.Stop(); failed?.Invoke(); };
            loadingDialog.Start();
            TaskBuilder<T>.From(this, login)
                .SetChecker(succeeded)
                .OnSuccess(OnLoggedIn)
                .OnFail(stop, true)
                .OnError(stop, true)
                .Build()
                .Run();
        }

        private void OnLoggedIn()
        {
            loadingDialog.Stop();
            // Per-user settings are read once the user is known; the screens after this one save them.
            UserSettingsProvider.LoadSettings(ViewModel.UserId);
            ViewModel.OpenMainScreen();
            Finish();
        }
    }
}
