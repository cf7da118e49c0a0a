using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Belnenor.Android.Views.Menu;
using Belnenor.Android.Views.Menu.UserProfile;
using Belnenor.Common;
using Belnenor.Core.ViewModels;
using Belnenor.Services.General.DeepLinking.Consumers;

namespace Belnenor.Android.Views.MainScreen
{
    /// <summary>
    /// The main screen. Its pages (course list, course maps, profile) are fragments shown in one
    /// container through the fragment presenter; the layout also holds the @id/images view from
    /// which the course maps animate the photo of a finished project.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Landscape, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class MainViewActivity : BaseActivity<MainScreenViewModel>
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.activity_main_screen);
            // Back pops the page stack; on the first page it asks before leaving the app.
            HandleBackPress = true;
            ExitIfNavigationEmptyStack = true;

            RegisterFragmentViewModel(typeof(MainCoursesViewModel), typeof(MainCoursesFragment), Resource.Id.fragmentContainer);
            RegisterFragmentViewModel(typeof(DefaultCourseMapCollectionViewModel), typeof(DefaultCourseMapFragment), Resource.Id.fragmentContainer);
            RegisterFragmentViewModel(typeof(DynamicCourseMapCollectionViewModel), typeof(DynamicCourseMapFragment), Resource.Id.fragmentContainer);
            RegisterFragmentViewModel(typeof(UserProfileViewModel), typeof(UserProfileFragment), Resource.Id.fragmentContainer);
            RegisterFragmentViewModel(typeof(MainMenuViewModel), typeof(MainMenuFragment), Resource.Id.fragmentContainer);

            // The main menu, when the app has menu items, is the first page; the course list
            // closes back to it.
            if (ViewModel.IsMainMenuAvailable)
            {
                ViewModel.ShowMainMenu();
            }
            else
            {
                ViewModel.ShowMainCourses();
            }

            OpenDeepLink(Intent);
        }

        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);
            OpenDeepLink(intent);
        }

        /// <summary>
        /// A link the screen is opened with (its data, e.g. projectid=&lt;id&gt; or
        /// userprojectid=&lt;id&gt;|&lt;comment&gt;) goes to the deep link service; a pending project link
        /// opens that project's lesson, a pending user-project link opens the user project, whose
        /// comments page takes the comment and marks the link consumed.
        /// </summary>
        private void OpenDeepLink(Intent intent)
        {
            var link = intent?.Data?.ToString();
            if (!string.IsNullOrEmpty(link))
            {
                DeepLinkService.Handle(link);
            }

            var project = DeepLinkService.GetConsumer<ProjectDeepLinkConsumer>();
            if (project != null)
            {
                DeepLinkService.SetConsumed();
                ViewModel.ShowProject(project.ProjectToOpen);
            }

            var userProject = DeepLinkService.GetConsumer<UserProjectDeepLinkConsumer>();
            if (userProject != null)
            {
                ViewModel.ShowUserProject(userProject.UserProjectToOpen);
            }
        }

        /// <summary>
        /// Called by the course map once it animates the photo of a finished project.
        /// </summary>
        public void OnProjectPhoto()
        {
            UserSettingsProvider.SaveSetting(EUserSetting.FirstProjectPhoto, bool.TrueString);
            SaveSettings();
        }

        /// <summary>
        /// Loads the intro lesson and opens it, from the profile's tutorial item.
        /// </summary>
        public void OpenIntroLesson()
        {
            _ = ViewModel.OpenIntroLesson();
        }
    }
}
