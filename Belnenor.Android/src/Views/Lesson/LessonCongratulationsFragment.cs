using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using Android.Views;
using Belnenor.Android.General.TaskExecutor;
using Belnenor.Core.ViewModels;
using Belnenor.Models;
using MvvmCross.Platforms.Android.Binding.BindingContext;

namespace Belnenor.Android.Views.Lesson
{
    /// <summary>
    /// Congratulations page of LessonActivity's pager and of LessonCongratulationsActivity: once its
    /// host hands it the view model, it shows the XP earned, publishes the photo or video as a user
    /// project and completes the lesson. The layout's close button runs CloseCongratulationsScreen.
    /// </summary>
    public class LessonCongratulationsFragment : BaseFragment<CongratulationScreenViewModel>
    {
        private CancellationTokenSource cancellationTokenSource;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.fragment_congratulations, null);
        }

        public override void OnViewModelSet()
        {
            base.OnViewModelSet();
            // XP is read before completing, since a completed lesson shows none.
            ViewModel.LoadSkills();
            // A skipped camera step brings no media: nothing is published and the course map
            // shows no photo animation.
            ViewModel.PublishProjectSkip = string.IsNullOrEmpty(ViewModel.PhotoPath) && string.IsNullOrEmpty(ViewModel.VideoPath);

            cancellationTokenSource = TaskBuilder<bool>.From(Activity, PublishAndComplete)
                .SetChecker(result => result)
                .OnFail(null, true)
                .OnError(null, true)
                .Build()
                .Run();
        }

        /// <summary>
        /// Publishing needs the server, so it is left out in offline mode. A video is sent with the
        /// thumbnail that the approve screen wrote to PhotoPath.
        /// </summary>
        private async Task<bool> PublishAndComplete()
        {
            if (!ViewModel.PublishProjectSkip && !ViewModel.IsOfflineMode)
            {
                if (ViewModel.ResourceType == EResourceType.Video)
                {
                    await ViewModel.PublishUserProjectVideo(File.ReadAllBytes(ViewModel.PhotoPath), File.ReadAllBytes(ViewModel.VideoPath), ViewModel.Description);
                }
                else
                {
                    await ViewModel.PublishUserProject(File.ReadAllBytes(ViewModel.PhotoPath), ViewModel.Description);
                }
            }

            return await ViewModel.CompleteLesson();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            cancellationTokenSource?.Cancel();
            cancellationTokenSource = null;
        }
    }
}
