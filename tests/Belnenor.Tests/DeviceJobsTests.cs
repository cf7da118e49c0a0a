using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Belnenor.Android;
using Belnenor.Android.Views.Lesson;
using Belnenor.Android.Views.LoginScreen;
using Belnenor.Android.Views.MainScreen;
using Belnenor.Android.Views.Menu;
using Belnenor.Android.Views.Menu.UserProfile;
using Belnenor.Android.Widgets.SlidingPopup;
using Belnenor.Common;
using Belnenor.Core;
using Belnenor.Core.Data;
using Belnenor.Core.ViewModels;
using Belnenor.Core.ViewModels.LessonsV2;
using Belnenor.Models;
using Belnenor.DataApi.Services;
using Belnenor.Services.Extensions;
using Belnenor.Services.Managers;
using MvvmCross.Navigation;
using MvvmCross.Platforms.Android.Binding.Views;
using MvxViewPager.Droid.Adapters;
using Xunit;
using Resource = Belnenor.Android.Resource;

namespace Belnenor.Tests
{
    /// <summary>Jobs that need what a device lets a user do: answer dialogs, pick menu items, come back, take pictures.</summary>
    [Collection("Mvx")]
    public class DeviceJobsTests
    {
        static AlertDialog Alert() => AndroidHost.Shown.OfType<AlertDialog>().LastOrDefault(d => d.IsShowing);

        static void Press(AlertDialog dialog, DialogButtonType button) => dialog.GetButton((int)button).PerformClick();

        static void TapRow(MvxListView list, Func<object, bool> row) =>
            list.PerformItemClick(null, ((MvxAdapter)list.Adapter).ItemsSource.Cast<object>().ToList().FindIndex(i => row(i)), 0);

        static async Task<T> Shown<T>(Activity activity) where T : AndroidX.Fragment.App.Fragment =>
            await AppHarness.Until(() => ((MainViewActivity)activity).SupportFragmentManager.Fragments.OfType<T>().SingleOrDefault(f => f.IsResumed));

        /// <summary>The course list, from the main menu's first row.</summary>
        static async Task<MainCoursesFragment> CourseList()
        {
            var main = AndroidHost.Current;
            TapRow((await Shown<MainMenuFragment>(main)).View.FindViewById<MvxListView>(Resource.Id.menuList), i => ((MainMenuItemViewModel)i).Type == EMainMenuItemType.Courses);
            var courses = await Shown<MainCoursesFragment>(main);
            courses.ViewModel.Filter(string.Empty); // the filter is static: another test may have left it below the top
            return courses;
        }

        /// <summary>Taps a course list row. The layout does not bind the rows yet: they are set here as the binding will.</summary>
        static void TapCourse(MainCoursesFragment courses, string id)
        {
            var list = courses.View.FindViewById<MvxListView>(Resource.Id.listView);
            list.ItemsSource = courses.ViewModel.Items;
            TapRow(list, i => i is NavigationItemViewModel n && (n.Id == id || n.CourseId == id));
        }

        static Task<LessonActivity> LessonShown() =>
            AppHarness.Until(() => AndroidHost.Current is LessonActivity { LifecycleState: "Resumed" } lesson && Pager(lesson).Adapter != null ? lesson : null);

        static ViewPager Pager(LessonActivity lesson) => lesson.FindViewById<ViewPager>(Resource.Id.lessonPager);

        /// <summary>Swipes page by page to the first page of that type.</summary>
        static T SwipeTo<T>(LessonActivity lesson) where T : AndroidX.Fragment.App.Fragment
        {
            var pager = Pager(lesson);
            var pages = ((MvxViewPagerFragmentAdapter)pager.Adapter).FragmentsInfo;
            var index = pages.FindIndex(p => p.FragmentType == typeof(T));
            for (var i = pager.CurrentItem + 1; i <= index; i++) pager.SetCurrentItem(i, true);
            return (T)pages[index].Fragment;
        }

