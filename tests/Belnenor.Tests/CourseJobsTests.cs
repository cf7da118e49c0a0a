/*
 * Drives the main screen through AppHarness as a user would, against the server replacement's
 * content. Each test starts a fresh install, then either logs in an existing account or signs up a
 * new one. It then taps the menu, the course list, the course maps and the lessons. It checks what
 * the screens show, which link is handed to another app, and what the app or the server keeps. All
 * tests share the harness's one server and its static app host. The Mvx collection and the
 * harness's assembly setting keep them from running in parallel, and a test that changes server
 * content sets it back in a finally block.
 */
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Views;
using Android.Widget;
using AndroidX.ViewPager.Widget;
using Belnenor.Android;
using Belnenor.Android.Views.Lesson;
using Belnenor.Android.Views.MainScreen;
using Belnenor.Android.Widgets.Lesson;
using Belnenor.Android.Widgets.Mvx;
using Belnenor.Android.Widgets.SlidingPopup;
using Belnenor.Common;
using Belnenor.Core.Data;
using Belnenor.Services.Extensions;
using Xunit;
using Resource = Belnenor.Android.Resource;

namespace Belnenor.Tests
{
    /// <summary>The main screen: its menu, the course list, the course maps.</summary>
    [Collection("Mvx")]
    public class CourseJobsTests
    {
        /// <summary>
        /// An existing user's top list mixes kinds of rows: a category, the shop banner and a
        /// course. Tapping the category swaps the same list's rows in place and sets the heading.
        /// The back button brings the top heading back.
        /// </summary>
        [Fact]
        public async Task CourseListFiltersGoesBackOrdersACourseKitOpensTheShopAndACourse()
        {
            await AppHarness.StartLoggedIn("dana@example.com", "dana1234");
            var courses = await AppHarness.OpenCourses();
            var list = courses.View.FindViewById<ListView>(Resource.Id.listView);
            var title = courses.View.FindViewById<TextView>(Resource.Id.coursesTitle);

            // Rows are made fresh through the adapter, so each index holds whatever row kind the
            // adapter chose. Row 1 is the banner, which has bannerText where the others have
            // courseTitle.
            var top = AppHarness.Rows(list);
            Assert.Equal(("Crafts", "Get a kit", "Garden Lab"), (top[0].FindViewById<TextView>(Resource.Id.courseTitle).Text,
                top[1].FindViewById<TextView>(Resource.Id.bannerText).Text, top[2].FindViewById<TextView>(Resource.Id.courseTitle).Text));
            // Sent reads only the last intent handed on, so the banner's link must be checked
            // before the next tap can replace it.
            AppHarness.TapRow(list, Resource.Id.bannerText, "Get a kit");
            Assert.Equal("https://www.example.com/shop", AppHarness.Sent);
            AppHarness.TapRow(list, Resource.Id.courseTitle, "Crafts");
            Assert.Equal(new[] { "Paper Crafts", "Robot Workshop" }, AppHarness.Texts(list, Resource.Id.courseTitle));
            Assert.Equal("Crafts", title.Text);
            // Each course row carries its own nested kit list. Tapping its first kit opens the
            // sliding popup, whose order button hands on that kit's shop page.
            var kits = AppHarness.Rows(list)[0].FindViewById<ListView>(Resource.Id.courseKits);
            kits.PerformItemClick(AppHarness.Rows(kits)[0], 0, 0);
            (await AppHarness.Shown<KitMvxSlidingPopUp>()).View.FindViewById(Resource.Id.kitOrderButton).PerformClick();
            Assert.Equal("https://www.example.com/shop/paper-kit", AppHarness.Sent);
            // The back button keeps the same list and heading views, so the title view captured
            // earlier still reads the current heading.
            courses.View.FindViewById(Resource.Id.backButton).PerformClick();
            Assert.Equal("Belnenor", title.Text);
            // After going back, the category must be tapped again before Paper Crafts is a row of
            // the list.
            AppHarness.TapRow(list, Resource.Id.courseTitle, "Crafts");
            AppHarness.TapRow(list, Resource.Id.courseTitle, "Paper Crafts");

            var map = await AppHarness.Shown<DefaultCourseMapFragment>();
            Assert.Equal("Paper Crafts", map.View.FindViewById<TextView>(Resource.Id.mapCourseTitle).Text);
        }

