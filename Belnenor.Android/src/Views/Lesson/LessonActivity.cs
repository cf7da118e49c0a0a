using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Android.App;
using Android.Content.PM;
using Android.OS;
using AndroidX.ViewPager.Widget;
using Belnenor.Android.General;
using Belnenor.Android.General.TaskExecutor;
using Belnenor.Android.Widgets.ViewPagerActiveFragment;
using Belnenor.Core.ViewModels.LessonsV2;
using Belnenor.Services.Managers;
using MvxViewPager.Droid.Adapters;

namespace Belnenor.Android.Views.Lesson
{
    /// <summary>
    /// The lesson: once LoadLesson has built its view models, one pager page each for the intro,
    /// the materials, every step (the camera step included), the featured projects and the
    /// congratulations, those that the lesson has, in that order. A lesson loaded online is kept for
    /// offline use. A failed load closes it. The time on each step page goes to the lesson's
    /// statistics; finishing the screen before its congratulations page reports the last step
    /// page shown as the step the lesson was left at.
    /// </summary>
    [Activity(ScreenOrientation = ScreenOrientation.Landscape, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class LessonActivity : BaseActivity<LessonViewModel>
    {
        private ViewPager pager;
        private MvxViewPagerFragmentAdapter adapter;
        private ViewPagerActiveFragmentController activeFragmentController;
        private CancellationTokenSource cancellationTokenSource;
        private IStatisticsManager statisticsManager;
        private readonly Stopwatch stepTime = new Stopwatch();
        private LessonBaseStepViewModel shownStep;
        private LessonBaseStepViewModel lastStep;
        private bool isCompleted;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_lesson);
            pager = FindViewById<ViewPager>(Resource.Id.lessonPager);
            statisticsManager = IoCWrapper.Resolve<IStatisticsManager>();

            cancellationTokenSource = TaskBuilder<bool>.From(this, ViewModel.LoadLesson)
                .SetChecker(result => result)
                .OnSuccess(() => { RunOnUiThread(InitPages); KeepForOffline(); })
                .OnFail(ViewModel.Close, true)
                .OnError(ViewModel.Close, true)
                .Build().Run();
        }

        // Fetches the lesson's content only when the stored copy is missing or older.
        private void KeepForOffline()
        {
            if (ViewModel.LessonIntroViewModel?.DownloadStatus != ELessonDownloadStatus.Downloaded)
                _ = ViewModel.OfflineManagerViewModel.DownloadLesson();
        }

        private void InitPages()
        {
            var pages = new List<FragmentInfo>();
            if (ViewModel.LessonIntroViewModel != null)
                pages.Add(new FragmentInfo(typeof(LessonIntroFragment), ViewModel.LessonIntroViewModel));
            if (ViewModel.LessonMaterialsViewModel != null)
                pages.Add(new FragmentInfo(typeof(LessonMaterialsFragment), ViewModel.LessonMaterialsViewModel));
            foreach (var step in ViewModel.LessonStepsViewModels)
                pages.Add(new FragmentInfo(step is LessonCameraStepViewModel ? typeof(LessonCameraStepFragment) : typeof(LessonStepFragment), step));
            if (ViewModel.ProjectsListViewModel != null)
                pages.Add(new FragmentInfo(typeof(ProjectsListFragment), ViewModel.ProjectsListViewModel));
            // The congratulations page completes the lesson as soon as it has its view model, so it
            // gets it when it is shown, not when the pager prepares it beside the last step.
            if (ViewModel.CongratulationsViewModel != null)
                pages.Add(new FragmentInfo(typeof(LessonCongratulationsFragment), null));

            adapter = new MvxViewPagerFragmentAdapter(this, SupportFragmentManager, pages);
            activeFragmentController = new ViewPagerActiveFragmentController(adapter);
            pager.Adapter = adapter;
            pager.PageSelected += (sender, e) => OnPageSelected(e.Position);
            OnPageSelected(0);
        }

        private void OnPageSelected(int position)
        {
            // The step page left gets its time before the congratulations page completes the lesson.
            AddShownStepTime();
            shownStep = adapter.FragmentsInfo[position].ViewModel as LessonBaseStepViewModel;
            lastStep = shownStep ?? lastStep;
            stepTime.Restart();
            activeFragmentController.OnPageSelected(position);
            if (adapter.GetItem(position) is LessonCongratulationsFragment congratulations && congratulations.ViewModel == null)
            {
                isCompleted = true;
                congratulations.ViewModel = ViewModel.CongratulationsViewModel;
            }
        }

        private void AddShownStepTime()
        {
            if (shownStep != null)
                statisticsManager.AddStepTime(shownStep.StepId, stepTime.Elapsed);
        }

        // A step page is timed only while the screen is in front.
        protected override void OnPause()
        {
            base.OnPause();
            stepTime.Stop();
        }

        protected override void OnResume()
        {
            base.OnResume();
            stepTime.Start();
        }

        public override void Finish()
        {
            if (!IsFinishing && !isCompleted && lastStep != null)
            {
                AddShownStepTime();
                _ = statisticsManager.ReportLessonQuit(lastStep.StepId);
            }
            base.Finish();
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            cancellationTokenSource?.Cancel();
            cancellationTokenSource = null;
        }
    }
}
