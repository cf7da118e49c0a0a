using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using AndroidX.ViewPager.Widget;
using Android.Widget;
using Belnenor.Android;
using MvvmCross.Platforms.Android.Binding.Views;
using Belnenor.Android.Views.Lesson;
using Belnenor.Android.Views.MainScreen;
using Belnenor.Android.Widgets.Mvx;
using Belnenor.Android.Widgets.SlidingPopup;
using MvxViewPager.Droid.Adapters;
using Belnenor.Common;
using Belnenor.Core;
using Belnenor.Core.Data;
using Belnenor.Core.Repository;
using Belnenor.Core.ViewModels;
using Belnenor.Core.ViewModels.LessonsV2;
using Belnenor.Android.Extensions;
using Belnenor.Models;
using Belnenor.Services.Managers;
using MvvmCross.Plugin.WebBrowser;
using MvvmCross.Plugin.WebBrowser.Platforms.Android;
using Xunit;
using Resource = Belnenor.Android.Resource;

namespace Belnenor.Tests
{
    [Collection("Mvx")]
    public class AccountAndLessonJobsTests
    {
        static string NewEmail(string name) => name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";

        /// <summary>Starts the app with a freshly signed-up user (for tests that change the user's state on the server).</summary>
        static async Task<RecordingPresenter> StartAsNewUser(string groupCode = "MAKERS1") => (await AppHarness.StartNewUser(groupCode)).Presenter;

        static async Task<(RecordingPresenter, MainScreenViewModel)> MainScreenOf(string email, string password)
        {
            var presenter = await AppHarness.StartLoggedIn(email, password);
            return (presenter, presenter.Last<MainScreenViewModel>());
        }

        // Account (issue 7)

