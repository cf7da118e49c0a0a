using System;
using System.Linq;
using System.Threading.Tasks;
using Belnenor.Core.Data;
using Belnenor.Core.Repository;
using Belnenor.Core.ViewModels;
using Belnenor.Models;
using Belnenor.Services.Managers;
using Xunit;

namespace Belnenor.Tests
{
    [Collection("Mvx")]
    public class AccountAndLessonJobsTests
    {
        static string NewEmail(string name) => name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";

        // Account (issue 7)

        [Fact]
        public async Task JoinGroupByCodeThenShowLogin()
        {
            var presenter = AppHarness.Start();
            AppHarness.Construct<LoginScreenViewModel>().OpenUserGroupScreen();
            var groupScreen = presenter.Last<UserGroupScreenViewModel>();

            var group = await groupScreen.JoinGroup("MAKERS1");
            groupScreen.ShowLogin();

            Assert.Equal("group-makers", group.UserGroupId);
            Assert.Equal("group-makers", AppHarness.Resolve<IUserState>().UserGroupId);
            Assert.IsType<LoginScreenViewModel>(presenter.Shown.Last());
        }

        [Fact]
        public async Task UnknownGroupCodeIsNotFoundAndKeepsTheGroup()
        {
            AppHarness.Start();
            var groupScreen = AppHarness.Construct<UserGroupScreenViewModel>();
            await groupScreen.JoinGroup("GARDEN7");

            Assert.Null(await groupScreen.JoinGroup("NOSUCH1"));
            Assert.Equal("group-garden", AppHarness.Resolve<IUserState>().UserGroupId);
            Assert.NotEqual("groupNotFound", groupScreen.GetText("groupNotFound"));
        }

        [Fact]
        public async Task SignUpRegistersOnTheServerAndLogsIn()
        {
            AppHarness.Start();
            var email = NewEmail("Sign.Up");

            var result = await AppHarness.Construct<LoginScreenViewModel>().Register("Maya", email, AppHarness.Md5("maya1234"), "US", EUserType.Adult, EClientType.Android);

            Assert.Equal(ELoginError.NoError, result);
            var account = AppHarness.Server.Users.Single(u => u.Email == email.ToLowerInvariant());
            Assert.Equal(AppHarness.Md5("maya1234"), account.HashedPassword);
            Assert.Equal(account.Id, AppHarness.Resolve<IUserData>().GetUser().Id);
        }

        [Fact]
        public async Task SignUpWithATakenEmailOrNoPasswordFails()
        {
            AppHarness.Start();
            var login = AppHarness.Construct<LoginScreenViewModel>();

            Assert.Equal(ELoginError.EmailAlreadyExists, await login.Register("Dana", "DANA@example.com", AppHarness.Md5("x"), "US", EUserType.Adult, EClientType.Android));
            Assert.Equal(ELoginError.InvalidData, await login.Register("Nobody", NewEmail("nopass"), "", "US", EUserType.Adult, EClientType.Android));
            Assert.False(AppHarness.Resolve<IUserData>().IsUserLoggedIn);
        }

        [Fact]
        public async Task LogInWithEmailFillsTheStoresAndSavesThemForOffline()
        {
            AppHarness.Start();
            var login = AppHarness.Construct<LoginScreenViewModel>();

            Assert.NotEqual(ELoginError.NoError, await login.LoginWithUserCredentials("dana@example.com", AppHarness.Md5("wrong"), "US", EClientType.Android));
            Assert.False(AppHarness.Resolve<IUserData>().IsUserLoggedIn);
            Assert.Equal(ELoginError.NoError, await login.LoginWithUserCredentials("Dana@Example.com", AppHarness.Md5("dana1234"), "US", EClientType.Android));

            Assert.Equal("dana@example.com", login.Email);
            Assert.Contains(AppHarness.Resolve<ICoursesData>().GetCoursesList(), c => c.Id == "course-paper");
            Assert.NotEmpty(AppHarness.Resolve<IAppData>().MenuItems);
            Assert.NotNull(AppHarness.Resolve<IAppConfigurationData>().ApplicationConfiguration);
            var repository = AppHarness.Resolve<ILocalRepository>();
            Assert.Equal(login.UserId, repository.Get<User>().Single().Id);
            Assert.Contains(repository.Get<Belnenor.Models.DTO.CourseDto>(), c => c.Id == "course-paper");
        }

        [Fact]
        public async Task VersionCheckExternalLoginAndPasswordReset()
        {
            AppHarness.Start();
            var login = AppHarness.Construct<LoginScreenViewModel>();
            var signIn = AppHarness.Construct<SignInScreenViewModel>();

            var version = await login.CheckVersionUpdate(EClientType.Android);
            var external = await login.LoginWithAccessToken("some-facebook-token", "US", EClientType.Android);

            Assert.Equal("https://www.example.com/app/android", version.AppStoreUrl);
            Assert.False(external);
            Assert.False(AppHarness.Resolve<IUserData>().IsUserLoggedIn);
            Assert.Equal(EResetPasswordError.NoError, await signIn.ResetPassword("noa@example.com"));
            Assert.Contains(AppHarness.Server.PasswordResets, r => r.Email == "noa@example.com");
            Assert.Equal(EResetPasswordError.EmailNotFound, await signIn.ResetPassword(NewEmail("nobody")));
        }
    }
}
