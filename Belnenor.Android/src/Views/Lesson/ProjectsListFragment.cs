/*
 * Hosts the project list as an MvvmCross fragment. It inflates the layout with bindings, shows the
 * loading overlay and loads the user's projects each time the fragment resumes. A load that errors
 * or fails finishes the host activity, not just the fragment. OnPause cancels the pending load
 * through the token source from Run and clears it.
 */
using System.Threading;
using Android.OS;
using Android.Views;
using Android.Widget;
using Belnenor.Android.General;
using Belnenor.Core.ViewModels;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Belnenor.Android.Views.Lesson;

public class ProjectsListFragment : BaseFragment<ProjectsListViewModel>
{
    private CancellationTokenSource cancellationTokenSource;

    public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
    {
        base.OnCreateView(inflater, container, savedInstanceState);
        // A null root means the inflated view is not attached here; it is returned so the
        // framework can add it to the container.
        return this.BindingInflate(Resource.Layout.fragment_project_list, null);
    }

    public override void OnViewCreated(View view, Bundle savedInstanceState)
    {
        base.OnViewCreated(view, savedInstanceState);
        var layout = view.FindViewById<RelativeLayout>(Resource.Id.loadingLayout);
        layout.Visibility = ViewStates.Visible;
    }

    public override void OnResume()
    {
        base.OnResume();

        cancellationTokenSource = Belnenor.Android.General.TaskExecutor.TaskBuilder<bool>.From(Activity,
                () => ViewModel.LoadUserProjects())
            .SetChecker(result => result)
            .OnError(Close, true)
            .OnFail(Close, true)
            .Build()
            .Run();
    }

    public override void OnPause()
    {
        base.OnPause();
        cancellationTokenSource?.Cancel();
        cancellationTokenSource = null;
    }


    /// <summary>
    /// Finishing the activity removes this fragment along with it.
    /// </summary>
    private void Close()
    {
        Activity.Finish();
    }
}