        [Fact]
        public async Task JoinGroupByCodeThenShowLogin()
        {
            var presenter = AppHarness.Start();

            await AppHarness.JoinGroup("MAKERS1");

            Assert.Equal("group-makers", AppHarness.Resolve<IUserState>().UserGroupId);
            Assert.Equal("Makers Club", AppHarness.Resolve<IUserSettingsProvider>().GetGlobalSetting(EGlobalSetting.UserGroupName));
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
        public async Task SignUpWithATakenEmailOrNoPasswordFails()
        {
            AppHarness.Start();
            var login = AppHarness.Construct<LoginScreenViewModel>();

            Assert.Equal(ELoginError.EmailAlreadyExists, await login.Register("Dana", "DANA@example.com", "x".ToCrypto(), "US", EUserType.Adult, EClientType.Android));
            Assert.Equal(ELoginError.InvalidData, await login.Register("Nobody", NewEmail("nopass"), "", "US", EUserType.Adult, EClientType.Android));
            Assert.False(AppHarness.Resolve<IUserData>().IsUserLoggedIn);
        }

        [Fact]
        public async Task LogInWithEmailFillsTheStoresAndSavesThemForOffline()
        {
            await AppHarness.StartLoggedIn("Dana@Example.com", "dana1234");

            var user = AppHarness.Resolve<IUserData>().GetUser();
            Assert.Equal(("user-dana", "dana@example.com"), (user.Id, user.Email));
            Assert.Contains(AppHarness.Resolve<ICoursesData>().GetCoursesList(), c => c.Id == "course-paper");
            Assert.NotEmpty(AppHarness.Resolve<IAppData>().MenuItems);
            Assert.NotNull(AppHarness.Resolve<IAppConfigurationData>().ApplicationConfiguration);
            var repository = AppHarness.Resolve<ILocalRepository>();
            Assert.Equal(user.Id, repository.Get<User>().Single().Id);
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
    
        // Content (issue 9)

        /// <summary>Opens "All courses" from the main menu and gives the course list's page.</summary>
        static async Task<MainCoursesFragment> CourseList()
        {
            await AppHarness.OpenMenuItem("All courses");
            return await AppHarness.Shown<MainCoursesFragment>();
        }

        /// <summary>Taps the course list's rows of these titles in turn (a category, then a course).</summary>
        static void TapCourses(MainCoursesFragment courses, params string[] titles)
        {
            foreach (var title in titles)
                AppHarness.TapRow(courses.View.FindViewById<ListView>(Resource.Id.listView), Resource.Id.courseTitle, title);
        }

        [Fact]
        public async Task CourseListFiltersGoesBackOrdersACourseKitAndOpensACourse()
        {
            var presenter = await AppHarness.StartLoggedIn("dana@example.com", "dana1234");
            var courses = await CourseList();
            var list = courses.View.FindViewById<ListView>(Resource.Id.listView);
            var title = courses.View.FindViewById<TextView>(Resource.Id.coursesTitle);
            var top = AppHarness.Rows(list);

            Assert.Equal(("Belnenor", "Crafts", "Get a kit", "Garden Lab"), (title.Text, top[0].FindViewById<TextView>(Resource.Id.courseTitle).Text,
                top[1].FindViewById<TextView>(Resource.Id.bannerText).Text, top[2].FindViewById<TextView>(Resource.Id.courseTitle).Text));
            TapCourses(courses, "Crafts");
            Assert.Equal(new[] { "Paper Crafts", "Robot Workshop" }, AppHarness.Texts(list, Resource.Id.courseTitle));
            Assert.Equal("Crafts", title.Text);
            var kits = AppHarness.Rows(list)[0].FindViewById<ListView>(Resource.Id.courseKits);
            kits.PerformItemClick(AppHarness.Rows(kits)[0], 0, 0);
            (await AppHarness.Shown<KitMvxSlidingPopUp>()).View.FindViewById(Resource.Id.kitOrderButton).PerformClick();
            Assert.Equal("https://www.example.com/shop/paper-kit", ((MvxAndroidWebBrowserTask)AppHarness.Resolve<IMvxWebBrowserTask>()).LastUrl);
            courses.View.FindViewById(Resource.Id.backButton).PerformClick();
            Assert.Equal("Crafts", AppHarness.Texts(list, Resource.Id.courseTitle)[0]);
            TapCourses(courses, "Crafts", "Paper Crafts");

            await AppHarness.Shown<DefaultCourseMapFragment>();
            Assert.Equal("Paper Crafts", presenter.Last<MainScreenViewModel>().CurrentCourseName);
        }

        [Fact]
        public async Task MainMenuItemsOpenCoursesACourseAProjectAndAUrl()
        {
            var (presenter, main) = await MainScreenOf("dana@example.com", "dana1234");
            main.ShowMainMenu();
            var menu = presenter.Last<MainMenuViewModel>();
            MainMenuItemViewModel Item(EMainMenuItemType type) => menu.ItemsViewModel.MenuItems.Single(i => i.Type == type);

            Assert.Equal(5, menu.ItemsCount);
            Assert.True(await menu.OpenItem(Item(EMainMenuItemType.Courses)));
            Assert.IsType<MainCoursesViewModel>(presenter.Shown.Last());
            Assert.True(await menu.OpenItem(Item(EMainMenuItemType.Course)));
            Assert.IsType<DynamicCourseMapCollectionViewModel>(presenter.Shown.Last());
            Assert.Equal("course-garden", main.CurrentCourseId);
            Assert.True(await menu.OpenItem(Item(EMainMenuItemType.Project)));
            Assert.Equal("lesson-boat", Assert.IsType<LessonViewModel>(presenter.Shown.Last()).LessonDefinitionId);
            Assert.Equal("course-paper", main.CurrentCourseId);
            var shown = presenter.Shown.Count;
            Assert.True(await menu.OpenItem(Item(EMainMenuItemType.Url)));
            Assert.Equal(shown, presenter.Shown.Count);
            Assert.Equal("https://www.example.com/blog", ((MvxAndroidWebBrowserTask)AppHarness.Resolve<IMvxWebBrowserTask>()).LastUrl);
            Assert.False(await menu.OpenItem(new MainMenuItemViewModel(new MainMenuItem { Type = EMainMenuItemType.Project, Data = "no-such-lesson" }, true)));
        }
    
        /// <summary>What a course map item shows: its lesson, and whether it is locked, done or next.</summary>
        static string State(global::Android.Views.View item)
        {
            bool Shows(int id) => item.FindViewById(id).Visibility == global::Android.Views.ViewStates.Visible;
            return item.FindViewById<TextView>(Resource.Id.mapLessonName).Text + (Shows(Resource.Id.disabledIcon) ? ":locked" : ":open")
                + (Shows(Resource.Id.stamp) ? ",done" : "") + (Shows(Resource.Id.mapLessonStart) ? ",next" : "");
        }

        static string States(global::Android.Views.ViewGroup map) => string.Join(" ", Enumerable.Range(0, map.ChildCount).Select(i => State(map.GetChildAt(i))));

        [Fact]
        public async Task DefaultCourseMapShowsProgressOpensALessonOrdersTheKitAndGoesBack()
        {
            var presenter = await StartAsNewUser();
            TapCourses(await CourseList(), "Crafts", "Paper Crafts");
            var map = await AppHarness.Shown<DefaultCourseMapFragment>();
            var items = map.View.FindViewById<MvxDefaultCourseMapLayout>(Resource.Id.courseMap);

            Assert.Equal("Welcome:open Paper Boat:locked Paper Plane:locked", States(items));
            Assert.Equal("lesson-boat", items.GetChildAt(1).Tag.ToString());
            var shown = presenter.Shown.Count;
            items.GetChildAt(1).FindViewById(Resource.Id.itemArea).PerformClick();
            Assert.Equal(shown, presenter.Shown.Count);
            items.GetChildAt(0).FindViewById(Resource.Id.itemArea).PerformClick();
            Assert.Equal("lesson-welcome", Assert.IsType<LessonViewModel>(presenter.Shown.Last()).LessonDefinitionId);
            AndroidHost.Current.OnBackPressed();
            map.View.FindViewById(Resource.Id.mapKitButton).PerformClick();
            Assert.Equal("https://www.example.com/shop/paper-kit", ((MvxAndroidWebBrowserTask)AppHarness.Resolve<IMvxWebBrowserTask>()).LastUrl);
            map.View.FindViewById(Resource.Id.mapBackButton).PerformClick();

            Assert.Contains(map.ViewModel, presenter.Closed);
            await AppHarness.Shown<MainCoursesFragment>();
        }

        [Fact]
        public async Task DynamicCourseMapPlacesLessonsOpensTheFirstLocksTheSecondAndGoesBack()
        {
            var presenter = await StartAsNewUser();
            await AppHarness.OpenMenuItem("Garden Lab");
            var map = await AppHarness.Shown<DynamicCourseMapFragment>();
            var items = map.View.FindViewById<MvxCoordinateLayout>(Resource.Id.coordinateLayout);
            var seeds = items.GetChildAt(0);

            Assert.Equal("Plant Seeds:open Watch It Sprout:locked", string.Join(" ", Enumerable.Range(0, items.ChildCount).Select(i =>
                items.GetChildAt(i).FindViewById<TextView>(Resource.Id.mapLessonName).Text + (items.GetChildAt(i).FindViewById(Resource.Id.disabledIcon).Visibility == global::Android.Views.ViewStates.Visible ? ":locked" : ":open"))));
            var place = (Belnenor.Android.Widgets.Lesson.CoordinateLayout.LayoutParams)seeds.LayoutParameters;
            Assert.Equal((120, 200), (place.X, place.Y));
            var shown = presenter.Shown.Count;
            items.GetChildAt(1).PerformClick();
            Assert.Equal(shown, presenter.Shown.Count);
            seeds.PerformClick();
            Assert.Equal("lesson-seeds", Assert.IsType<LessonViewModel>(presenter.Shown.Last()).LessonDefinitionId);
            AndroidHost.Current.OnBackPressed();
            map.View.FindViewById(Resource.Id.mapBackButton).PerformClick();

            Assert.Contains(map.ViewModel, presenter.Closed);
        }

        /// <summary>Opens a lesson from the main menu's project item as the menu does, and loads it.</summary>
        static async Task<LessonViewModel> OpenLesson(RecordingPresenter presenter, string lessonDefinitionId)
        {
            AppHarness.Construct<LoginScreenViewModel>().OpenMainScreen();
            presenter.Last<MainScreenViewModel>().ShowMainMenu();
            Assert.True(await presenter.Last<MainMenuViewModel>().OpenItem(new MainMenuItemViewModel(new MainMenuItem { Type = EMainMenuItemType.Project, Data = lessonDefinitionId }, true)));
            var lesson = presenter.Last<LessonViewModel>();
            Assert.True(await lesson.LoadLesson());
            return lesson;
        }

        static string[] Texts(global::Android.Views.ViewGroup list, int textId)
            => Enumerable.Range(0, list.ChildCount).Select(i => list.GetChildAt(i).FindViewById<TextView>(textId).Text).ToArray();

        [Fact]
        public async Task TakeALessonOrdersItsKitShowsItsMaterialsAndASkippedCameraStepEndsInCongratulations()
        {
            var presenter = await StartAsNewUser();
            var (lesson, pager, pages) = await AppHarness.LessonFromTheMenu("Paper Boat");

            AppHarness.PageOf<LessonIntroFragment>(pager, pages).View.FindViewById(Resource.Id.lessonIntroKitButton).PerformClick();
            var kit = (await AppHarness.Shown<KitMvxSlidingPopUp>()).View;
            var kitImages = kit.FindViewById<global::Android.Views.ViewGroup>(Resource.Id.kitImages);
            Assert.Equal("kit_paper.jpg", kitImages.GetChildAt(0).FindViewById<AppImageView>(Resource.Id.kitImage).ImageUrl);
            kit.FindViewById(Resource.Id.kitOrderButton).PerformClick();
            Assert.Equal("https://www.example.com/shop/paper-kit", ((MvxAndroidWebBrowserTask)AppHarness.Resolve<IMvxWebBrowserTask>()).LastUrl);
            var materials = AppHarness.PageOf<LessonMaterialsFragment>(pager, pages).ChildFragmentManager.Fragments.OfType<LessonMaterialsListFragment>().Single().View;
            Assert.Equal(new[] { "1x A4 paper" }, Texts(materials.FindViewById<MvxClickableLinearLayout>(Resource.Id.materials), Resource.Id.materialText));
            Assert.Equal(new[] { "1x Ruler" }, Texts(materials.FindViewById<MvxClickableLinearLayout>(Resource.Id.tools), Resource.Id.materialText));
            AppHarness.PageOf<LessonCameraStepFragment>(pager, pages).View.FindViewById(Resource.Id.LessonCameraStepSkipButton).PerformClick();
            var congratulations = await AppHarness.Shown<LessonCongratulationsFragment>();
            var progress = AppHarness.Resolve<IUserProgressData>();
            await AppHarness.Until(() => progress.IsLessonCompleted("lesson-boat") ? progress : null);
            congratulations.View.FindViewById(Resource.Id.congratulationsClose).PerformClick();

            Assert.Equal((string.Empty, string.Empty), (congratulations.ViewModel.PhotoPath, congratulations.ViewModel.VideoPath));
            Assert.True(progress.IsLessonNext("course-paper", "lesson-plane"));
            Assert.IsType<MainScreenViewModel>(presenter.Shown.Last());
            Assert.True(AppHarness.Resolve<IUserState>().HasCompletedLesson && AppHarness.Resolve<IUserState>().HasSkippedLesson);
        }

        [Fact]
        public async Task SkippingALessonFromItsIntroMarksItSkippedAndTheNextOneNext()
        {
            await StartAsNewUser();
            var (lesson, pager, pages) = await AppHarness.LessonFromTheMenu("Paper Boat");

            AppHarness.PageOf<LessonIntroFragment>(pager, pages).View.FindViewById(Resource.Id.skipButton).PerformClick();

            await AppHarness.Until(() => lesson.IsFinishing ? lesson : null);
            var progress = AppHarness.Resolve<IUserProgressData>();
            Assert.True(progress.IsLessonSkipped("lesson-boat") && progress.IsLessonNext("course-paper", "lesson-plane"));
            Assert.Contains("lesson-boat", AppHarness.Server.Users.Single(u => u.Id == AppHarness.Resolve<IUserData>().GetUser().Id).UserStats.SkippedLessonDefinitions);
        }

        [Fact]
        public async Task PlainLessonEndsInCongratulationsWithoutACameraAndAnUnknownLessonIsNotSkipped()
        {
            var presenter = await StartAsNewUser();
            var lesson = await OpenLesson(presenter, "lesson-plane");

            Assert.All(lesson.LessonStepsViewModels, s => Assert.IsType<LessonStepViewModel>(s));
            Assert.NotNull(lesson.CongratulationsViewModel);
            Assert.Null(lesson.ProjectsListViewModel);
            // The lesson screen's last page completes the lesson once it is shown, not when the pager prepares it.
            var pager = ((LessonActivity)AndroidHost.Current).FindViewById<ViewPager>(Belnenor.Android.Resource.Id.lessonPager);
            var pages = (MvxViewPagerFragmentAdapter)pager.Adapter;
            pager.SetCurrentItem(pages.Count - 2, false);
            Assert.Null(((LessonCongratulationsFragment)pages.FragmentsInfo[^1].Fragment).ViewModel);
            pager.SetCurrentItem(pages.Count - 1, false);
            await AppHarness.Until(() => AppHarness.Resolve<IUserProgressData>().IsLessonCompleted("lesson-plane") ? pages : null);
            AppHarness.Resolve<IUserState>().CurrentLessonDefinitionId = "no-such-lesson";
            Assert.False(await lesson.SkipLesson());
        }
    
        [Fact]
        public async Task PublishImageAndVideoThenCompleteTheLessonAndContinue()
        {
            var presenter = await StartAsNewUser();
            var lesson = await OpenLesson(presenter, "lesson-boat");
            ((LessonCameraStepViewModel)lesson.LessonStepsViewModels.Last()).Approve("/photos/boat.jpg", null, EResourceType.Image);
            presenter.Last<TakePictureApproveScreenViewModel>().CongratulationsCommand();
            var congrats = presenter.Last<CongratulationViewModel>().CongratulationsViewModel;
            var userId = AppHarness.Resolve<IUserData>().GetUser().Id;

            var image = await congrats.PublishUserProject(new byte[] { 1, 2, 3 }, "It floats");
            var video = await congrats.PublishUserProjectVideo(new byte[] { 4, 5 }, new byte[] { 6, 7, 8, 9 }, "Sailing");
            congrats.LoadSkills();
            Assert.True(await congrats.CompleteLesson());
            (await AppHarness.Shown<LessonCongratulationsFragment>()).View.FindViewById(Resource.Id.congratulationsClose).PerformClick();

            var kept = AppHarness.Server.Projects.Single(p => p.UserId == userId);
            Assert.Equal(image.Id, video.Id);
            Assert.Equal(new[] { EResourceType.Image, EResourceType.Video }, video.Resources.Select(r => r.Type));
            Assert.Equal(new[] { "Sailing" }, kept.ProjectData);
            using (var http = new System.Net.Http.HttpClient())
            {
                Assert.Equal(new byte[] { 1, 2, 3 }, await http.GetByteArrayAsync(video.Resources[0].Url));
                Assert.Equal(new byte[] { 6, 7, 8, 9 }, await http.GetByteArrayAsync(video.Resources[1].Url));
                Assert.Equal(new byte[] { 4, 5 }, await http.GetByteArrayAsync(video.Resources[1].ThumbUrl));
            }
            Assert.Contains(AppHarness.Resolve<IUserProjectsData>().GetUserProjects(), p => p.Id == image.Id);
            Assert.Equal(new[] { "X10", "X15" }, congrats.CongratulationsXPViewModelList.Select(x => x.Total));
            var progress = AppHarness.Resolve<IUserProgressData>();
            Assert.Equal((10, 15), (progress.GetXpPoints()["xp-creativity"].LevelScore, progress.GetXpPoints()["xp-engineering"].LevelScore));
            Assert.True(progress.IsLessonCompleted("lesson-boat") && progress.IsLessonNext("course-paper", "lesson-plane"));
            Assert.IsType<MainScreenViewModel>(presenter.Shown.Last());
            Assert.True(AppHarness.Resolve<IUserState>().HasCompletedLesson);
        }

        [Fact]
        public async Task PublishingForAnUnknownLessonFailsAndCompletingTwiceEarnsXpOnce()
        {
            var presenter = await StartAsNewUser();
            var lesson = await OpenLesson(presenter, "lesson-plane");
            var congrats = lesson.CongratulationsViewModel;

            Assert.True(await congrats.CompleteLesson());
            Assert.True(await congrats.CompleteLesson());
            Assert.Equal(10, AppHarness.Resolve<IUserProgressData>().GetXpPoints()["xp-engineering"].LevelScore);
            AppHarness.Resolve<IUserState>().CurrentLessonDefinitionId = "no-such-lesson";
            Assert.Null(await congrats.PublishUserProject(new byte[] { 1 }, "x"));
        }
    
        [Fact]
        public async Task UserProjectLoadsWithCommentsTakesACommentAndSharesAndRemovesResources()
        {
            var presenter = await StartAsNewUser();
            var congrats = (await OpenLesson(presenter, "lesson-plane")).CongratulationsViewModel;
            var own = await congrats.PublishUserProject(new byte[] { 1 }, "Far");
            await congrats.PublishUserProject(new byte[] { 2 }, "Farther");
            var main = presenter.Last<MainScreenViewModel>();

            main.ShowUserProject("project-dana-boat");
            var dana = presenter.Last<UserProjectViewModel>();
            var screen = await AppHarness.Loaded(dana);
            var comments = screen.SupportFragmentManager.Fragments.OfType<UserProjectCommentsListFragment>().Single().View;
            var list = comments.FindViewById<ListView>(Resource.Id.comments_listview);
            var omer = AppHarness.Rows(list).Single();
            var picture = (await AppHarness.Shown<UserProjectResourceFragment>()).View.FindViewById<AppImageView>(Resource.Id.popup_imageView);
            comments.FindViewById<EditText>(Resource.Id.comment_edittext).Text = "Lovely boat";
            comments.FindViewById(Resource.Id.send_comment_button).PerformClick();
            await AppHarness.Until(() => comments.FindViewById<EditText>(Resource.Id.comment_edittext).Text == "" ? comments : null);

            Assert.Equal(("Paper Boat", "It floated for an hour!", "user-dana"), (dana.UserProjectName, dana.UserProjectDescription, dana.UserProjectUserId));
            Assert.Equal(("So cool!", "Omer"), (omer.FindViewById<TextView>(Resource.Id.commentText).Text, omer.FindViewById<TextView>(Resource.Id.commentUserName).Text));
            Assert.Equal("project_dana_boat.jpg", picture.ImageUrl);
            Assert.Equal(("paper boat!", "https://www.example.com/app"), (dana.ShareText, dana.ShareUrl));
            Assert.False(dana.IsProjectFromUser());
            Assert.Equal("2", comments.FindViewById<TextView>(Resource.Id.comments_number).Text);
            Assert.Equal("Lovely boat", AppHarness.Rows(list)[1].FindViewById<TextView>(Resource.Id.commentText).Text);
            Assert.Contains(AppHarness.Server.Projects.Single(p => p.Id == "project-dana-boat").Comments, c => c.CommentText == "Lovely boat");

            main.ShowUserProject(own.Id);
            var mine = presenter.Last<UserProjectViewModel>();
            await AppHarness.Loaded(mine);
            Assert.True(mine.IsProjectFromUser());
            Assert.Equal(2, mine.Resources.Count);
            Assert.True(await mine.RemoveUserProjectResource(mine.Resources[0].Id, mine.UserProjectId));
            Assert.Single(mine.Resources);
            Assert.Single(AppHarness.Server.Projects.Single(p => p.Id == own.Id).Resources);
            Assert.False(await mine.RemoveUserProjectResource("no-such-resource", mine.UserProjectId));
            Assert.True(await mine.RemoveUserProjectResource(mine.Resources[0].Id, mine.UserProjectId));
            Assert.True(mine.IsProjectDeleted);
            Assert.DoesNotContain(AppHarness.Server.Projects, p => p.Id == own.Id);
            Assert.False(await mine.LoadUserProject(""));
        }
    }
}
