using System.Linq;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.Core;
using Belnenor.Core.Data;
using Belnenor.Core.ViewModels;
using Belnenor.Core.ViewModels.LessonsV2;
using Belnenor.Models;
using Xunit;

namespace Belnenor.Tests
{
    [Collection("Mvx")]
    public class OfflineJobsTests
    {
        /// <summary>Logs out as the profile screen does and logs in again from the offline store.</summary>
        static async Task<LoginScreenViewModel> LogOutAndLogInOffline(RecordingPresenter presenter)
        {
            AppHarness.Construct<UserProfileViewModel>().LogoutAndClose();
            var login = presenter.Last<LoginScreenViewModel>();
            Assert.True(await login.InitOfflineMode());
            return login;
        }

        [Fact]
        public async Task OfflineLoginReadsWhatTheOnlineLoginKept()
        {
            var presenter = AppHarness.Start();
            var modeManager = AppHarness.Resolve<IDataModeManager>();
            Assert.False(modeManager.IsOfflineDataAvailable());
            Assert.False(await AppHarness.Construct<LoginScreenViewModel>().InitOfflineMode());
            Assert.False(modeManager.IsOfflineMode);

            var online = AppHarness.Construct<LoginScreenViewModel>();
            Assert.Equal(ELoginError.NoError, await online.LoginWithUserCredentials("dana@example.com", AppHarness.Md5("dana1234"), "US", EClientType.Android));
            var userId = online.UserId;
            Assert.True(modeManager.IsOfflineDataAvailable());

            var login = await LogOutAndLogInOffline(presenter);

            Assert.True(modeManager.IsOfflineMode);
            Assert.Equal(userId, login.UserId);
            Assert.Equal("dana@example.com", login.Email);
            Assert.Equal(5, AppHarness.Resolve<IAppData>().MenuItems.Count);
            Assert.Equal(3, AppHarness.Resolve<ICoursesData>().GetCoursesList().Count);
            Assert.NotNull(AppHarness.Resolve<ICoursesData>().CoursesNavigation);
        }
    }
}
