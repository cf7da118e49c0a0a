/*
 * Shows a navigable course list of group entries, courses and shop banners, bound through
 * CustomCoursesAdapter. Taps go through ItemSelectedCommand: groups filter the list, courses open
 * through the view model, possibly after an access-code dialog, and banners open their URL. Before
 * each filter change the scroll position is stored under the current NavigationFilter and restored
 * for the new one. Course opening runs through TaskExecutor, whose CancellationTokenSource is kept
 * in a field and cancelled in OnStop; after a successful open, a kit is suggested at most once per
 * course.
 */
#region

using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Belnenor.Android.Extensions;
using Belnenor.Android.General;
using Belnenor.Common;
using Belnenor.Core;
using Belnenor.Core.ViewModels;
using Belnenor.Models;
using Belnenor.Services.Extensions;
using MvvmCross;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Commands;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.Views;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Uri = Android.Net.Uri;

#endregion

namespace Belnenor.Android.Views.MainScreen
{
	public class MainCoursesFragment : BaseFragment<MainCoursesViewModel>
	{
		private MvxListView listView = null!;
		private Widgets.LoadingSpinner loadingSpinner = null!;
		private LinearLayout backButton = null!;
		/// <summary>
		/// Holds the source from the most recent TaskExecutor run; each course load or code
		/// submission replaces it, and OnStop cancels and drops it.
		/// </summary>
		private CancellationTokenSource cancellationTokenSource = null!;
		private ICommand itemSelectedCommand = null!;
		private NavigationItemViewModel selectedCourseViewModel = null!;
		/// <summary>
		/// Maps a NavigationFilter to the first visible position and the pixel offset of the first
		/// row below the list's top padding.
		/// </summary>
		private Dictionary<string, Tuple<int, int>> scrollOffsets = null!;
		private IAnalyticsServices analyticsService = null!;
		private IUserSettingsProvider? userSettingsProvider;

		public override void OnCreate(Bundle? savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			userSettingsProvider = IoCWrapper.Resolve<IUserSettingsProvider>();
			analyticsService = IoCWrapper.Resolve<IAnalyticsServices>();
			scrollOffsets = new Dictionary<string, Tuple<int, int>>();
		}

		public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			base.OnCreateView(inflater, container, savedInstanceState);

            return this.BindingInflate(Resource.Layout.fragment_courses, null);
		}

        public override void OnViewCreated(global::Android.Views.View view, Bundle? savedInstanceState)
		{
			// ViewModel may be null here; then both Load and the back button setup are skipped,
			// leaving the button at its layout visibility.
			if (ViewModel != null)
			{
				ViewModel.Load();
			}

			base.OnViewCreated(view, savedInstanceState);
			listView = view.FindViewById<MvxListView>(Resource.Id.listView);
			backButton = view.FindViewById<LinearLayout>(Resource.Id.backButton);
			// The custom adapter picks a row template by item type; taps are routed to
			// ItemSelectedCommand.
			listView.Adapter = new CustomCoursesAdapter(Activity!.BaseContext, (IMvxAndroidBindingContext)BindingContext);
			listView.ItemClick = ItemSelectedCommand;

			loadingSpinner = new Widgets.LoadingSpinner(view);

			backButton.Click += BackButton_Click;

			if (ViewModel != null)
			{
				ChangeBackButtonStatus();
			}

			analyticsService.TrackScreen("Courses");

			analyticsService.TrackEvent("Open Courses");
		}

		public override void OnDestroyView()
		{
			base.OnDestroyView();

			backButton.Click -= BackButton_Click;
			// Runs the settings save off the UI thread, turning ShowServerAnimation off whenever
			// the view is destroyed.
			Task.Run(() => UpdateSettings());
		}

		public override void OnStop()
		{
			base.OnStop();
			cancellationTokenSource?.Cancel();
			cancellationTokenSource = null!;
		}
		public ICommand ItemSelectedCommand
		{
			get
			{
				// Created once and reused; items that are neither navigation items nor shop
				// banners are ignored.
				itemSelectedCommand ??= new MvxCommand<object>(
					item =>
					{
						if (item is NavigationItemViewModel)
						{
							ItemSelected(item as NavigationItemViewModel);
						}

						if (item is ShopBannerViewModel)
						{
							ItemSelected(item as ShopBannerViewModel);
						}

					});

				return itemSelectedCommand;
			}
		}

		private void BackButton_Click(object? sender, EventArgs e)
		{
			// At the top level with a main menu, back closes the view model, and the steps below
			// still run afterwards.
			if (ViewModel.IsMainMenuAvailable && ViewModel.IsTopLevel)
			{
				ViewModel.Close();
			}


			SaveListPosition();
			ViewModel.FilterByTopLevel();

			// The selection follows the view model's current navigation item so later access
			// checks and kit suggestions use it.
			selectedCourseViewModel = ViewModel.CurrentNavigationItem;
			ChangeBackButtonStatus();
			RestoreListPosition();
		}

