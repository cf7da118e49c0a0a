using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using AndroidX.ViewPager.Widget;
using Belnenor.Android;
using Belnenor.Android.Views.Lesson;
using Belnenor.Android.Views.LoginScreen;
using Belnenor.Android.Views.MainScreen;
using Belnenor.Android.Views.Menu;
using Belnenor.Android.Widgets.ViewPagerTabs;
using Belnenor.Core.ViewModels;
using Belnenor.ServerStub;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Platforms.Android.Views.Fragments;
using MvxViewPager.Droid.Adapters;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Belnenor.Tests
{
    /// <summary>
    /// Starts the server replacement once on the address the app is configured with (config_base_api_url_2), and the
    /// app as the launcher does: SplashScreen, whose setup runs Belnenor.Android's Setup and App, and the app start. Then acts on
    /// the screens as a user does.
    /// </summary>
    static class AppHarness
    {
        static readonly Lazy<WebApplication> server = new Lazy<WebApplication>(() => Program.Start(ConfiguredServerUrl().TrimEnd('/')));

        public static Store Server => server.Value.Services.GetRequiredService<Store>();

        /// <summary>A fresh install: a new IoC and a new app data folder (settings, LiteDB store).</summary>
        public static void Start() => Launch(Directory.CreateTempSubdirectory("belnenor").FullName);

        /// <summary>Starts the app on the given data folder, with the app's resources or those of resourcesFolder.</summary>
        public static void Launch(string dataFolder, string resourcesFolder = null)
        {
            _ = server.Value;
            Mvx.IoCProvider = new MvxIoCProvider();
            AndroidHost.Reset();
            AndroidHost.DataFolder = dataFolder;
            AndroidHost.ResourcesFolder = resourcesFolder;
            // A new process: the course list's filter (static) starts at the top.
            MainCoursesViewModel.TopNavigationFilter = null;
            typeof(MainCoursesViewModel).GetField("navigationFilter", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, string.Empty);
            AndroidHost.Launch<SplashScreen>();
        }

        /// <summary>
        /// Starts the app and logs in with e-mail and password as a user does: the group code on the group screen,
        /// then on the login screen "already a member" and the sign-in dialog.
        /// </summary>
        public static async Task<MainViewActivity> StartLoggedIn(string email, string password, string groupCode = "MAKERS1")
        {
            Start();
            var signIn = await SignInDialog(await JoinGroup(groupCode));
            signIn.View.FindViewById<EditText>(Resource.Id.edit_txt_email).Text = email;
            signIn.View.FindViewById<EditText>(Resource.Id.edit_txt_password).Text = password;
            signIn.View.FindViewById(Resource.Id.btn_login).PerformClick();
            return await Screen<MainViewActivity>();
        }

        /// <summary>Starts the app and signs up a new user as a user does: the group screen, then the sign-up dialog.</summary>
        public static async Task<string> StartNewUser(string groupCode = "MAKERS1")
        {
            Start();
            var signUp = await JoinGroup(groupCode);
            var email = "new-" + Guid.NewGuid().ToString("N") + "@example.com";
            signUp.View.FindViewById<EditText>(Resource.Id.edit_txt_fullname).Text = "New";
            signUp.View.FindViewById<EditText>(Resource.Id.edit_txt_email).Text = email;
            signUp.View.FindViewById<EditText>(Resource.Id.edit_txt_password).Text = "secret12";
            signUp.View.FindViewById(Resource.Id.btn_signup).PerformClick();
            await Screen<MainViewActivity>();
            return email;
        }

        /// <summary>Enters the code on the group screen a fresh install opens with; gives the login screen's sign-up dialog.</summary>
        public static Task<SignUpScreenFragment> JoinGroup(string groupCode)
        {
            EnterGroupCode(groupCode);
            return Shown<SignUpScreenFragment>();
        }

        public static void EnterGroupCode(string groupCode)
        {
            var groupScreen = (UserGroupScreenActivity)AndroidHost.Current;
            groupScreen.FindViewById<EditText>(Resource.Id.edit_txt_usergroup).Text = groupCode;
            groupScreen.FindViewById(Resource.Id.btn_usergroup_enter).PerformClick();
        }

        /// <summary>"Already a member" on the sign-up dialog: the sign-in dialog.</summary>
        public static Task<SignInScreenFragment> SignInDialog(SignUpScreenFragment signUp)
        {
            signUp.View.FindViewById(Resource.Id.btn_member_login).PerformClick();
            return Shown<SignInScreenFragment>();
        }

        /// <summary>Waits for the activity of that type to be the one in front.</summary>
        public static Task<T> Screen<T>() where T : Activity
            => Until(() => AndroidHost.Current is T { LifecycleState: "Resumed" } screen ? screen : null);

        /// <summary>Waits for the shown fragment of that type (resumed, with its view and view model) in the activities this start opened.</summary>
        public static Task<T> Shown<T>() where T : Fragment
            => Until(() => AndroidHost.Started.OfType<FragmentActivity>().Where(a => !a.IsFinishing)
                .SelectMany(a => a.SupportFragmentManager.Fragments).OfType<T>().LastOrDefault(f => f.IsResumed && f.View != null && (f is not MvxFragment m || m.ViewModel != null)));

        /// <summary>The alert dialog showing now (the last shown), null when none shows.</summary>
        public static AlertDialog Alert() => AndroidHost.Shown.OfType<AlertDialog>().LastOrDefault(d => d.IsShowing);

        /// <summary>Waits for an alert dialog and presses its button.</summary>
        public static async Task<string> Answer(DialogButtonType button)
        {
            var alert = await Until(Alert);
            alert.GetButton((int)button).PerformClick();
            return alert.Message;
        }

        /// <summary>Picks the item of that title in the popup menu showing now.</summary>
        public static void PickMenuItem(string title) => AndroidHost.Shown.OfType<PopupMenu>().Last(m => m.IsShowing).PerformItemClick(title);

        /// <summary>The address of the last intent handed on to another app (a web page, an e-mail).</summary>
        public static string Sent => AndroidHost.Sent.LastOrDefault()?.Data?.ToString();

        /// <summary>Waits for a chooser to be handed on and gives the picture its share streams (the file the app's provider names).</summary>
        public static async Task<byte[]> SharedPicture()
        {
            var chooser = await Until(() => AndroidHost.Sent.LastOrDefault(i => i.Action == Intent.ActionChooser));
            var uri = ((Intent)chooser.Extras.GetParcelable(Intent.ExtraIntent)).Extras.GetParcelable(Intent.ExtraStream).ToString();
            return File.ReadAllBytes(Path.Combine(AndroidHost.Current.GetExternalFilesDir(null).AbsolutePath, Uri.UnescapeDataString(uri.Substring(uri.LastIndexOf('/') + 1))));
        }

        /// <summary>The rows of a list, each made as the list makes it to show it.</summary>
        public static View[] Rows(ListView list) => Enumerable.Range(0, list.Adapter.Count).Select(i => list.Adapter.GetView(i, null, list)).ToArray();

        /// <summary>The children of a view group (the items a bound layout made).</summary>
        public static View[] Children(ViewGroup group) => Enumerable.Range(0, group.ChildCount).Select(group.GetChildAt).ToArray();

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
            => TapRow((await Shown<MainMenuFragment>()).View.FindViewById<ListView>(Resource.Id.menuList), Resource.Id.menuItemTitle, title);

        /// <summary>Opens "All courses" from the main menu and taps the course list's rows of these titles in turn.</summary>
        public static async Task<MainCoursesFragment> OpenCourses(params string[] titles)
        {
            await OpenMenuItem("All courses");
            var courses = await Shown<MainCoursesFragment>();
            foreach (var title in titles)
                TapRow(courses.View.FindViewById<ListView>(Resource.Id.listView), Resource.Id.courseTitle, title);
            return courses;
        }

        /// <summary>Opens the side menu from the user's picture on the main screen, taps the tab of that page and gives it once loaded.</summary>
        public static async Task<T> SideMenuPage<T>() where T : MvxFragment
        {
            var main = await Screen<MainViewActivity>();
            var pager = main.FindViewById<ViewPager>(Resource.Id.sideMenuPager);
            if (pager.Adapter == null || main.FindViewById(Resource.Id.sideMenu).Visibility != ViewStates.Visible)
                main.FindViewById(Resource.Id.userImage).PerformClick();
            var pages = ((MvxViewPagerFragmentAdapter)pager.Adapter).FragmentsInfo;
            var index = pages.FindIndex(p => p.FragmentType == typeof(T));
            main.FindViewById<MenuTabsViewPager>(Resource.Id.sideMenuTabs).GetChildAt(index).PerformClick();
            return await Until(() => pages[index].Fragment is T { IsResumed: true, ViewModel: not null } page ? page : null);
        }

        /// <summary>Waits for the lesson screen in front to have its pages (the lesson has loaded) and gives its pager.</summary>
        public static async Task<ViewPager> LessonPages()
        {
            var lesson = await Screen<LessonActivity>();
            var pager = lesson.FindViewById<ViewPager>(Resource.Id.lessonPager);
            var pages = await Until(() => pager.Adapter as MvxViewPagerFragmentAdapter);
            await Until(() => pages.FragmentsInfo[0].Fragment is { IsResumed: true } first ? first : null);
            return pager;
        }

        /// <summary>Opens a lesson from the main menu's item of that title and gives its pager once the lesson has loaded.</summary>
        public static async Task<ViewPager> LessonFromTheMenu(string title)
        {
            await OpenMenuItem(title);
            return await LessonPages();
        }

        /// <summary>Swipes page by page to the first page of that type and gives it.</summary>
        public static T SwipeTo<T>(ViewPager pager) where T : Fragment
        {
            var pages = ((MvxViewPagerFragmentAdapter)pager.Adapter).FragmentsInfo;
            var index = pages.FindIndex(p => p.FragmentType == typeof(T));
            for (var i = pager.CurrentItem + 1; i <= index; i++) pager.SetCurrentItem(i, true);
            return (T)pages[index].Fragment;
        }

        /// <summary>Opens the main screen with a link as its intent's data, as Android hands a link to the app.</summary>
        public static void OpenLink(string link)
            => AndroidHost.StartActivity(Application.Context, new Intent(Application.Context, typeof(MainViewActivity)) { Data = global::Android.Net.Uri.Parse(link) });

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

        /// <summary>Waits for a condition on what the app keeps.</summary>
        public static Task Until(Func<bool> condition) => Until(() => condition() ? string.Empty : null);

        public static T Resolve<T>() where T : class => Mvx.IoCProvider.Resolve<T>();

        /// <summary>The signed-in user's id.</summary>
        public static string UserId => Resolve<Belnenor.Core.Data.IUserData>().GetUser().Id;

        /// <summary>A copy of the app's resources whose configured server (config_base_api_url_2) is another address.</summary>
        public static string ResourcesWithServer(string url)
        {
            var folder = Directory.CreateTempSubdirectory("belnenor-resources").FullName;
            var resources = Path.Combine(Path.GetDirectoryName(typeof(Resource).Assembly.Location), "Resources");
            foreach (var file in Directory.GetFiles(resources, "*", SearchOption.AllDirectories))
            {
                var copy = Path.Combine(folder, Path.GetRelativePath(resources, file));
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            var strings = Path.Combine(folder, "values", "strings.xml");
            File.WriteAllText(strings, File.ReadAllText(strings).Replace(">" + ConfiguredServerUrl() + "<", ">" + url + "<"));
            return folder;
        }

        /// <summary>The first bytes of what the address serves (the server answers 404 when it serves nothing there).</summary>
        public static async Task<byte[]> Fetch(string url) => (await new System.Net.Http.HttpClient().GetByteArrayAsync(url)).Take(3).ToArray();

        /// <summary>The first bytes of a JPEG.</summary>
        public static readonly byte[] Jpeg = { 0xFF, 0xD8, 0xFF };

        /// <summary>The signed-in user's project once the server has it.</summary>
        public static Task<Belnenor.ServerStub.Project> PublishedProject()
            => Until(() => { lock (Server) return Server.Projects.SingleOrDefault(p => p.UserId == UserId); });

        /// <summary>Opens the boat lesson from the main menu and swipes to its camera page; the camera sees these bytes.</summary>
        public static async Task<LessonCameraStepFragment> CameraPage()
        {
            AndroidHost.CameraVideo = new byte[] { 0, 0, 0, 24, 102, 116 };
            AndroidHost.CameraPicture = new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 1, 2, 3 };
            return SwipeTo<LessonCameraStepFragment>(await LessonFromTheMenu("Paper Boat"));
        }

        public static string ConfiguredServerUrl()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Belnenor.Android/Resources/values/strings.xml"))) dir = dir.Parent;
            return XDocument.Load(Path.Combine(dir.FullName, "Belnenor.Android/Resources/values/strings.xml")).Root
                .Elements("string").Single(e => (string)e.Attribute("name") == "config_base_api_url_2").Value;
        }
    }
}
