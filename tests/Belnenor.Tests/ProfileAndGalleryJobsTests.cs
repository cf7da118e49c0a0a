using System;
using System.Linq;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.Core;
using Belnenor.Core.Data;
using Belnenor.Core.ViewModels;
using Belnenor.Core.ViewModels.LessonsV2;
using Belnenor.DataApi.Services;
using Belnenor.Android.Extensions;
using Belnenor.Models;
using Belnenor.Services.General.DeepLinking;
using Belnenor.Services.General.DeepLinking.Consumers;
using Belnenor.Services.Managers;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Belnenor.Android;
using Belnenor.Android.Views;
using Belnenor.Android.Views.Lesson;
using Belnenor.Android.Views.MainScreen;
using Belnenor.Android.Views.Menu.UserProfile;
using Xunit;
using Resource = Belnenor.Android.Resource;

namespace Belnenor.Tests
{
    [Collection("Mvx")]
    public class ProfileAndGalleryJobsTests
    {
        static Task<(RecordingPresenter Presenter, string Email)> StartNewUser(string groupCode = "MAKERS1") => AppHarness.StartNewUser(groupCode);

        [Fact]
        public async Task GalleriesShowFeaturedOwnAndPeerProjectsAndOpenOne()
        {
            var presenter = await AppHarness.StartLoggedIn("dana@example.com", "dana1234");
            var (_, pager, pages) = await AppHarness.LessonFromTheMenu("Paper Boat");
            var featured = AppHarness.PageOf<ProjectsListFragment>(pager, pages).View;
            await AppHarness.Until(() => featured.FindViewById(Resource.Id.loadingLayout).Visibility == ViewStates.Gone ? featured : null);
            var list = featured.FindViewById<ListView>(Resource.Id.projectsList);
            Assert.Equal(new[] { "Omer", "Dana" }, AppHarness.Texts(list, Resource.Id.projectUserName));
            Assert.Equal("project_omer_boat_thumb.jpg", AppHarness.Rows(list)[0].FindViewById<AppImageView>(Resource.Id.projectImage).ImageUrl);
            AppHarness.Rows(list)[1].PerformClick();
            var project = presenter.Last<UserProjectViewModel>();
            await AppHarness.Loaded(project);
            Assert.Equal("user-dana", project.UserProjectUserId);

            AndroidHost.Current.OnBackPressed(); // the project
            AndroidHost.Current.OnBackPressed(); // the lesson

            var peers = (await AppHarness.SideMenuPage<PeerProjectsFragment>()).View;
            var gallery = peers.FindViewById<ListView>(Resource.Id.galleryList);
            string[] Shown() => AppHarness.Rows(gallery).Select(r => r.FindViewById<AppImageView>(Resource.Id.mainImageView).ImageUrl).ToArray();
            await AppHarness.Until(() => gallery.Adapter.Count > 0 ? gallery : null);
            Assert.Equal(new[] { "project_noa_boat_thumb.jpg", "project_omer_boat_thumb.jpg" }, Shown());
            var avatars = peers.FindViewById<ViewGroup>(Resource.Id.peersList);
            Enumerable.Range(0, avatars.ChildCount).Select(avatars.GetChildAt).Single(a => a.FindViewById<AppImageView>(Resource.Id.peerImage).ImageUrl == "avatar_omer.jpg").PerformClick();
            Assert.Equal(new[] { "project_omer_boat_thumb.jpg" }, Shown());
        }

        [Fact]
        public async Task ReplacePeerPutsANewPeerInTheCellAndTheStoreAndDropsTheOldPeersProjects()
        {
            await StartNewUser();
            var gallery = AppHarness.Construct<PeerProjectsViewModel>();
            Assert.True(await gallery.LoadPeersProjects());
            Assert.Contains(gallery.Projects, p => p.UserId == "user-omer");
            var screen = AppHarness.Construct<PeerScreenViewModel>();
            Assert.Null(screen.Peers.Last().Id);

            Assert.Equal(EPeersError.NoError, await screen.ReplacePeer("user-omer"));

            var cell = screen.Peers.Single(p => p.Id != null && !new[] { "user-dana", "user-noa" }.Contains(p.Id));
            Assert.NotEqual("user-omer", cell.Id);
            Assert.False(cell.IsLoading);
            Assert.Contains(AppHarness.Resolve<IUserData>().GetUserPeers(), p => p.Id == cell.Id);
            Assert.DoesNotContain(AppHarness.Resolve<IUserProjectsData>().GetPeersProjects(), p => p.UserId == "user-omer");
            Assert.Equal(EPeersError.PeerNotFound, await screen.ReplacePeer("user-nobody"));
        }