		public void ItemSelected(NavigationItemViewModel viewModel)
		{
			// Coming-soon and unavailable items are ignored entirely, without changing the
			// selection.
			if (!viewModel.IsComingSoon && viewModel.IsAvailable)
			{
				selectedCourseViewModel = viewModel;

				if (viewModel.IsAccessRequired)
				{
					RequestAccessCode();
					return;
				}

				// An empty CourseId marks a group: the current position is saved under the old
				// filter, the list is filtered by the group Id, and the position saved for that
				// filter is restored, or the list jumps to the top.
				if (string.IsNullOrEmpty(selectedCourseViewModel.CourseId))
				{
					SaveListPosition();
					backButton.Visibility = ViewStates.Visible;
					ViewModel.Filter(selectedCourseViewModel.Id!);
					RestoreListPosition();
				}
				else
				{
					SaveListPosition();
					LoadCourse();
				}
			}
		}

        public void ItemSelected(ShopBannerViewModel viewModel)
        {
            // Banners with an empty ShopUrl do nothing; the click is reported only after the
            // browser intent is started.
            if (!string.IsNullOrEmpty(viewModel.ShopUrl))
            {
                var uri = Uri.Parse(viewModel.ShopUrl);

                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
                viewModel.ReportClick();
            }
        }

        private void RequestAccessCode()
		{
			var builder = new global::Android.App.AlertDialog.Builder(Activity!);
            var view = Activity.BindingInflate(Resource.Layout.view_input, (ViewGroup)View, false)!;
			var userInput = (EditText)view.FindViewById(Resource.Id.userInput)!;

			builder.SetTitle(ViewModel.GetText("enterCodeText"));
			builder.SetView(view);

			builder.SetPositiveButton(ViewModel.GetText("ok"), (sender, e) =>
			{
				HideKeyboard(userInput);
			    // The checker uses the returned bool as the result: true calls LoadCourse, which
			    // starts the spinner and opens the course; false stops the spinner and shows the
			    // incorrect-code alert; an error only stops the spinner.
			    cancellationTokenSource = Belnenor.Android.General.TaskExecutor.TaskBuilder<bool>
					.From(Activity, () => ViewModel.OpenCourseWithAccessCode(selectedCourseViewModel.CourseId, userInput.Text))
					.SetChecker(result => result)
					.OnSuccess(() => LoadCourse())
					.OnFail(() => OnIncorrectAccessCode(), false)
					.OnError(() => StopSpinner(), true)
					.Build().Run();
			});

			// The buy-kit button is added only when the course has a purchase URL.
			if (!string.IsNullOrEmpty(selectedCourseViewModel.CourseAccessBuyKitUrl))
			{
				builder.SetNeutralButton(ViewModel.GetText("buyKitToAccess"), (sender, e) =>
				{
					HideKeyboard(userInput);
					var uri = Uri.Parse(selectedCourseViewModel.CourseAccessBuyKitUrl);

					var intent = new Intent(Intent.ActionView, uri);
					StartActivity(intent);
				});
			}

			builder.SetNegativeButton(ViewModel.GetText("cancel"), (sender, e) =>
			{
				HideKeyboard(userInput);
			});

			builder.Show();

			// Focus and the keyboard are requested after Show so the dialog's input is ready for
			// typing.
			userInput.RequestFocus();
			ShowKeyboard(userInput);
		}

		private void OnIncorrectAccessCode()
		{
			StopSpinner();
			this.ShowErrorAlert(ViewModel.GetText("enteredCodeIsIncorrect"), null);
		}

		private void LoadCourse()
		{
			loadingSpinner.Start();
		    cancellationTokenSource = Belnenor.Android.General.TaskExecutor.TaskBuilder<bool>
				.From(Activity, () => ViewModel.OpenCourse(selectedCourseViewModel.CourseId))
				.SetChecker(result => result)
				.OnSuccess(OnSuccessOpenLesson)
				.OnFail(() => StopSpinner(), true)
				.OnError(() => StopSpinner(), true)
				.Build().Run();
		}

		public void OnSuccessOpenLesson()
		{
			SuggestCourseKit();
			StopSpinner();
		}

		private void ChangeBackButtonStatus()
		{
			// The back button is hidden only at the empty filter with no main menu; any other
			// filter, including null, shows it.
			if (ViewModel.NavigationFilter == string.Empty && !ViewModel.IsMainMenuAvailable)
			{
				backButton.Visibility = ViewStates.Gone;
			}
			else
			{
				backButton.Visibility = ViewStates.Visible;
			}
		}