        [Fact]
        public async Task ABannerOrderPastTheTopItemsPutsTheBannerLast()
        {
            // This content object belongs to the server shared by every test. The order is
            // therefore changed before the app starts and set back to 1 in finally, even when an
            // assertion fails.
            var shop = AppHarness.Server.Content.Configuration.ShopConfiguration;
            shop.BannerOrder = 5;
            try
            {
                await AppHarness.StartLoggedIn("dana@example.com", "dana1234");
                var list = (await AppHarness.OpenCourses()).View.FindViewById<ListView>(Resource.Id.listView);
                // With a banner order of 1 the banner sits at index 1, between Crafts and Garden
                // Lab. An order of 5 goes past the top items, so the banner lands after both of
                // them, at index 2.
                Assert.Equal("Get a kit", AppHarness.Rows(list)[2].FindViewById<TextView>(Resource.Id.bannerText).Text);
            }
            finally
            {
                shop.BannerOrder = 1;
            }
        }

        /// <summary>
        /// A new user has no record of a kit suggestion. Opening Paper Crafts therefore shows the
        /// kit popup over the map and records the suggestion in the user settings.
        /// </summary>
        [Fact]
        public async Task OpeningACourseThatSuggestsAKitShowsTheKitOnceOnTheCourseMap()
        {
            await AppHarness.StartNewUser();
            await AppHarness.OpenCourses("Crafts", "Paper Crafts");

            var map = await AppHarness.Shown<DefaultCourseMapFragment>();
            var kit = await AppHarness.Shown<KitMvxSlidingPopUp>();
            Assert.True(kit.Dialog.IsShowing);
            // The setting is read back as a dictionary keyed by course id, whose values are
            // strings, so the check is tied to course-paper alone.
            Assert.Equal("True", AppHarness.Resolve<IUserSettingsProvider>().LoadSetting(EUserSetting.CourseKitSuggested).ToStringDictionary()["course-paper"]);
        }

        /// <summary>
        /// A new user has not unlocked Robot Workshop, so each tap on it asks for a code in an
        /// alert with a text field. A wrong code leads to a second alert, and only the right code
        /// opens the map.
        /// </summary>
        [Fact]
        public async Task ACourseWithAnAccessCodeAsksForItAndOpensOnlyWithTheRightOne()
        {
            await AppHarness.StartNewUser();
            var courses = await AppHarness.OpenCourses("Crafts");
            // The helper taps the row again each time, since a rejected code leaves the user on
            // the course list.
            async Task EnterCode(string code)
            {
                AppHarness.TapRow(courses.View.FindViewById<ListView>(Resource.Id.listView), Resource.Id.courseTitle, "Robot Workshop");
                var ask = await AppHarness.Until(AppHarness.Alert);
                // The title is compared through the view model's GetText rather than a literal, so
                // the check follows the app's own text.
                Assert.Equal(courses.ViewModel.GetText("enterCodeText"), ask.Title);
                ask.View.FindViewById<EditText>(Resource.Id.userInput).Text = code;
                ask.GetButton((int)DialogButtonType.Positive).PerformClick();
            }

            await EnterCode("WRONG-1");
            // Answer waits for the error alert, presses its neutral button and returns the alert's
            // message for the comparison.
            Assert.Equal(courses.ViewModel.GetText("enteredCodeIsIncorrect"), await AppHarness.Answer(DialogButtonType.Neutral));
            await EnterCode("ROBOT-2024");

            var map = await AppHarness.Shown<DefaultCourseMapFragment>();
            // The map shows the course's title, Robots, not the list row's Robot Workshop. The
            // server then lists course-robots among the signed-in user's purchased courses.
            Assert.Equal("Robots", map.View.FindViewById<TextView>(Resource.Id.mapCourseTitle).Text);
            Assert.Contains("course-robots", AppHarness.Server.Users.Single(u => u.Id == AppHarness.UserId).PurchasedCourses);
        }

