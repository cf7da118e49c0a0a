using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Belnenor.Android;
using Belnenor.Android.Views;
using Belnenor.Android.Views.Lesson;
using Belnenor.Android.Views.LoginScreen;
using Belnenor.Core.ViewModels;
using Belnenor.ServerStub;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using MvxViewPager.Droid.Adapters;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belnenor.Tests
{
    /// <summary>
    /// Starts the server replacement once on the address the app is configured with (config_base_api_url_2), and the
    /// app as the launcher does: SplashScreen, whose setup runs 001's Setup and App, and the app start.
    /// </summary>
    static class AppHarness
    {
        static readonly Lazy<WebApplication> server = new Lazy<WebApplication>(() => Program.Start(ConfiguredServerUrl().TrimEnd('/')));
        static readonly Lazy<SetupWatcher> watcher = new Lazy<SetupWatcher>(() =>
        {
            var w = new SetupWatcher();
            ((Application)Application.Context).RegisterActivityLifecycleCallbacks(w);
            return w;
        });

        public static Store Server => server.Value.Services.GetRequiredService<Store>();

        /// <summary>A fresh install: a new IoC and a new app data folder (settings, LiteDB store).</summary>
        public static RecordingPresenter Start() => Launch(Directory.CreateTempSubdirectory("belnenor").FullName);

        /// <summary>Starts the app on the given data folder, with the app's resources or those of resourcesFolder.</summary>
        public static RecordingPresenter Launch(string dataFolder, string resourcesFolder = null, IMvxIoCProvider ioc = null)
        {
            _ = server.Value;
            Mvx.IoCProvider = ioc ?? new MvxIoCProvider();
            AndroidHost.Reset();
            AndroidHost.DataFolder = dataFolder;
            AndroidHost.ResourcesFolder = resourcesFolder;
            // A new process: the course list's filter (static) starts at the top.
            MainCoursesViewModel.TopNavigationFilter = null;
            typeof(MainCoursesViewModel).GetField("navigationFilter", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, string.Empty);
            var presenter = watcher.Value.Presenter = new RecordingPresenter();
            AndroidHost.Launch<SplashScreen>();
            return presenter;
        }

        /// <summary>
        /// Starts the app and logs in with e-mail and password as a user does: the group code on the group screen,
        /// then on the login screen "already a member" and the sign-in dialog.
        /// </summary>
        public static async Task<RecordingPresenter> StartLoggedIn(string email, string password, string groupCode = "MAKERS1")
        {
            var presenter = Start();
            var signUp = await JoinGroup(groupCode);
            signUp.View.FindViewById(Resource.Id.btn_member_login).PerformClick();
            var signIn = signUp.Activity.SupportFragmentManager.Fragments.OfType<SignInScreenFragment>().Single();
            signIn.View.FindViewById<EditText>(Resource.Id.edit_txt_email).Text = email;
            signIn.View.FindViewById<EditText>(Resource.Id.edit_txt_password).Text = password;
            signIn.View.FindViewById(Resource.Id.btn_login).PerformClick();
            await Until(() => presenter.Last<MainScreenViewModel>());
            return presenter;
        }

        /// <summary>Starts the app and signs up a new user as a user does: the group screen, then the sign-up dialog.</summary>
        public static async Task<(RecordingPresenter Presenter, string Email)> StartNewUser(string groupCode = "MAKERS1")
        {
            var presenter = Start();
            var signUp = await JoinGroup(groupCode);
            var email = "new-" + Guid.NewGuid().ToString("N") + "@example.com";
            signUp.View.FindViewById<EditText>(Resource.Id.edit_txt_fullname).Text = "New";
            signUp.View.FindViewById<EditText>(Resource.Id.edit_txt_email).Text = email;
            signUp.View.FindViewById<EditText>(Resource.Id.edit_txt_password).Text = "secret12";
            signUp.View.FindViewById(Resource.Id.btn_signup).PerformClick();
            await Until(() => presenter.Last<MainScreenViewModel>());
            return (presenter, email);
        }

        /// <summary>Enters the code on the group screen a fresh install opens with; gives the login screen's sign-up dialog.</summary>
        public static Task<SignUpScreenFragment> JoinGroup(string groupCode)
        {
            var groupScreen = (UserGroupScreenActivity)AndroidHost.Current;
            groupScreen.FindViewById<EditText>(Resource.Id.edit_txt_usergroup).Text = groupCode;
            groupScreen.FindViewById(Resource.Id.btn_usergroup_enter).PerformClick();
            return Until(() => (AndroidHost.Current as LoginScreenActivity)?.SupportFragmentManager.Fragments.OfType<SignUpScreenFragment>().SingleOrDefault(f => f.IsResumed));
        }

        /// <summary>Waits until the user project screen has loaded the project (then its comments page has the view model).</summary>
        public static Task<UserProjectActivity> Loaded(UserProjectViewModel project)
            => Until(() => MvxActivity.Live.OfType<UserProjectActivity>().FirstOrDefault(a => a.ViewModel == project
                && a.SupportFragmentManager.Fragments.OfType<UserProjectCommentsListFragment>().Any(f => f.ViewModel != null)));

        /// <summary>Waits for the shown fragment of that type (resumed, with its view) in the activities this start opened.</summary>
        public static Task<T> Shown<T>() where T : Fragment
            => Until(() => AndroidHost.Started.OfType<FragmentActivity>().Where(a => !a.IsFinishing)
                .SelectMany(a => a.SupportFragmentManager.Fragments).OfType<T>().LastOrDefault(f => f.IsResumed && f.View != null));

        /// <summary>The rows of a list, each made as the list makes it to show it.</summary>
        public static View[] Rows(ListView list) => Enumerable.Range(0, list.Adapter.Count).Select(i => list.Adapter.GetView(i, null, list)).ToArray();

        /// <summary>The texts that the rows of a list show in their text view of that id.</summary>
        public static string[] Texts(ListView list, int textId) => Rows(list).Select(r => r.FindViewById<TextView>(textId).Text).ToArray();

        /// <summary>Taps the row of a list that shows the text in its text view of that id.</summary>
        public static void TapRow(ListView list, int textId, string text)
        {
            var rows = Rows(list);
            var position = Array.FindIndex(rows, r => r.FindViewById<TextView>(textId).Text == text);
            Assert.True(list.PerformItemClick(rows[position], position, position));
        }

        /// <summary>Taps the main menu's item of that title (the main screen opens on the menu).</summary>
        public static async Task OpenMenuItem(string title)
            => TapRow((await Shown<Belnenor.Android.Views.Menu.MainMenuFragment>()).View.FindViewById<ListView>(Resource.Id.menuList), Resource.Id.menuItemTitle, title);

        /// <summary>Opens the side menu from the user's picture on the main screen, taps the tab of that page and gives it once loaded.</summary>
        public static async Task<T> SideMenuPage<T>() where T : MvvmCross.Platforms.Android.Views.Fragments.MvxFragment
        {
            var main = await Until(() => AndroidHost.Current as Belnenor.Android.Views.MainScreen.MainViewActivity);
            var pager = main.FindViewById<ViewPager>(Resource.Id.sideMenuPager);
            if (pager.Adapter == null || main.FindViewById(Resource.Id.sideMenu).Visibility != ViewStates.Visible)
                main.FindViewById(Resource.Id.userImage).PerformClick();
            var pages = ((MvxViewPagerFragmentAdapter)pager.Adapter).FragmentsInfo;
            var index = pages.FindIndex(p => p.FragmentType == typeof(T));
            main.FindViewById<Belnenor.Android.Widgets.ViewPagerTabs.MenuTabsViewPager>(Resource.Id.sideMenuTabs).GetChildAt(index).PerformClick();
            return await Until(() => pages[index].Fragment is T { IsResumed: true, ViewModel: not null } page ? page : null);
        }

        /// <summary>Opens a lesson from the main menu's item of that title and gives its pages once the lesson has loaded.</summary>
        public static async Task<(LessonActivity Lesson, ViewPager Pager, MvxViewPagerFragmentAdapter Pages)> LessonFromTheMenu(string title)
        {
            await OpenMenuItem(title);
            var lesson = await Until(() => AndroidHost.Started.OfType<LessonActivity>().LastOrDefault(a => !a.IsFinishing));
            var pager = lesson.FindViewById<ViewPager>(Resource.Id.lessonPager);
            var pages = await Until(() => pager.Adapter as MvxViewPagerFragmentAdapter);
            await Until(() => pages.FragmentsInfo[0].Fragment is { IsResumed: true } first ? first : null);
            return (lesson, pager, pages);
        }

        /// <summary>Swipes to the first page of that type and gives it.</summary>
        public static T PageOf<T>(ViewPager pager, MvxViewPagerFragmentAdapter pages) where T : Fragment
        {
            pager.SetCurrentItem(pages.FragmentsInfo.FindIndex(p => p.FragmentType == typeof(T)), false);
            return (T)pages.FragmentsInfo.First(p => p.FragmentType == typeof(T)).Fragment;
        }

        /// <summary>Waits (up to 10 s) for what the app does after a screen's task has run.</summary>
        public static async Task<T> Until<T>(Func<T> found) where T : class
        {
            for (var i = 0; i < 200; i++)
            {
                var value = found();
                if (value != null) return value;
                await Task.Delay(50);
            }
            throw new TimeoutException("The app did not get there");
        }

        public static T Resolve<T>() where T : class => Mvx.IoCProvider.Resolve<T>();

        public static T Construct<T>() where T : class => Mvx.IoCProvider.IoCConstruct<T>();

        static string ConfiguredServerUrl()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "001_BelnenorAndroid/Resources/values/strings.xml"))) dir = dir.Parent;
            return XDocument.Load(Path.Combine(dir.FullName, "001_BelnenorAndroid/Resources/values/strings.xml")).Root
                .Elements("string").Single(e => (string)e.Attribute("name") == "config_base_api_url_2").Value;
        }

        /// <summary>Once the splash screen has run the setup (before the app start), puts the recorder around its presenter.</summary>
        class SetupWatcher : Java.Lang.Object, Application.IActivityLifecycleCallbacks
        {
            public RecordingPresenter Presenter { get; set; }

            public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
            {
                if (activity is not SplashScreen) return;
                Presenter.Platform = Mvx.IoCProvider.Resolve<IMvxViewPresenter>();
                Mvx.IoCProvider.RegisterSingleton<IMvxViewPresenter>(Presenter);
            }
        }
    }

    /// <summary>Records what the app navigates to and hands it on to the platform's presenter.</summary>
    class RecordingPresenter : IMvxViewPresenter
    {
        public IMvxViewPresenter Platform { get; set; }
        public List<IMvxViewModel> Shown { get; } = new List<IMvxViewModel>();
        public List<IMvxViewModel> Closed { get; } = new List<IMvxViewModel>();

        public T Last<T>() { lock (Shown) return Shown.OfType<T>().LastOrDefault(); }

        public Task<bool> Show(MvxViewModelRequest request)
        {
            lock (Shown) Shown.Add(request.ViewModelInstance);
            return Platform.Show(request);
        }

        public Task<bool> Close(IMvxViewModel viewModel)
        {
            lock (Closed) Closed.Add(viewModel);
            return Platform.Close(viewModel);
        }
    }
}