        [Fact]
        public async Task TheCameraPageFilmsAndPhotographsTheApproveScreenShowsItAndTheCongratulationsPublishThePicture()
        {
            var presenter = (await AppHarness.StartNewUser()).Presenter;
            AndroidHost.CameraVideo = new byte[] { 0, 0, 0, 24, 102, 116 };
            AndroidHost.CameraPicture = new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 };
            TapRow((await Shown<MainMenuFragment>(AndroidHost.Current)).View.FindViewById<MvxListView>(Resource.Id.menuList), i => ((MainMenuItemViewModel)i).Data == "lesson-boat");
            var lesson = await LessonShown();
            var camera = SwipeTo<LessonCameraStepFragment>(lesson);
            void Tap(int id) => camera.View.FindViewById(id).PerformClick();

            Tap(Resource.Id.LessonCameraStepVideoButton);
            Tap(Resource.Id.AvatarSectionUseCameraButton);
            Tap(Resource.Id.AvatarSectionUseCameraButton);
            var approve = Assert.IsType<LessonCameraApproveActivity>(AndroidHost.Current);
            var video = approve.ViewModel.VideoPath;
            Assert.Equal(AndroidHost.CameraVideo, File.ReadAllBytes(video));
            Assert.Equal(video, approve.FindViewById<VideoView>(Resource.Id.lesson_preview_video).VideoUri.ToString());
            Assert.Equal(ViewStates.Visible, approve.FindViewById(Resource.Id.play_imageview).Visibility);
            approve.FindViewById(Resource.Id.lesson_preview_try_again_layout).PerformClick();

            Assert.Same(lesson, AndroidHost.Current);
            Tap(Resource.Id.LessonCameraStepPhotoButton);
            Tap(Resource.Id.AvatarSectionUseCameraButton);
            approve = Assert.IsType<LessonCameraApproveActivity>(AndroidHost.Current);
            var photo = approve.ViewModel.PhotoPath;
            Assert.Equal(AndroidHost.CameraPicture, File.ReadAllBytes(photo));
            Assert.Equal(global::Android.Net.Uri.FromFile(new Java.IO.File(photo)).ToString(), approve.FindViewById<AppImageView>(Resource.Id.lesson_preview_image).ImageUrl);
            approve.FindViewById<EditText>(Resource.Id.sign_language_preview_description_edittext).Text = "It floats";
            approve.FindViewById(Resource.Id.lesson_preview_approve_button).PerformClick();

            Assert.IsType<LessonCongratulationsActivity>(AndroidHost.Current);
            var userId = AppHarness.Resolve<IUserData>().GetUser().Id;
            var project = await AppHarness.Until(() => { lock (AppHarness.Server) return AppHarness.Server.Projects.SingleOrDefault(p => p.UserId == userId); });
            Assert.Equal("It floats", project.ProjectData.Single());
            var url = project.Resources.Single().Url;
            Assert.Equal(AndroidHost.CameraPicture, AppHarness.Server.Files[url.Substring(url.LastIndexOf('/') + 1)].Data);
            (await AppHarness.Shown<LessonCongratulationsFragment>()).View.FindViewById(Resource.Id.congratulationsClose).PerformClick();

            var gallery = (await AppHarness.SideMenuPage<UserProjectsFragment>()).View.FindViewById<ListView>(Resource.Id.galleryList);
            await AppHarness.Until(() => gallery.Adapter.Count > 0 ? gallery : null);
            Assert.Equal(project.Resources.Single().ThumbUrl, Assert.Single(AppHarness.Rows(gallery)).FindViewById<AppImageView>(Resource.Id.mainImageView).ImageUrl);
        }

        static string States(DefaultCourseMapCollectionViewModel map) =>
            string.Join(" ", map.CourseItems.Select(i => i.LessonDefinitionId + ":" + (i.IsOpened ? "open" : "shut") + (i.NotCompleted ? "" : ",done") + (i.IsNotNext ? "" : ",next")));

