using System;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using AndroidX.ViewPager.Widget;
using Belnenor.Android.Views.Lesson;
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

        [Fact]
        public async Task MainScreenCourseListFiltersAndOpensCourses()
        {
            var (presenter, main) = await MainScreenOf("dana@example.com", "dana1234");
            main.ShowMainCourses();
            var list = presenter.Last<MainCoursesViewModel>();
            list.Filter(string.Empty); // the filter is static: another test may have left it below the top

            list.Load();
            var top = list.Items;
            list.Filter("nav-crafts");
            var crafts = list.Items.Cast<NavigationItemViewModel>().Select(i => i.CourseId).ToList();
            var title = list.ApplicationTitle;
            var atTop = list.FilterByTopLevel();

            Assert.Equal(new[] { "nav-crafts", "nav-garden" }, top.OfType<NavigationItemViewModel>().Select(i => i.Id));
            Assert.Equal("https://www.example.com/shop", Assert.IsType<ShopBannerViewModel>(top[1]).ShopUrl);
            Assert.Equal(new[] { "course-paper", "course-robots" }, crafts);
            Assert.Equal("Crafts", title);
            Assert.True(atTop);
            Assert.Equal("Belnenor", list.ApplicationTitle);

            Assert.True(await list.OpenCourse("course-paper"));
            Assert.IsType<DefaultCourseMapCollectionViewModel>(presenter.Shown.Last());
            Assert.Equal("Paper Crafts", main.CurrentCourseName);
            Assert.Equal("kit-paper", list.GetCourseKitSuggestion().SuggestionKitId);
            Assert.True(await list.OpenCourse("course-garden"));
            Assert.IsType<DynamicCourseMapCollectionViewModel>(presenter.Shown.Last());
            Assert.Equal("course-garden", main.CurrentCourseId);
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
    
        static string States(System.Collections.Generic.IEnumerable<DefaultCourseMapItemViewModel> items) =>
            string.Join(" ", items.Select(i => i.LessonDefinitionId + ":" + (i.IsOpened ? "open" : "shut") + (i.IsNotLocked ? "" : ",locked") + (i.NotCompleted ? "" : ",done") + (i.IsNotNext ? "" : ",next")));

        [Fact]
        public async Task DefaultCourseMapShowsProgressOpensALessonAndGoesBack()
        {
            var presenter = await StartAsNewUser();
            var list = AppHarness.Construct<MainCoursesViewModel>();
            await list.OpenCourse("course-paper");
            var map = presenter.Last<DefaultCourseMapCollectionViewModel>();

            map.LoadCourseMapItems();
            var before = States(map.CourseItems);
            map.CourseItems[1].OpenLesson.Execute(null);
            var shownAfterLockedTap = presenter.Shown.Count;
            map.CourseItems[0].OpenLesson.Execute(null);
            var lesson = Assert.IsType<LessonViewModel>(presenter.Shown.Last());
            Assert.True(await lesson.LoadLesson());
            Assert.True(await lesson.SkipLesson());
            map.UpdateData();
            map.PurchaseCourseKit.Execute(null);
            map.Back.Execute(null);

            Assert.Equal("lesson-welcome:open lesson-boat:shut,locked lesson-plane:shut,locked", before);
            Assert.IsType<DefaultCourseMapCollectionViewModel>(presenter.Shown[shownAfterLockedTap - 1]);
            Assert.Equal("lesson-welcome", lesson.LessonDefinitionId);
            Assert.Equal("lesson-welcome:open lesson-boat:open,next lesson-plane:shut,locked", States(map.CourseItems));
            Assert.Equal("Paper Crafts", map.CourseTitle);
            Assert.Equal("https://www.example.com/shop/paper-kit", ((MvxAndroidWebBrowserTask)AppHarness.Resolve<IMvxWebBrowserTask>()).LastUrl);
            Assert.Contains(map, presenter.Closed);
        }

        [Fact]
        public async Task DynamicCourseMapPlacesLessonsAndLocksTheSecond()
        {
            var presenter = await StartAsNewUser("GARDEN7");
            AppHarness.Construct<LoginScreenViewModel>().OpenMainScreen();
            var main = presenter.Last<MainScreenViewModel>();
            Assert.True(await main.OpenLesson("course-garden"));
            var map = presenter.Last<DynamicCourseMapCollectionViewModel>();

            map.LoadCourseMapItems();
            var items = map.CourseItems.Cast<DynamicCourseMapItemViewModel>().ToList();
            items[0].OpenLesson.Execute(null);
            map.Back.Execute(null);

            Assert.Equal(new[] { "lesson-seeds", "lesson-sprout" }, items.Select(i => i.LessonDefinitionId));
            Assert.Equal((120, 200), (items[0].X, items[0].Y));
            Assert.True(items[0].IsOpened);
            Assert.False(items[1].IsOpened || items[1].IsNotLocked);
            Assert.Equal("kit-garden", items[0].KitId);
            Assert.Equal(1600, map.MapHeight);
            Assert.Equal("lesson-seeds", Assert.IsType<LessonViewModel>(presenter.Shown[^1]).LessonDefinitionId);
            Assert.Contains(map, presenter.Closed);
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

        [Fact]
        public async Task TakeALessonIntroStepsMaterialsCameraFeaturedProjectsAndSkip()
        {
            var presenter = await StartAsNewUser();
            var lesson = await OpenLesson(presenter, "lesson-boat");
            var intro = lesson.LessonIntroViewModel;
            var steps = lesson.LessonStepsViewModels;

            Assert.Equal(new[] { "X10", "X15" }, intro.XP.Select(x => x.Total));
            Assert.Equal("kit-paper", intro.RelatedKitId);
            Assert.Equal(("Paper Boat", "It really floats"), (intro.LessonName, intro.LessonSubTitle));
            var kit = intro.CourseKitViewModel;
            kit.SetKitData(intro.RelatedKitId, intro.CurrentCourseName);
            Assert.Equal(("Paper kit", "kit_paper.jpg", 12.5m), (kit.Name, kit.Images.Single().ImageUrl, kit.Price));
            Assert.Equal(new[] { "A4 paper" }, lesson.LessonMaterialsViewModel.MaterialsListViewModel.LessonMaterials.Select(m => m.Text));
            Assert.Equal(new[] { "Ruler" }, lesson.LessonMaterialsViewModel.MaterialsListViewModel.Tools.Select(m => m.Text));
            Assert.Equal(4, steps.Count);
            var first = Assert.IsType<LessonStepViewModel>(steps[0]);
            Assert.Equal("Fold the paper in half from top to bottom", first.Title);
            Assert.Equal(2, first.Tips.Single().TipData.Count);
            Assert.Equal(1, first.MaterialsViewModel.LessonToolsCount);
            Assert.Equal(EResourceType.Video, ((LessonStepViewModel)steps[1]).ResourceType);
            Assert.Equal(("Folding", "Finishing"), (lesson.GetSectionName(0), lesson.GetSectionName(2)));
            var camera = Assert.IsType<LessonCameraStepViewModel>(steps[3]);
            Assert.Equal(("Paper Boat", 60), (camera.LessonName, camera.VideoMaxSeconds));
            Assert.True(await lesson.ProjectsListViewModel.LoadUserProjects());
            Assert.Equal(new[] { "Omer", "Dana" }, lesson.ProjectsListViewModel.ProjectListCellViewModels.Select(c => c.UserName));
            Assert.Null(lesson.CongratulationsViewModel);

            Assert.True(await lesson.SkipLesson());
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
            congrats.CloseCongratulationsScreen.Execute(null);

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
            await AppHarness.Loaded(dana);
            var omer = dana.CommentsViewModel.Comments.Single();
            Assert.True(await dana.CommentsViewModel.AddComment("Lovely boat"));

            Assert.Equal(("Paper Boat", "It floated for an hour!", "user-dana"), (dana.UserProjectName, dana.UserProjectDescription, dana.UserProjectUserId));
            Assert.Equal(("So cool!", "Omer"), (omer.CommentText, omer.UserBasicData.Name));
            Assert.Equal("project_dana_boat.jpg", dana.Resources.Single().Url);
            Assert.Equal(("paper boat!", "https://www.example.com/app"), (dana.ShareText, dana.ShareUrl));
            Assert.False(dana.IsProjectFromUser());
            Assert.Equal("2", dana.CommentsViewModel.CommentsNumber);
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
