using System.Linq;
using System.Threading.Tasks;
using Android.App;
using AndroidX.ViewPager.Widget;
using Belnenor.Android;
using Belnenor.Android.Views.Lesson;
using Belnenor.Android.Views.LoginScreen;
using Belnenor.Android.Widgets.Lesson;
using Belnenor.Core.Data;
using Belnenor.Core.ViewModels;
using Belnenor.Models;
using MvxViewPager.Droid.Adapters;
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

        /// <summary>Opens a lesson as the main menu's project item does; gives its screen and pager once the pages are there.</summary>
        static async Task<(LessonActivity Lesson, ViewPager Pager)> OpenLesson(string lessonDefinitionId)
        {
            var opened = AndroidHost.Started.Count;
            AppHarness.Construct<MainScreenViewModel>().ShowProject(lessonDefinitionId);
            var lesson = await AppHarness.Until(() => AndroidHost.Started.Skip(opened).OfType<LessonActivity>().FirstOrDefault());
            var pager = lesson.FindViewById<ViewPager>(Resource.Id.lessonPager);
            await AppHarness.Until(() => pager.Adapter);
            return (lesson, pager);
        }

        static Task<RequestReportLessonStatistics> ReportOf(string userId, string lessonDefinitionId) => AppHarness.Until(() =>
        {
            lock (AppHarness.Server) return AppHarness.Server.Statistics.Where(s => s.UserId == userId && s.Report.LessonDefinitionId == lessonDefinitionId).Select(s => s.Report).SingleOrDefault();
        });

        [Fact]
        public async Task StepTimesReachTheServerWithTheCompletionReportAndLeavingEarlyReportsTheStep()
        {
            await AppHarness.StartNewUser();
            var userId = AppHarness.Resolve<IUserData>().GetUser().Id;

            // The plane: intro, materials, steps 1 to 3 (1 a video), congratulations.
            var (_, pager) = await OpenLesson("lesson-plane");
            for (var page = 1; page <= 5; page++)
            {
                pager.SetCurrentItem(page, true);
                if (page == 3) await Task.Delay(1100);
            }
            // Step 1's video page made its player when it was shown.
            Assert.Single(((MvxViewPagerFragmentAdapter)pager.Adapter).FragmentsInfo[2].Fragment.ChildFragmentManager.Fragments.OfType<TextureVideoPlayer>());
            var completed = await ReportOf(userId, "lesson-plane");
            Assert.Null(completed.QuitStep);
            Assert.Equal(new[] { 1, 2, 3 }, completed.StepsLength.Keys.OrderBy(k => k));
            Assert.InRange(completed.StepsLength[2], 1, 5);

            // The boat: intro, materials, step 1 with a tip of two pages, step 2; then back.
            var (boat, boatPager) = await OpenLesson("lesson-boat");
            boatPager.SetCurrentItem(2, true);
            var step = ((MvxViewPagerFragmentAdapter)boatPager.Adapter).FragmentsInfo[2].Fragment;
            step.View.FindViewById<CoordinateLayout>(Resource.Id.stepTips).GetChildAt(0).PerformClick();
            var tip = boat.SupportFragmentManager.Fragments.OfType<ComplexTipSlidingPopup>().Single();
            tip.View.FindViewById<ViewPager>(Resource.Id.viewPager).SetCurrentItem(1, true);
            tip.View.FindViewById(Resource.Id.close_button).PerformClick();
            boatPager.SetCurrentItem(3, true);
            boat.OnBackPressed();

            var quit = await ReportOf(userId, "lesson-boat");
            Assert.Equal(2, quit.QuitStep);
            Assert.Equal(new[] { 1, 2 }, quit.StepsLength.Keys.OrderBy(k => k));
            Assert.Equal(new[] { (EStepActivityType.Tip, 0, 0), (EStepActivityType.Tip, 0, 1) }, quit.StepsActivities[1].Select(a => (a.Type, a.Id, a.SubId)));
        }
    }
}