		private void SaveListPosition()
		{
			// Example: with row 5 first visible and its top at 30 px under 10 px of padding, (5,
			// 20) is stored and later passed to SetSelectionFromTop.
			if (ViewModel.NavigationFilter != null)
			{
				var firstVisiblePosition = listView.FirstVisiblePosition;

				var startView = listView.GetChildAt(0);
				var offset = startView == null ? 0
					: startView.Top - listView.PaddingTop;

				scrollOffsets[ViewModel.NavigationFilter] = new Tuple<int, int>(firstVisiblePosition, offset);
			}
		}

		private void RestoreListPosition()
		{
			if (scrollOffsets.ContainsKey(ViewModel.NavigationFilter))
			{
				listView.SetSelectionFromTop(scrollOffsets[ViewModel.NavigationFilter].Item1, scrollOffsets[ViewModel.NavigationFilter].Item2);
			}
			else
			{
				listView.SetSelection(0);
			}
		}

		private void SuggestCourseKit()
		{
			KitSuggestion suggestedKit = ViewModel.GetCourseKitSuggestion();

			if (suggestedKit != null)
			{
				// The setting is read as a string dictionary keyed by course id.
				var suggestedCourses = userSettingsProvider!.LoadSetting(EUserSetting.CourseKitSuggested).ToStringDictionary();

				// CourseKitSuggested records each course once, so a kit is suggested at most once
				// per course.
				if (!suggestedCourses.ContainsKey(selectedCourseViewModel.CourseId))
				{
					suggestedCourses[selectedCourseViewModel.CourseId] = Convert.ToString(true);
					userSettingsProvider!.SaveSetting(EUserSetting.CourseKitSuggested, suggestedCourses.ToStringDictionary());
					userSettingsProvider!.SaveSettings();
					Activity!.SuggestKit(suggestedKit, 2000, EShopKitOpenType.CourseSuggestion);
				}
			}
		}

		public void StopSpinner()
		{
			loadingSpinner.Stop();
		}

		private void UpdateSettings()
		{
			userSettingsProvider!.SaveSetting(EUserSetting.ShowServerAnimation, Convert.ToString(false));
			userSettingsProvider!.SaveSettings();
		}

		private void ShowKeyboard(EditText userInput)
		{
			userInput.RequestFocus();

            // Returns quietly when there is no activity or the service is not an
            // InputMethodManager; HideKeyboard does the same.
            if (Activity?.GetSystemService(global::Android.Content.Context.InputMethodService) is not InputMethodManager inputMethodManager)
				return;

			inputMethodManager.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.None);
		}

		private void HideKeyboard(EditText userInput)
		{
            if (Activity?.GetSystemService(global::Android.Content.Context.InputMethodService) is not InputMethodManager inputMethodManager)
				return;

			inputMethodManager.HideSoftInputFromWindow(userInput.WindowToken, HideSoftInputFlags.None);
		}
	}

	/// <summary>
	/// Reports two view types, 0 for CourseViewModel rows and 1 for everything else, so the list
	/// only recycles rows between items of the same type.
	/// </summary>
	public class CustomCoursesAdapter : MvxAdapter
    {
		public CustomCoursesAdapter(Context context, IMvxAndroidBindingContext bindingContext) : base(context, bindingContext)
		{
		}

		public override int GetItemViewType(int position)
		{
			var rawItem = GetRawItem(position);

			return rawItem is CourseViewModel ? 0 : 1;
		}

		public override int ViewTypeCount => 2;

        protected override global::Android.Views.View GetBindableView(global::Android.Views.View? convertView, object dataContext, ViewGroup? parent, int templateId)
		{
			// Navigation items and shop banners get their own templates; any other item keeps the
			// templateId passed in.
			if (dataContext is NavigationItemViewModel)
			{
				templateId = Resource.Layout.view_mainscreen_courselist_item;

				if (convertView != null)
				{
					var viewModel = dataContext as NavigationItemViewModel;

					var backgroundImage = convertView.FindViewById<AppImageView>(Resource.Id.backgroundImage);

					// A recycled row whose image URL differs has its bitmap and drawable cleared
					// before the new URL is set; the same URL leaves the image as it is.
					if (backgroundImage != null && backgroundImage.ImageUrl != viewModel!.BackgroundImageUrl)
					{
						backgroundImage.SetImageBitmap(null);
						backgroundImage.SetImageDrawable(null);
						backgroundImage.ImageUrl = viewModel!.BackgroundImageUrl;
					}
				}
			}
			else if (dataContext is ShopBannerViewModel)
			{
				templateId = Resource.Layout.view_mainscreen_shopbanner_item;
			}

            return base.GetBindableView(convertView, dataContext, parent, templateId);
		}
	}
}