        [Fact]
        public async Task TheCourseMapComesBackUpdatedWhenALessonIsSkippedOrItsCongratulationsContinue()
        {
            var presenter = (await AppHarness.StartNewUser()).Presenter;
            await AppHarness.Construct<MainCoursesViewModel>().OpenCourse("course-paper");
            var map = presenter.Last<DefaultCourseMapCollectionViewModel>();
            async Task<LessonActivity> Open(int item)
            {
                map.CourseItems[item].OpenLesson.Execute(null); // a tap on the map item (not bound yet)
                return await LessonShown();
            }

            for (var item = 0; item < 2; item++)
            {
                (await Open(item)).SupportFragmentManager.Fragments.OfType<LessonIntroFragment>().Single().View.FindViewById(Resource.Id.skipButton).PerformClick();
                await AppHarness.Until(() => AndroidHost.Current as MainViewActivity);
            }
            Assert.Equal("Resumed", AndroidHost.Current.LifecycleState);
            Assert.Equal("lesson-welcome:open lesson-boat:open lesson-plane:open,next", States(map));
            var congratulations = SwipeTo<LessonCongratulationsFragment>(await Open(2));
            await AppHarness.Until(() => AppHarness.Resolve<IUserProgressData>().IsLessonCompleted("lesson-plane") ? map : null);
            congratulations.ViewModel.CloseCongratulationsScreen.Execute(null); // the layout's continue button (not bound yet)

            Assert.Equal("Resumed", AndroidHost.Current.LifecycleState);
            Assert.Equal("lesson-welcome:open lesson-boat:open lesson-plane:open,done", States(map));
        }

        [Fact]
        public async Task OpeningACourseThatSuggestsAKitShowsTheKitOnTheCourseMap()
        {
            await AppHarness.StartNewUser();
            var courses = await CourseList();
            var main = courses.Activity;
            TapCourse(courses, "nav-crafts");
            TapCourse(courses, "course-paper");

            await Shown<DefaultCourseMapFragment>(main);
            var kit = await AppHarness.Until(() => main.SupportFragmentManager.Fragments.OfType<KitMvxSlidingPopUp>().SingleOrDefault());
            Assert.True(kit.Dialog.IsShowing);
            Assert.Equal("True", AppHarness.Resolve<IUserSettingsProvider>().LoadSetting(EUserSetting.CourseKitSuggested).ToStringDictionary()["course-paper"]);
        }

        [Fact]
        public async Task ACourseWithAnAccessCodeAsksForItAndOpensOnlyWithTheRightOne()
        {
            await AppHarness.StartNewUser();
            var courses = await CourseList();
            TapCourse(courses, "nav-crafts");
            void EnterCode(string code)
            {
                TapCourse(courses, "course-robots");
                var ask = Alert();
                Assert.Equal(courses.ViewModel.GetText("enterCodeText"), ask.Title);
                ask.View.FindViewById<EditText>(Resource.Id.userInput).Text = code;
                Press(ask, DialogButtonType.Positive);
            }

            EnterCode("WRONG-1");
            var wrong = await AppHarness.Until(Alert);
            Assert.Equal(courses.ViewModel.GetText("enteredCodeIsIncorrect"), wrong.Message);
            Press(wrong, DialogButtonType.Neutral);
            EnterCode("ROBOT-2024");

            var map = await Shown<DefaultCourseMapFragment>(AndroidHost.Current);
            Assert.Equal("Robots", map.ViewModel.CourseTitle);
            Assert.Null(Alert());
            Assert.Contains("course-robots", AppHarness.Server.Users.Single(u => u.Id == AppHarness.Resolve<IUserData>().GetUser().Id).PurchasedCourses);
        }

        [Fact]
        public async Task BackOnTheMainScreensFirstPageAsksBeforeQuittingTheApp()
        {
            await AppHarness.StartNewUser();
            var main = await AppHarness.Until(() => AndroidHost.Current as MainViewActivity);

            main.OnBackPressed();
            var quit = Alert();
            Assert.Equal("Are you sure you want to quit?", quit.Message);
            Press(quit, DialogButtonType.Positive); // "no"
            Assert.Equal("Resumed", main.LifecycleState);
            main.OnBackPressed();
            Press(Alert(), DialogButtonType.Negative); // "yes"

            Assert.Null(AndroidHost.Current);
            Assert.All(AndroidHost.Started, a => Assert.Equal("Destroyed", a.LifecycleState));
        }

        static Task<UserProfileFragment> Profile() => AppHarness.SideMenuPage<UserProfileFragment>();