        [Fact]
        public async Task AQuestionWithAnImageIsStoredOnceWithItsLessonAndAnEmptyOneIsRefused()
        {
            var presenter = await AppHarness.StartLoggedIn("dana@example.com", "dana1234");
            AppHarness.Construct<MainScreenViewModel>().ShowProject("lesson-boat");
            var question = presenter.Last<LessonViewModel>().UserQuestionViewModel;
            var text = "How wet can the paper get? " + Guid.NewGuid();
            var image = Guid.NewGuid().ToByteArray();

            Assert.True(await question.PostUserQuestion(2, question.UserEmail, text, image));

            var kept = Assert.Single(AppHarness.Server.Questions, q => q.Text == text);
            Assert.Equal(("user-dana", "lesson-boat", "lv-boat-1", 2, "dana@example.com"), (kept.UserId, kept.LessonDefinitionId, kept.LessonVersionId, kept.LessonStepId, kept.Email));
            Assert.Single(AppHarness.Server.Files.Values, f => f.Data.SequenceEqual(image));
            Assert.EndsWith(AppHarness.Server.Files.Single(f => f.Value.Data.SequenceEqual(image)).Key, kept.ImageUrl);
            Assert.False(await question.PostUserQuestion(2, question.UserEmail, " ", image));
        }

        [Fact]
        public async Task SetReminderReportsWhetherTheServerSetIt()
        {
            await AppHarness.StartLoggedIn("dana@example.com", "dana1234");
            AppHarness.Construct<MainScreenViewModel>().ShowProject("lesson-boat");
            var reminder = AppHarness.Construct<ViewWithReminderModel>();

            Assert.True(await reminder.SetReminder(reminder.Reminders[1].ReminderDefinitionId));

            var kept = Assert.Single(AppHarness.Server.Reminders, r => r.UserId == "user-dana" && r.LessonDefinitionId == "lesson-boat");
            Assert.Equal(2, kept.ReminderDefinitionId);
            Assert.InRange(kept.Due - DateTime.UtcNow, TimeSpan.FromHours(47), TimeSpan.FromHours(48));
            Assert.False(await reminder.SetReminder(99));
        }

        [Fact]
        public async Task BillingAnswersUnpaidSoTheCourseStaysLockedAndOnlyAKnownProductIsRecorded()
        {
            var (_, email) = await StartNewUser();
            var main = AppHarness.Construct<MainScreenViewModel>();
            var courses = AppHarness.Construct<MainCoursesViewModel>();
            courses.Load();
            courses.Filter("nav-crafts");
            var robots = courses.Items.OfType<NavigationItemViewModel>().Single(i => i.CourseId == "course-robots");
            Assert.True(robots.IsAccessRequired);

            Assert.NotEqual(0, (await AppHarness.Resolve<IPurchaseService>().VerifyAppleReceipt(main.GetCourseProductId("course-robots"))).Error);

            Assert.True(robots.IsAccessRequired);
            Assert.Empty(AppHarness.Server.Users.Single(u => u.Email == email).PurchasedCourses);
            Assert.Equal(string.Empty, main.PurchaseCourseByProductId("kit.paper"));
            Assert.True(robots.IsAccessRequired);
            // What the app records once a store has confirmed the product.
            Assert.Equal("course-robots", main.PurchaseCourseByProductId("robots.course"));
            Assert.False(robots.IsAccessRequired);
        }

        /// <summary>Opens the main screen with a link as its intent's data, as Android hands a link to the app.</summary>
        static Activity OpenLink(string link)
        {
            AndroidHost.StartActivity(Application.Context, new Intent(Application.Context, typeof(MainViewActivity)) { Data = global::Android.Net.Uri.Parse(link) });
            return AndroidHost.Current;
        }

        static Task<string> CommentOf(UserProjectActivity project) => AppHarness.Until(() =>
            project.SupportFragmentManager.Fragments.OfType<UserProjectCommentsListFragment>().SingleOrDefault()?.View.FindViewById<EditText>(Resource.Id.comment_edittext).Text);

        [Fact]
        public async Task AProjectLinkOpensTheLessonAndAUserProjectLinkOpensTheProjectWithItsComment()
        {
            await AppHarness.StartLoggedIn("dana@example.com", "dana1234");
            var links = AppHarness.Resolve<IDeepLinkService>();

            var lesson = Assert.IsType<LessonActivity>(OpenLink("projectid=lesson-boat|ignored"));
            Assert.Equal("lesson-boat", lesson.ViewModel.LessonDefinitionId);
            Assert.Equal("lv-boat-1", AppHarness.Resolve<IUserState>().CurrentLessonId);
            Assert.Null(links.GetConsumer<ProjectDeepLinkConsumer>());

            var project = Assert.IsType<UserProjectActivity>(OpenLink("userprojectid=project-omer-boat|Nice boat!"));
            Assert.Equal("Nice boat!", await CommentOf(project));
            Assert.Equal("user-omer", project.ViewModel.UserProjectUserId);
            Assert.Null(links.GetConsumer<UserProjectDeepLinkConsumer>());
            Assert.IsType<MainViewActivity>(OpenLink("courseid=course-paper"));
            Assert.Equal(string.Empty, await CommentOf(Assert.IsType<UserProjectActivity>(OpenLink("userprojectid=project-dana-boat"))));
        }
    }
}