        /// <summary>
        /// The menu items lead to four kinds of target: a category list, a dynamic map, a lesson
        /// and an outside link. Back after each one returns to the menu, so the next item can be
        /// tapped.
        /// </summary>
        [Fact]
        public async Task MainMenuItemsOpenTheCoursesACourseAProjectAndAPage()
        {
            await AppHarness.StartLoggedIn("dana@example.com", "dana1234");

            await AppHarness.OpenMenuItem("Crafts");
            var crafts = await AppHarness.Shown<MainCoursesFragment>();
            Assert.Equal(new[] { "Paper Crafts", "Robot Workshop" }, AppHarness.Texts(crafts.View.FindViewById<ListView>(Resource.Id.listView), Resource.Id.courseTitle));
            AndroidHost.Current.OnBackPressed();
            // All courses opens on the top list again, with Crafts as its first row rather than
            // Paper Crafts. The category chosen through the Crafts menu item therefore does not
            // carry over.
            var courses = await AppHarness.OpenCourses();
            Assert.Equal("Crafts", AppHarness.Rows(courses.View.FindViewById<ListView>(Resource.Id.listView))[0].FindViewById<TextView>(Resource.Id.courseTitle).Text);
            AndroidHost.Current.OnBackPressed();
            await AppHarness.OpenMenuItem("Garden Lab");
            Assert.Equal("Garden Lab", (await AppHarness.Shown<DynamicCourseMapFragment>()).View.FindViewById<TextView>(Resource.Id.mapCourseTitle).Text);
            AndroidHost.Current.OnBackPressed();
            await AppHarness.LessonFromTheMenu("Paper Boat");
            Assert.Equal("lesson-boat", ((LessonActivity)AndroidHost.Current).ViewModel.LessonDefinitionId);
            AndroidHost.Current.OnBackPressed();
            await AppHarness.OpenMenuItem("Makers blog");

            // The blog item only hands its link on to another app, and the main screen stays in
            // front.
            Assert.Equal("https://www.example.com/blog", AppHarness.Sent);
            Assert.IsType<MainViewActivity>(AndroidHost.Current);
        }

        /// <summary>What a default course map's items show: each lesson, and whether it is locked, done or next.</summary>
        static string States(DefaultCourseMapFragment map)
        {
            // Each item becomes its lesson name followed by :locked or :open, then ,done when the
            // stamp shows and ,next when the start marker shows. For example: Paper
            // Plane:open,next.
            string State(View item)
            {
                bool Shows(int id) => item.FindViewById(id).Visibility == ViewStates.Visible;
                return item.FindViewById<TextView>(Resource.Id.mapLessonName).Text + (Shows(Resource.Id.disabledIcon) ? ":locked" : ":open")
                    + (Shows(Resource.Id.stamp) ? ",done" : "") + (Shows(Resource.Id.mapLessonStart) ? ",next" : "");
            }
            // Children reads the items the bound layout made, in layout order, so the string
            // follows the course's lesson order and items are joined by spaces.
            return string.Join(" ", AppHarness.Children(map.View.FindViewById<MvxDefaultCourseMapLayout>(Resource.Id.courseMap)).Select(State));
        }

        /// <summary>Taps a default course map's item, the n-th lesson.</summary>
        static void Tap(DefaultCourseMapFragment map, int item)
            => map.View.FindViewById<MvxDefaultCourseMapLayout>(Resource.Id.courseMap).GetChildAt(item).FindViewById(Resource.Id.itemArea).PerformClick();

