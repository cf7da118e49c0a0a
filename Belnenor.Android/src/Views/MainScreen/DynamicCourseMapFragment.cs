/*
 * Lays out the course map by placing each item view at its own X and Y in an MvxCoordinateLayout,
 * sized from map units to the content_width dimension. Every resume reloads the items, rebuilds
 * the layout and all item views, and logs analytics. Later resumes that follow a completed lesson
 * also suggest a kit, run a delayed congratulation animation unless the lesson was skipped, and
 * clear the view model's flags. scaleRatio is shared state: InitCoordinateLayout sets it before
 * item widths and the background size are computed from it.
 */
#region

using Android.Graphics.Drawables;
using Android.Widget;
using Belnenor.Android.General;
using Belnenor.Android.Widgets.Mvx;
using Belnenor.Common;
using Belnenor.Core.ViewModels;
using Belnenor.Services.Extensions;
using MvvmCross;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using System.Collections.Generic;
using System.Threading.Tasks;
using static Android.Views.ViewGroup;

#endregion

namespace Belnenor.Android.Views.MainScreen
{
	public class DynamicCourseMapFragment : CourseMapFragment<DynamicCourseMapCollectionViewModel>
	{
		/// <summary>
		/// Width of the map in map units; scaleRatio is the pixel width of content_width divided by
		/// this value.
		/// </summary>
		private int contentWidth = 724;
		private MvxCoordinateLayout coordinateLayout = null!;
		private Widgets.LoadingSpinner loadingSpinner = null!;
		/// <summary>
		/// Stays 1 until InitCoordinateLayout runs at the first resume.
		/// </summary>
		private double scaleRatio = 1f;
		private AppImageView backgroundImageView = null!;
		private bool isInitialized;

        public override global::Android.Views.View? OnCreateView(global::Android.Views.LayoutInflater inflater, global::Android.Views.ViewGroup? container, global::Android.OS.Bundle? savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);
			isInitialized = false;
            return this.BindingInflate(Resource.Layout.fragment_dynamic_course_map, null);
			
		}

        public override void OnViewCreated(global::Android.Views.View view, global::Android.OS.Bundle? savedInstanceState)
		{
			base.OnViewCreated(view, savedInstanceState);

			loadingSpinner = new Widgets.LoadingSpinner(view);

			backgroundImageView = view.FindViewById<AppImageView>(Resource.Id.mapBackground);
			coordinateLayout = view.FindViewById<MvxCoordinateLayout>(Resource.Id.coordinateLayout);

			IoCWrapper.Resolve<IAnalyticsServices>().TrackScreen("Map");
		}

		public override void OnResume()
		{
			base.OnResume();

			ViewModel.LoadCourseMapItems();

			// Runs after LoadCourseMapItems and reads CourseItems and MapHeight from the view
			// model, so the map is rebuilt on every resume.
			ShowLessons();

			var analyticsService = IoCWrapper.Resolve<IAnalyticsServices>();
			analyticsService.TrackEvent("Course Map",
				new Dictionary<object, object> {
					{ "Course Id", ViewModel.CurrentCourseId! },
					{ "Course Name", ViewModel.CourseTitle! }
				}!);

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

							// Activity is checked with ?. here, so the post is skipped if the
							// fragment is no longer attached after the delay; intro lessons also
							// reach CongratsAnimation, with IsIntroLesson passed in.
							Activity?.RunOnUiThread(() =>
							{
								CongratsAnimation(ViewModel.CurrentLessonDefinitionId, ViewModel.IsIntroLesson);
							});
						});
				}

				UpdateData();

				ViewModel.HasCompletedLesson = false;
				ViewModel.HasSkippedLesson = false;
			}

			isInitialized = true;
		}

		public override void UpdateData()
		{
			ViewModel.UpdateData();
		}

		/// <summary>
		/// Sizes the background to its drawable's intrinsic size times scaleRatio, e.g. a
		/// 1448-pixel-wide drawable at ratio 0.5 becomes 724 wide; nothing happens without a view
		/// or drawable.
		/// </summary>
		private void InvalidateBackgroundImageSize()
		{

			if (backgroundImageView != null && backgroundImageView.Drawable != null)
			{
				var layoutParams = backgroundImageView.LayoutParameters;

				var drawable = backgroundImageView.Drawable;
				layoutParams.Width = UIHelper.ConvertToInt(drawable.IntrinsicWidth * scaleRatio);
				layoutParams.Height = UIHelper.ConvertToInt(drawable.IntrinsicHeight * scaleRatio);

				backgroundImageView.LayoutParameters = layoutParams;
			}
		}

		private void InitCoordinateLayout()
		{

			// Example: content_width of 362 px gives scaleRatio 362 / 724 = 0.5; a MapHeight of
			// 2000 gives a 1000 px layout height, and SystemWidth and SystemHeight become 724 and
			// 2000, the same size back in map units.
			var layoutWidth = UIHelper.ConvertToInt(Resources!.GetDimension(Resource.Dimension.content_width));

			scaleRatio = (1.0 * layoutWidth) / contentWidth;

			var layoutHeight = UIHelper.ConvertToInt(ViewModel.MapHeight * scaleRatio);

			coordinateLayout.SystemWidth = UIHelper.ConvertToInt(layoutWidth / scaleRatio);
			coordinateLayout.SystemHeight = UIHelper.ConvertToInt(layoutHeight / scaleRatio);

			// RelativeLayout parameters center the map horizontally at the computed pixel size.
			var layoutParams = new RelativeLayout.LayoutParams(layoutWidth, layoutHeight);
			layoutParams.AddRule(LayoutRules.CenterHorizontal);

			coordinateLayout.LayoutParameters = layoutParams;
		}

		private void ShowLessons()
		{
			InitCoordinateLayout();
			// Clearing first keeps repeated resumes from stacking duplicate item views.
			coordinateLayout.RemoveAllViews();

			foreach (var item in ViewModel.CourseItems)
			{
				var itemView = coordinateLayout.Add(item, item.X, item.Y);
				SetCustomCellWidth(item, itemView);
			}
		}

		/// <summary>
		/// Only DynamicCourseMapItemViewModel items with a positive LessonMapWidth get a width,
		/// scaled by scaleRatio and then passed through UIHelper.ToPixels; all other items keep the
		/// width given by the layout's Add.
		/// </summary>
		private void SetCustomCellWidth(DynamicCourseMapItemBaseViewModel item, global::Android.Views.View view)
		{
			if (item is DynamicCourseMapItemViewModel)
			{
				int width = (item as DynamicCourseMapItemViewModel)!.LessonMapWidth;

				if (width > 0)
				{
					var layoutParams = view.LayoutParameters;
					layoutParams.Width = UIHelper.ToPixels(Resources, UIHelper.ConvertToInt(width * scaleRatio));
					view.LayoutParameters = layoutParams;
				}
			}
		}
	}
}
