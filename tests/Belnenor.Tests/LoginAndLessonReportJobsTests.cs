using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Belnenor.Android;
using Belnenor.Android.Views.LoginScreen;
using Belnenor.Core.Data;
using Belnenor.Core.ViewModels;
using Belnenor.Models;
using Xunit;
using Resource = Belnenor.Android.Resource;

namespace Belnenor.Tests
{
    [Collection("Mvx")]
    public class LoginAndLessonReportJobsTests
    {
        /// <summary>Starts the same install again; gives the user it signed in, once the main screen has opened.</summary>
        static async Task<User> StartAgain()
        {
            var presenter = AppHarness.Launch(AndroidHost.DataFolder);
            await AppHarness.Until(() => presenter.Last<MainScreenViewModel>());
            Assert.Empty(AndroidHost.Started.OfType<LoginScreenActivity>().Single().SupportFragmentManager.Fragments.OfType<SignUpScreenFragment>());
            return AppHarness.Resolve<IUserData>().GetUser();
        }

        [Fact]
        public async Task ASecondStartSignsInWithTheSavedCredentialsOrTheChildsWithoutTheSignUpDialog()
        {
            var (_, email) = await AppHarness.StartNewUser();
            Assert.Equal(email, (await StartAgain()).Email);

            var presenter = AppHarness.Start();
            (await AppHarness.JoinGroup("MAKERS1")).View.FindViewById(Resource.Id.tv_under_13).PerformClick();
            await AppHarness.Until(() => presenter.Last<MainScreenViewModel>());
            var child = AppHarness.Resolve<IUserData>().GetUser().Id;
            var again = await StartAgain();
            Assert.Equal((child, EUserType.Child), (again.Id, again.UserType));
        }
    }
}