        [Fact]
        public async Task DefaultCourseMapShowsProgressOrdersTheKitAndGoesBack()
        {
            await AppHarness.StartNewUser();
            await AppHarness.OpenCourses("Crafts", "Paper Crafts");
            var map = await AppHarness.Shown<DefaultCourseMapFragment>();

            Assert.Equal("Welcome:open Paper Boat:locked Paper Plane:locked", States(map));
            // Started counts every activity this start opened. Comparing it later proves that
            // neither tapping the locked lesson nor going back opened a new activity.
            var started = AndroidHost.Started.Count;
            Tap(map, 1);
            map.View.FindViewById(Resource.Id.mapKitButton).PerformClick();
            Assert.Equal("https://www.example.com/shop/paper-kit", AppHarness.Sent);
            // The map's back button returns to the course list inside the same activity instead of
            // finishing it.
            map.View.FindViewById(Resource.Id.mapBackButton).PerformClick();

            await AppHarness.Shown<MainCoursesFragment>();
            Assert.Equal(started, AndroidHost.Started.Count);
        }

        /// <summary>
        /// Each skip from a lesson's intro page unlocks the next lesson. After two skips, Paper
        /// Plane is open and marked next. The same map fragment is checked again after each lesson
        /// screen closes, so the map must refresh itself when the user comes back.
        /// </summary>
        [Fact]
        public async Task TheCourseMapComesBackUpdatedWhenALessonIsSkippedOrCompletedOnItsLastPage()
        {
            await AppHarness.StartNewUser();
            await AppHarness.OpenCourses("Crafts", "Paper Crafts");
            var map = await AppHarness.Shown<DefaultCourseMapFragment>();

            for (var item = 0; item < 2; item++)
            {
                Tap(map, item);
                AppHarness.SwipeTo<LessonIntroFragment>(await AppHarness.LessonPages()).View.FindViewById(Resource.Id.skipButton).PerformClick();
                await AppHarness.Screen<MainViewActivity>();
            }
            Assert.Equal("Welcome:open Paper Boat:open Paper Plane:open,next", States(map));
            Tap(map, 2);
            var pager = await AppHarness.LessonPages();
            // Jumping to Count - 2 without animation places the congratulations page beside the
            // current one. It exists there, but it is not yet bound.
            pager.SetCurrentItem(pager.Adapter.Count - 2, false);
            var congratulations = (LessonCongratulationsFragment)((MvxViewPager.Droid.Adapters.MvxViewPagerFragmentAdapter)pager.Adapter).FragmentsInfo[^1].Fragment;
            Assert.Null(congratulations.ViewModel); // beside the last step, the page does not complete the lesson yet
            pager.SetCurrentItem(pager.Adapter.Count - 1, true);
            // Completion is saved after the swipe rather than at once, so the test waits on the
            // progress store before closing the page.
            await AppHarness.Until(() => AppHarness.Resolve<IUserProgressData>().IsLessonCompleted("lesson-plane"));
            congratulations.View.FindViewById(Resource.Id.congratulationsClose).PerformClick();

            await AppHarness.Screen<MainViewActivity>();
            // Paper Plane now shows done in place of next, with no lesson left to mark as next.
            Assert.Equal("Welcome:open Paper Boat:open Paper Plane:open,done", States(map));
        }

