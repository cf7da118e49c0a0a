/*
 * Shows the project list as a landscape activity. OnCreate inflates the fragment's layout and
 * shows its loading overlay. OnResume starts loading the user's projects through the task builder,
 * and OnPause cancels that run. The token source returned by Run is the only shared state: it is
 * set on resume and cleared on pause, so each resume starts a fresh load.
 */
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.Views;
using Android.Widget;
using Belnenor.Core.ViewModels.LessonsV2;

namespace Belnenor.Android.Views.Lesson;

[Activity(
    ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation |
                           global::Android.Content.PM.ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize,
    ScreenOrientation = ScreenOrientation.Landscape)]
public class ProjectListActivity : BaseActivity<ProjectsListScreenViewModel>
{
    private CancellationTokenSource cancellationTokenSource;

    protected override void OnCreate(global::Android.OS.Bundle savedInstanceState)
    {
        base.OnCreate(savedInstanceState);
        SetContentView(Resource.Layout.fragment_project_list);
        InitViews();
    }

    private void InitViews()
    {
        var layout = FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
        // Nothing in this class hides the overlay again once it is shown.
        layout.Visibility = ViewStates.Visible;
    }

    // Loads the projects as ProjectsListFragment does; a failed load closes the screen.
    protected override void OnResume()
    {
        base.OnResume();
        cancellationTokenSource = Belnenor.Android.General.TaskExecutor.TaskBuilder<bool>.From(this, () => ViewModel.LoadUserProjects())
            .SetChecker(result => result)
            .OnError(Finish, true)
            .OnFail(Finish, true)
            .Build()
            .Run();
    }

    protected override void OnPause()
    {
        base.OnPause();
        // The null check covers a pause with no stored source, such as a second pause with no
        // resume between.
        cancellationTokenSource?.Cancel();
        cancellationTokenSource = null;
    }
}
