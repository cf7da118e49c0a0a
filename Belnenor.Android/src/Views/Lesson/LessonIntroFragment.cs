/*
 * Shows a lesson intro page with pinch zoom and a skip action. Its texts, groups and buttons sit
 * on a CoordinateLayout at design-unit positions, and sizes are multiplied by the layout's
 * ScaleRatio to get pixels. Layout is done in global-layout callbacks. The first pass only resizes
 * the texts and starts the ZoomScaleDetector. The second pass places the groups from view-model or
 * default points and resizes again, and later passes do nothing. A hand guide animation is shown a
 * limited number of times, counted in user settings. Skip runs ViewModel.SkipLesson through
 * TaskBuilder and finishes the activity on success, and the kit button opens a shop popup.
 */
using Belnenor.Android.Widgets;
using Belnenor.Android.Widgets.Lesson;
using Belnenor.Common;
using Belnenor.Core.ViewModels;
using Belnenor.Models;
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Views.Animations;
using Belnenor.Android.General;
using Belnenor.Android.Extensions;
using Belnenor.Android.Widgets.SlidingPopup;
using View = Android.Views.View;
using Point = Belnenor.Models.Point;
using static Android.Views.View;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Belnenor.Android.Views.Lesson
{
    public class LessonIntroFragment : BaseFragment<LessonIntroViewModel>, ViewTreeObserver.IOnGlobalLayoutListener, IOnTouchListener
    {
        /// <summary>
        /// Text sizes and widths here are design units; SetTextSize and SetWidth multiply them by
        /// ScaleRatio.
        /// </summary>
        private readonly float lessonNameTextSize = 80f;
        private readonly float lessonSubtitleTextSize = 48f;
        private readonly float lessonDescriptionTextSize = 15f;
        /// <summary>
        /// Width given to the creative box, and also kept clear on the right of the texts when the
        /// box is shown.
        /// </summary>
        private readonly int creativeBoxWidth = 330;
        /// <summary>
        /// Design-unit X of the definition, description and button groups when the view model gives no position.
        /// </summary>
        private readonly int defaultGroupX = 70;
        private ILogger logger;
        private IInternetHandler internetHandler;
        private IUserSettingsProvider userSettingsProvider;
        /// <summary>
        /// Assigned on each skip, then cancelled and cleared in OnDestroyView.
        /// </summary>
        private CancellationTokenSource skipCancellationTokenSource;
        private CoordinateLayout coordinateLayout;
        private View definitionGroupLayout;
        private TextView lessonName;
        private TextView lessonDescription;
        private TextView lessonSubTitle;
        private View lessonXpGroups;
        private LinearLayout orderKitButton;
        private LinearLayout creativeBox;
        private LinearLayout timeLayout;
        private LoadingDialog loadingDialog;
        private View skipButton;
        private ZoomScaleDetector zoomScaleDetector;
        /// <summary>
        /// Design units left free at the right edge when ResizeViews caps text widths; set once in
        /// OnViewCreated.
        /// </summary>
        private int textsRightSideMargin;
        /// <summary>
        /// uiInitialized marks that the first global-layout pass has run, and uiViewsPlaced that
        /// the second pass has placed the views.
        /// </summary>
        private bool uiInitialized;
        private bool uiViewsPlaced;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            logger = IoCWrapper.Resolve<ILogger>();
            internetHandler = IoCWrapper.Resolve<IInternetHandler>();
            userSettingsProvider = IoCWrapper.Resolve<IUserSettingsProvider>();
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            return this.BindingInflate(Resource.Layout.IntroView, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            this.InitViews();
            InitHand();
            // Runs before any global-layout callback can fire, so ResizeViews always sees the
            // final margin.
            InitRightSideMargin();
        }

        /// <summary>
        /// Entry point for intercepting zoom events
        /// </summary>
        public bool OnTouch(View v, MotionEvent e)
        {
            // Returning true makes the root view consume every touch, so the detector receives the
            // whole gesture.
            this.zoomScaleDetector.OnTouch(e);
            return true;
        }

        /// <summary>
        /// Entry point for initializing the UI
        /// Make sure that the Coordinate Layout has been drawn to the screen when initializing the UI
        /// </summary>
        public void OnGlobalLayout()
        {
            // On the first pass view sizes are known, so texts are scaled and zoom starts, but
            // nothing is moved yet.
            if (!uiInitialized)
            {
                // which part of UI is ready to be resized
                ResizeViews();

                // start the zooming/scaling events
                zoomScaleDetector = new ZoomScaleDetector(Context, View);
                View.SetOnTouchListener(this);
                zoomScaleDetector.Init();

            }
            else
            {
                // The second pass places the views, which uses sizes measured after the first pass
                // such as the skip button width and definition group height, and then resizes
                // again.
                if (!uiViewsPlaced)
                {
                    // which part of UI is ready to be moved
                    PlaceViews();
                    // which part of UI is ready to be resized
                    ResizeViews();
                }

                // Setting this after the first placement means later layout passes, including
                // those triggered by these changes, leave the views alone.
                uiViewsPlaced = true;
            }

            uiInitialized = true;
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            // The detector exists only after the first global-layout pass, hence the null check.
            zoomScaleDetector?.Dispose();

            skipCancellationTokenSource?.Cancel();
            skipCancellationTokenSource = null;

            coordinateLayout.RemoveGlobalListener(this);

            if (skipButton != null)
            {
                skipButton.Click -= SkipButton_Click;
            }
            orderKitButton.Click -= OrderButtonClick;
        }

        private void InitViews()
        {
            this.coordinateLayout = this.View.FindViewById<CoordinateLayout>(Resource.Id.coordinateLayout);
            this.skipButton = this.View.FindViewById(Resource.Id.skipButton);

            this.definitionGroupLayout = this.View.FindViewById(Resource.Id.definitionGroup);
            this.lessonName = this.View.FindViewById<ExtendedTextView>(Resource.Id.lessonName);
            this.lessonDescription = this.View.FindViewById<ExtendedTextView>(Resource.Id.lessonDescription);
            this.lessonSubTitle = this.View.FindViewById<ExtendedTextView>(Resource.Id.lessonSubTitle);
            this.lessonXpGroups = this.View.FindViewById(Resource.Id.lessonXpGroups);
            this.orderKitButton = this.View.FindViewById<LinearLayout>(Resource.Id.lessonIntroKitButton);
            this.creativeBox = this.View.FindViewById<LinearLayout>(Resource.Id.creativeLayout);
            this.timeLayout = this.View.FindViewById<LinearLayout>(Resource.Id.timeToMakeLayout);
            
            // Reset on each view creation, so a recreated view goes through both layout passes
            // again.
            this.uiViewsPlaced = false;
            this.uiInitialized = false;
            // This observer drives OnGlobalLayout; the flags above must be reset before it can
            // fire.
            this.coordinateLayout.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            this.skipButton.Click += SkipButton_Click;
            orderKitButton.Click += OrderButtonClick;
            this.loadingDialog = new LoadingDialog(Context);
        }

        private void InitHand()
        {
            var countDown = 0;
            // A saved counter takes precedence over ViewModel.GuideTimes. A saved value that is
            // not an integer makes Convert.ToInt32 throw.
            var saveValue = userSettingsProvider.LoadSetting(EUserSetting.GuideTimes);
            if (string.IsNullOrEmpty(saveValue))
            {
                countDown = this.ViewModel.GuideTimes;
            }
            else
            {
                countDown = Convert.ToInt32(saveValue);
            }
            // Decremented before the check. For example, GuideTimes 3 with nothing saved shows the
            // hand and saves 2, then 1, then 0, and the fourth visit reaches -1 and hides it.
            countDown--;

            var handSliderGuide = View.FindViewById(Resource.Id.handSliderGuid);
            // GuideTimes -1 always shows the hand, whatever the counter says.
            if (countDown >= 0 || this.ViewModel.GuideTimes == -1)
            {
                handSliderGuide.Visibility = ViewStates.Visible;
                handSliderGuide.StartAnimation(AnimationUtils.LoadAnimation(Context, Resource.Animation.left_and_right));

                // With -1 nothing is saved, so the setting is never consumed.
                if (this.ViewModel.GuideTimes != -1)
                {
                    userSettingsProvider.SaveSetting(EUserSetting.GuideTimes, Convert.ToString(countDown));
                    userSettingsProvider.SaveSettings();
                }
            }
            else
            {
                handSliderGuide.Visibility = ViewStates.Gone;
            }
        }

        private void InitRightSideMargin()
        {
            // The creative box is shown only for creative lessons whose guidelines are not hidden.
            // Only then do the texts keep its full width clear; otherwise the margin is 40 units.
            if (ViewModel.IsCreativeLesson && !ViewModel.HideChallengeGuidelines)
            {
                this.textsRightSideMargin = creativeBoxWidth;
            }
            else
            {
                this.textsRightSideMargin = 40;
            }
        }

        /// <summary>
        /// (Call after initializing the UI)
        /// The CoordinateLayout has been drawn 
        /// Place the UI views according to the positions given by the view model
        /// </summary>
        private void PlaceViews()
        {
            // Uses the same condition as InitRightSideMargin, so the box and the text margin
            // agree.
            if (ViewModel.IsCreativeLesson && !ViewModel.HideChallengeGuidelines)
            {
                SetWidth(creativeBox, creativeBoxWidth);
            }
            else
            {
                creativeBox.Visibility = ViewStates.Gone;
            }
            if (ViewModel.HasTimeToMake)
            {
                timeLayout.Visibility = ViewStates.Visible;
            }
            else
            {
                // Invisible rather than Gone keeps the time layout's space in its parent.
                timeLayout.Visibility = ViewStates.Invisible;
            }

            //set text visibility
            lessonDescription.Visibility = (string.IsNullOrEmpty(lessonDescription.Text)) ? ViewStates.Invisible : ViewStates.Visible;
            lessonSubTitle.Visibility = (string.IsNullOrEmpty(lessonSubTitle.Text)) ? ViewStates.Invisible : ViewStates.Visible;

            // Each position the view model leaves null falls back to defaultGroupX with a fixed
            // design-unit Y.
            var optDefinitionGroupPoint = this.ViewModel.DefinitionGroupPos;
            if (optDefinitionGroupPoint == null)
            {
                optDefinitionGroupPoint = new Point(defaultGroupX, 85);
            }
            var optDescriptionGroupPoint = this.ViewModel.DescriptionGroupPos;
            if (optDescriptionGroupPoint == null)
            {
                optDescriptionGroupPoint = new Point(defaultGroupX, 350);
            }
            var optButtonGroupPoint = this.ViewModel.ButtonsGroupPos;
            if (optButtonGroupPoint == null)
            {
                optButtonGroupPoint = new Point(defaultGroupX, 600);
            }

            SetPosition(this.definitionGroupLayout, optDefinitionGroupPoint);
            SetPosition(this.lessonDescription, optDescriptionGroupPoint);
            SetPosition(this.skipButton, optButtonGroupPoint);

            //place kit button
            // The measured width and the dimension are in pixels, so they are divided by ScaleRatio
            // to add them to design units.
            float buttonGroupOffsetX = (this.skipButton.Width / 2 + Resources.GetDimension(Resource.Dimension.space_5dp)) / this.coordinateLayout.ScaleRatio;
            SetPosition(this.orderKitButton, this.ViewModel.KitGroupPos
                                             ?? new Point(optButtonGroupPoint.X + buttonGroupOffsetX,
                                                 optButtonGroupPoint.Y));

            // move the subtitle, aka Make in Process
            if (this.ViewModel.HasSubtitle && this.ViewModel.OptionalSubtitleGroupPos != null)
            {
                // Without a subtitle, or without its position, the subtitle keeps the position
                // from the layout file.
                SetPosition(this.lessonSubTitle, this.ViewModel.OptionalSubtitleGroupPos);
            }

            if (this.ViewModel.HasXP && this.ViewModel.OptionalXpGroupPos != null)
            {
                SetPosition(this.lessonXpGroups, this.ViewModel.OptionalXpGroupPos);
            }
            else
            {
                // Also used when HasXP is false. The point is 10 units left of the definition
                // group and 20 below its bottom: a group at (70, 85) that is 120 units tall gives
                // (60, 225).
                var optXpGroupPoint = new Point(optDefinitionGroupPoint.X - 10, optDefinitionGroupPoint.Y + this.GetHeight(this.definitionGroupLayout) + 20);
                SetPosition(this.lessonXpGroups, optXpGroupPoint);
            }
        }

        /// <summary>
        /// Scales the three texts, applies any configured description width, then caps each width
        /// so the text ends textsRightSideMargin short of SystemWidth.
        /// </summary>
        private void ResizeViews()
        {
            SetTextSize(this.lessonName, this.lessonNameTextSize);
            SetTextSize(this.lessonDescription, this.lessonDescriptionTextSize);
            SetTextSize(this.lessonSubTitle, this.lessonSubtitleTextSize);
            
            if(this.ViewModel.DescriptionGroupWidth > 0)
                SetWidth(this.lessonDescription, this.ViewModel.DescriptionGroupWidth);

            // do not go over the device's limits; a missing position counts as PlaceViews' default X
            var maxWidth = (int)(this.coordinateLayout.SystemWidth - this.textsRightSideMargin - (this.ViewModel.DescriptionGroupPos?.X ?? defaultGroupX));
            // The measured pixel width is divided by ScaleRatio to compare in design units.
            // Example: SystemWidth 1024, margin 330 and no position give a limit of 1024 - 330 -
            // 70 = 624, so a description 1500 px wide at ScaleRatio 2 (750 units) is cut to 624.
            if (this.lessonDescription.Width / this.coordinateLayout.ScaleRatio > maxWidth || this.ViewModel.DescriptionGroupWidth > maxWidth)
                SetWidth(this.lessonDescription, maxWidth);

            // Name and subtitle are both limited from the definition group's X, because PlaceViews
            // moves them with that group.
            maxWidth = (int)(this.coordinateLayout.SystemWidth - this.textsRightSideMargin - (this.ViewModel.DefinitionGroupPos?.X ?? defaultGroupX));
            if (this.lessonName.Width / this.coordinateLayout.ScaleRatio > maxWidth)
                SetWidth(this.lessonName, maxWidth);

            maxWidth = (int)(this.coordinateLayout.SystemWidth - this.textsRightSideMargin - (this.ViewModel.DefinitionGroupPos?.X ?? defaultGroupX));
            if (this.lessonSubTitle.Width / this.coordinateLayout.ScaleRatio > maxWidth)
                SetWidth(this.lessonSubTitle, maxWidth);

            // Black color mode puts one background color behind the texts and the time layout. The
            // SetPadding values are raw pixels and are not scaled by ScaleRatio.
            if (this.ViewModel.ColorMode == EColorMode.Black)
            {
                var backgroundColor = Color.ParseColor("#64000000");
                this.timeLayout.SetBackgroundColor(backgroundColor);
                this.timeLayout.SetPadding(20, 20, 20, 20);
                this.lessonName.SetBackgroundColor(backgroundColor);
                this.lessonName.SetPadding(25, 10, 25, 10);
                this.lessonSubTitle.SetBackgroundColor(backgroundColor);
                this.lessonSubTitle.SetPadding(25, 10, 25, 10);
                this.lessonDescription.SetBackgroundColor(backgroundColor);
                this.lessonDescription.SetPadding(25, 10, 25, 10);
            }
        }

        private void SetWidth(View view, int width)
        {
            var lp = view.LayoutParameters;
            // Design units to pixels, rounded: for example, 330 at ScaleRatio 1.5 gives 495.
            lp.Width = System.Convert.ToInt32(width * this.coordinateLayout.ScaleRatio);
            view.LayoutParameters = lp;
        }

        private void SetTextSize(TextView textView, float size)
        {
            // The Px unit keeps the scaled value in exact pixels, so 80 at ScaleRatio 1.5 becomes
            // 120 px.
            textView.SetTextSize(global::Android.Util.ComplexUnitType.Px, size * this.coordinateLayout.ScaleRatio);
        }

        private int GetHeight(View view)
        {
            // Guards the division; a zero ratio reads as height 0.
            if (coordinateLayout.ScaleRatio == 0)
            {
                return 0;
            }

            return System.Convert.ToInt32(view.Height / coordinateLayout.ScaleRatio);
        }

        private void SetPosition(View view, Point p)
        {
            // Only views laid out directly by the CoordinateLayout can be positioned; for any
            // other view the as-cast yields null.
            var lp = view.LayoutParameters as CoordinateLayout.LayoutParams;

            lp.X = UIHelper.ConvertToInt(p.X);
            lp.Y = UIHelper.ConvertToInt(p.Y);

            // Assigning the layout params back is what makes the view take the new position.
            view.LayoutParameters = lp;

        }

        private void SkipButton_Click(object sender, EventArgs e)
        {
            // The loading dialog stays up until the activity finishes or OnFailSkip stops it.
            loadingDialog.Start();

            var analyticsServices = IoCWrapper.Resolve<IAnalyticsServices>();
            var eventProperties = new Dictionary<object, object>()
            {
                {"Course name", this.ViewModel.CurrentCourseName },
                {"Lesson name", this.ViewModel.LessonName }
            };
            analyticsServices.TrackEvent("Lesson Skipped", eventProperties);

            // Close is registered for success and OnFailSkip for both failure and error, so the
            // dialog is stopped either way. The checker passes SkipLesson's bool straight through.
            skipCancellationTokenSource = Belnenor.Android.General.TaskExecutor.TaskBuilder<bool>.From(this.Activity, () =>
                {
                    return ViewModel.SkipLesson();
                }).SetChecker((result) =>
                {
                    return result;
                }).OnSuccess(Close).OnFail(OnFailSkip, true).OnError(OnFailSkip, true).Build().Run();
        }

        private void OnFailSkip()
        {
            loadingDialog.Stop();
        }

        private void OrderButtonClick(object sender, EventArgs e)
        {
            ShowKitPopUp();
        }

        private void ShowKitPopUp()
        {
            var kitViewModel = MvvmCross.Mvx.IoCProvider.IoCConstruct<ShopKitViewModel>();
            var kitId = ViewModel.RelatedKitId;

            // With no related kit id, the view model that was built is dropped and no popup
            // appears.
            if (!string.IsNullOrEmpty(kitId))
            {
                kitViewModel.SetKitData(kitId, ViewModel.CurrentCourseName, string.Empty);

                var popup = new KitMvxSlidingPopUp(this.Activity, Resource.Layout.KitPopUpView, kitViewModel);
                popup.Show();
            }
        }

        private void Close()
        {
            // A successful skip ends the hosting activity.
            Activity.Finish();
        }
    }
}