        /// <summary>
        /// A new user sees Garden Lab with its second place locked. The first place sits at its
        /// stored coordinates 120,200, and the locked place shows the res: sprout image.
        /// </summary>
        [Fact]
        public async Task DynamicCourseMapPlacesLessonsLocksTheSecondAndHoldsEachPlaceOnceAfterItsEmptyLessonsProjectsList()
        {
            await AppHarness.StartNewUser();
            await AppHarness.OpenMenuItem("Garden Lab");
            var map = await AppHarness.Shown<DynamicCourseMapFragment>();
            var places = map.View.FindViewById<MvxCoordinateLayout>(Resource.Id.coordinateLayout);
            var items = AppHarness.Children(places);
            (string, ViewStates)[] PlacesShown() => AppHarness.Children(places).Select(i => (i.FindViewById<TextView>(Resource.Id.mapLessonName).Text, i.FindViewById(Resource.Id.disabledIcon).Visibility)).ToArray();

            Assert.Equal(new[] { ("Plant Seeds", ViewStates.Gone), ("Watch It Sprout", ViewStates.Visible) }, PlacesShown());
            Assert.Equal("res:map_fresh_sprout", items[1].FindViewById<AppImageView>(Resource.Id.mapItemImage).ImageUrl);
            var place = (CoordinateLayout.LayoutParams)items[0].LayoutParameters;
            Assert.Equal((120, 200), (place.X, place.Y));
            var started = AndroidHost.Started.Count;
            // Tapping the locked place opens nothing, as the unchanged Started count shows.
            items[1].PerformClick();
            Assert.Equal(started, AndroidHost.Started.Count);
            items[0].PerformClick();
            var pager = await AppHarness.LessonPages();
            Assert.Equal("lesson-seeds", ((LessonActivity)AndroidHost.Current).ViewModel.LessonDefinitionId);
            // Skipping the camera step goes straight to the congratulations page, and that leads
            // to lesson-seeds being completed.
            AppHarness.SwipeTo<LessonCameraStepFragment>(pager).View.FindViewById(Resource.Id.LessonCameraStepSkipButton).PerformClick();
            var congratulations = await AppHarness.Shown<LessonCongratulationsFragment>();
            await AppHarness.Until(() => AppHarness.Resolve<IUserProgressData>().IsLessonCompleted("lesson-seeds"));
            congratulations.View.FindViewById(Resource.Id.congratulationsClose).PerformClick();

            // An Empty lesson's congratulations close on its projects list, whose close button goes back to the map.
            var projects = await AppHarness.Screen<ProjectListActivity>();
            var list = projects.FindViewById<ListView>(Resource.Id.projectsList);
            // The projects list fills after its screen resumes, so the test waits for rows before
            // reading the names.
            await AppHarness.Until(() => list.Adapter.Count > 0);
            Assert.Equal(new[] { "Lior" }, AppHarness.Texts(list, Resource.Id.projectUserName));
            projects.FindViewById(Resource.Id.projectsListClose).PerformClick();
            await AppHarness.Screen<MainViewActivity>();
            // Back on the map, the second place is no longer locked. There are still exactly two
            // places, so coming back did not add the places again.
            Assert.Equal(new[] { ("Plant Seeds", ViewStates.Gone), ("Watch It Sprout", ViewStates.Gone) }, PlacesShown());
            // Garden Lab was opened from the menu, so the map's back button returns to the main
            // menu rather than to a course list.
            map.View.FindViewById(Resource.Id.mapBackButton).PerformClick();

            await AppHarness.Shown<Belnenor.Android.Views.Menu.MainMenuFragment>();
        }

        /// <summary>
        /// Back on the first page asks before quitting. In this dialog the positive button keeps
        /// the app open and the negative button quits. The app is checked to be still resumed after
        /// the first answer, and every started activity to be destroyed after the second.
        /// </summary>
        [Fact]
        public async Task BackOnTheMainScreensFirstPageAsksBeforeQuittingTheApp()
        {
            await AppHarness.StartNewUser();
            var main = await AppHarness.Screen<MainViewActivity>();

            main.OnBackPressed();
            Assert.Equal("Are you sure you want to quit?", await AppHarness.Answer(DialogButtonType.Positive)); // "no"
            Assert.Equal("Resumed", main.LifecycleState);
            main.OnBackPressed();
            await AppHarness.Answer(DialogButtonType.Negative); // "yes"

            await AppHarness.Until(() => AndroidHost.Started.All(a => a.LifecycleState == "Destroyed"));
        }
    }
}