        /// <summary>Opens the profile's settings menu and picks an item.</summary>
        static void Pick(UserProfileFragment profile, string item)
        {
            profile.View.FindViewById(Resource.Id.settingsButton).PerformClick();
            AndroidHost.Shown.OfType<PopupMenu>().Last(m => m.IsShowing).PerformItemClick(item);
        }

        [Fact]
        public async Task TheProfileMenuLogsOutAfterAskingThenShowsTheSkillsEarnedAndChangesTheLanguageAfterTheRestartQuestion()
        {
            var (_, email) = await AppHarness.StartNewUser();
            Assert.Equal(0, (await AppHarness.Resolve<ILessonsService>().CompleteLesson("lesson-plane")).Error);
            var profile = await Profile();
            Pick(profile, "Log out");
            var logout = Alert();
            Assert.Equal(profile.ViewModel.GetText("wantToLogout"), logout.Message);
            Press(logout, DialogButtonType.Positive); // "no"
            Assert.True(AppHarness.Resolve<IUserData>().IsUserLoggedIn);
            Pick(profile, "Log out");
            Press(Alert(), DialogButtonType.Negative); // "yes"

            Assert.False(AppHarness.Resolve<IUserData>().IsUserLoggedIn);
            var signUp = await AppHarness.Until(() => (AndroidHost.Current as LoginScreenActivity)?.SupportFragmentManager.Fragments.OfType<SignUpScreenFragment>().SingleOrDefault(f => f.IsResumed));
            signUp.View.FindViewById(Resource.Id.btn_member_login).PerformClick();
            var signIn = signUp.Activity.SupportFragmentManager.Fragments.OfType<SignInScreenFragment>().Single();
            signIn.View.FindViewById<EditText>(Resource.Id.edit_txt_email).Text = email;
            signIn.View.FindViewById<EditText>(Resource.Id.edit_txt_password).Text = "secret12";
            signIn.View.FindViewById(Resource.Id.btn_login).PerformClick();
            profile = await Profile();
            Assert.Contains(AppHarness.Rows(profile.View.FindViewById<ListView>(Resource.Id.skillsList)),
                row => row.FindViewById<TextView>(Resource.Id.skillName).Text == "Engineering" && row.FindViewById<TextView>(Resource.Id.skillTotal).Text == "X10");

            var main = profile.Activity;
            Pick(profile, "Español");
            var restart = Alert();
            Assert.Equal(profile.ViewModel.GetText("languageChangeRestartRequiredText"), restart.Message);
            Press(restart, DialogButtonType.Negative); // "yes": the screen closes in the new language, kept for the next start
            Assert.Equal("Destroyed", main.LifecycleState);
            AppHarness.Launch(AndroidHost.DataFolder); // the next start signs in with the saved credentials, in the chosen language
            Pick(await Profile(), "Cerrar sesión");
            Assert.Equal(profile.ViewModel.GetText("wantToLogout"), Alert().Message);
            AppHarness.Resolve<ILanguageManager>().ChangeLanguage("en");
        }

        [Fact]
        public async Task DeletingTheProfileAsksFirstFailsOfflineWithAnAlertAndRemovesTheUserOnline()
        {
            var (_, email) = await AppHarness.StartNewUser();
            AppHarness.Resolve<IDataModeManager>().SetMode(EDataMode.Offline);
            var profile = await Profile();
            Pick(profile, "Delete profile");
            Press(Alert(), DialogButtonType.Negative);
            var failed = Alert();
            Assert.Equal(profile.ViewModel.GetText("unexpectedError"), failed.Message);
            Press(failed, DialogButtonType.Positive);
            Assert.Null(Alert());

            AppHarness.Launch(AndroidHost.DataFolder); // the next start is online and signs in with the saved credentials
            profile = await Profile();
            Pick(profile, "Delete profile");
            var ask = Alert();
            Assert.Equal(profile.ViewModel.GetText("wantToDeleteProfile"), ask.Message);
            Press(ask, DialogButtonType.Negative);

            await AppHarness.Until(() => AndroidHost.Current as LoginScreenActivity);
            Assert.False(AppHarness.Resolve<IUserData>().IsUserLoggedIn);
            Assert.DoesNotContain(AppHarness.Server.Users, u => u.Email == email);
        }
    }
}
