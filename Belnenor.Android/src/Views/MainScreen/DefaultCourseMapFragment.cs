/*
 * Shows the course map from DefaultCourseMapCollectionViewModel, reloading its items on every
 * resume and reporting the screen and the current course to analytics. When a resume follows an
 * earlier one and the view model reports a completed lesson, it suggests a kit, plays a delayed
 * congratulation animation unless the lesson was skipped, refreshes the data and clears both
 * flags.
 */
#region

using Belnenor.Android.General;
using Belnenor.Common;
using Belnenor.Core.ViewModels;
using MvvmCross;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System.Collections.Generic;
using System.Threading.Tasks;

#endregion

namespace Belnenor.Android.Views.MainScreen
{
	public class DefaultCourseMapFragment : CourseMapFragment<DefaultCourseMapCollectionViewModel>
	{
		private bool isInitialized;

        public override global::Android.Views.View? OnCreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup? container, global::Android.OS.Bundle? savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			// Reset here so that the first OnResume after a fresh view skips the completion
			// handling and only marks the fragment initialized.
			isInitialized = false;
            return this.BindingInflate(Resource.Layout.fragment_default_course_map, null);
		}

        public override void OnViewCreated(global::Android.Views.View view, global::Android.OS.Bundle? savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			IoCWrapper.Resolve<IAnalyticsServices>().TrackScreen("Map");
		}

		public override void OnResume()
		{
			base.OnResume();

			ViewModel.LoadCourseMapItems();

			var analyticsService = IoCWrapper.Resolve<IAnalyticsServices>();
			analyticsService.TrackEvent("Course Map",
				new Dictionary<object, object> {
					{ "Course Id", ViewModel.CurrentCourseId! },
					{ "Course Name", ViewModel.CourseTitle! }
				}!);

			// Only second and later resumes of the same view reach this, for example on returning
			// from a lesson.
			if (isInitialized && ViewModel.HasCompletedLesson)
			{
				SuggestCurrentLessonKit(ViewModel.GetKitSuggestion());


				if (!ViewModel.HasSkippedLesson)
				{
					SetAnimationView(ViewModel.IsIntroLesson);
					var congratsScreenDelay = 500;
					Task.Delay(congratsScreenDelay)
						.ContinueWith(t =>
						{

							// The Task.Delay continuation runs off the UI thread, so view work is
							// posted back through the activity; intro lessons get SetAnimationView
							// above but no congratulation animation here.
							Activity!.RunOnUiThread(() =>
							{
								if (!ViewModel.IsIntroLesson)
								{
									SetupAnimation(ViewModel.CurrentMapItemType);
									CongratsAnimation(ViewModel.CurrentLessonDefinitionId, ViewModel.IsIntroLesson);
								}
							});
						});
				}

				UpdateData();

				// Clearing both flags keeps the next resume from showing the suggestion and
				// animation again.
				ViewModel.HasCompletedLesson = false;
				ViewModel.HasSkippedLesson = false;
			}

			isInitialized = true;
		}

		public override void UpdateData()
		{
			ViewModel.UpdateData();
		}
	}
}
