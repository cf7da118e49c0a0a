using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;
using AndroidX.ViewPager.Widget;
using Belnenor.Android.Views.Menu;
using Belnenor.Android.Views.Menu.UserProfile;
using Belnenor.Android.Widgets.ViewPagerActiveFragment;
using Belnenor.Android.Widgets.ViewPagerTabs;
using Belnenor.Common;
using Belnenor.Core.ViewModels;
using Belnenor.Services.General.DeepLinking.Consumers;
using MvxViewPager.Droid.Adapters;

namespace Belnenor.Android.Views.MainScreen
{
    /// <summary>
    /// The main screen. Its pages (main menu, course list, course maps) are fragments shown in one
    /// container through the fragment presenter; the layout also holds the @id/images view from
    /// which the course maps animate the photo of a finished project. Where the app has the side
    /// menu, the user's picture opens it: tabs over a pager of the profile, the user's gallery and
    /// the peers' projects.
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

            FindViewById(Resource.Id.userImage).Click += (sender, e) => ToggleSideMenu();

            OpenDeepLink(Intent);
        }

        /// <summary>
        /// Shows or hides the side menu; its pages are made when it first opens. The user's gallery
        /// tab shows the number of new projects.
        /// </summary>
        private void ToggleSideMenu()
        {
            var menu = FindViewById(Resource.Id.sideMenu);
            var pager = FindViewById<ViewPager>(Resource.Id.sideMenuPager);
            var opening = pager.Adapter == null || menu.Visibility != ViewStates.Visible;
            if (pager.Adapter == null)
            {
                var tabs = FindViewById<MenuTabsViewPager>(Resource.Id.sideMenuTabs);
                var adapter = new MvxViewPagerFragmentAdapter(this, SupportFragmentManager, new List<FragmentInfo>
                {
                    new FragmentInfo(typeof(UserProfileFragment), null),
                    new FragmentInfo(typeof(UserProjectsFragment), null),
                    new FragmentInfo(typeof(PeerProjectsFragment), null),
                });
                var activeFragmentController = new ViewPagerActiveFragmentController(adapter);
                pager.Adapter = adapter;
                pager.PageSelected += (sender, e) =>
                {
                    tabs.OnPageSelected(e.Position);
                    activeFragmentController.OnPageSelected(e.Position);
                };
                tabs.SetTabs(new[]
                {
                    new MenuTabItem(Resource.Drawable.tab_profile, Resource.Drawable.tab_profile, 0),
                    new MenuTabItem(Resource.Drawable.tab_gallery, Resource.Drawable.tab_gallery, ViewModel.NewProjectsNumber),
                    new MenuTabItem(Resource.Drawable.tab_peers, Resource.Drawable.tab_peers, 0),
                });
                tabs.SetNotificationValue(1, ViewModel.NewProjectsNumber);
                tabs.SetViewPager(pager);
            }
            menu.Visibility = opening ? ViewStates.Visible : ViewStates.Gone;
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
