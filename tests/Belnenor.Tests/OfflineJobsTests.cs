using System.Linq;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.Core;
using Belnenor.Core.ViewModels;
using Belnenor.Core.Repository;
using Belnenor.Core.ViewModels.LessonsV2;
using Belnenor.Android.Extensions;
using Belnenor.Models;
using Belnenor.Models.DTO;
using Xunit;

namespace Belnenor.Tests
{
    [Collection("Mvx")]
    public class OfflineJobsTests
    {
        /// <summary>
        /// Online: opens course-paper and its project lesson-boat (from the menu: the map is closed and lesson-boat is not
        /// next yet) and keeps the lesson for offline; then logs out and in again offline.
        /// </summary>
        static async Task<RecordingPresenter> SaveBoatLessonOnlineAndLogInOffline()
        {
            var presenter = await AppHarness.StartLoggedIn("dana@example.com", "dana1234");
            Assert.True(await AppHarness.Construct<MainCoursesViewModel>().OpenCourse("course-paper"));
            Assert.True(await OpenBoatFromTheMenu(presenter));
            // The lesson screen keeps the lesson it loaded online for offline use.
            await AppHarness.Until(() => AppHarness.Resolve<ILocalRepository>().Get<LessonVersionDto>(v => v.Id == "lv-boat-1"));
            // Logs out as the profile screen does and logs in again from the offline store.
            AppHarness.Construct<UserProfileViewModel>().LogoutAndClose();
            Assert.True(await presenter.Last<LoginScreenViewModel>().InitOfflineMode());
            return presenter;
        }

        static Task<bool> OpenBoatFromTheMenu(RecordingPresenter presenter)
        {
            var menu = AppHarness.Construct<MainMenuViewModel>();
            return menu.OpenItem(menu.ItemsViewModel.MenuItems.Single(i => i.Data == "lesson-boat"));
        }

        [Fact]
        public async Task CourseMapAndLessonSavedOnlineOpenOfflineAndWhatWasNeverSavedIsNotAvailable()
        {
            var presenter = await SaveBoatLessonOnlineAndLogInOffline();

            // Menu: all courses, course-garden (never opened), project lesson-boat, a URL, the shop.
            Assert.Equal(new[] { true, false, true, true, false }, AppHarness.Construct<MainMenuViewModel>().ItemsViewModel.MenuItems.Select(i => i.IsAvailable));
            var courses = AppHarness.Construct<MainCoursesViewModel>();
            courses.Load();
            courses.Filter("nav-crafts");
            Assert.Equal(new[] { true, false }, courses.Items.OfType<NavigationItemViewModel>().Select(i => i.IsAvailable));
            Assert.False(await courses.OpenCourse("course-garden"));

            Assert.True(await courses.OpenCourse("course-paper"));
            var map = presenter.Last<DefaultCourseMapCollectionViewModel>();
            map.LoadCourseMapItems();
            Assert.Equal(new[] { false, true, false }, map.CourseItems.Select(i => i.IsOpened));
            map.CourseItems[1].TryOpenLesson();
            var lesson = presenter.Last<LessonViewModel>();
            Assert.True(await lesson.LoadLesson());
            Assert.Equal("lesson-boat", lesson.LessonDefinitionId);
            Assert.NotEmpty(lesson.LessonStepsViewModels);
            Assert.Equal(ELessonDownloadStatus.Downloaded, lesson.LessonIntroViewModel.DownloadStatus);
        }

        [Fact]
        public async Task WhatNeedsTheServerAnswersFailureOfflineAsTheScreensExpect()
        {
            var presenter = await SaveBoatLessonOnlineAndLogInOffline();
            var login = presenter.Last<LoginScreenViewModel>();
            Assert.False((await login.CheckVersionUpdate(EClientType.Android)).IsForceUpdate);
            Assert.Equal(ELoginError.UnknownError, await login.LoginWithUserCredentials("dana@example.com", "dana1234".ToCrypto(), "US", EClientType.Android));
            Assert.Null(await AppHarness.Construct<UserGroupScreenViewModel>().JoinGroup("MAKERS1"));
            Assert.False(await AppHarness.Construct<MainCoursesViewModel>().OpenCourseWithAccessCode("course-robots", "ROBOT-2024"));

            Assert.True(await OpenBoatFromTheMenu(presenter));
            var lesson = presenter.Last<LessonViewModel>();
            Assert.True(await lesson.LoadLesson());

            Assert.Null(await lesson.CongratulationsViewModel.PublishUserProject(new byte[] { 1 }, "my boat"));
            Assert.Null(await lesson.CongratulationsViewModel.PublishUserProjectVideo(new byte[] { 1 }, new byte[] { 2 }, "my boat"));
            Assert.False(await lesson.UserQuestionViewModel.PostUserQuestion(1, "dana@example.com", "how?", new byte[] { 1 }));
            Assert.False(await AppHarness.Construct<ViewWithReminderModel>().SetReminder(1));
            var project = AppHarness.Construct<UserProjectViewModel>();
            Assert.False(await project.LoadUserProject("project-dana-boat"));
            Assert.False(await project.CommentsViewModel.AddComment("nice"));
        }
    }
}
