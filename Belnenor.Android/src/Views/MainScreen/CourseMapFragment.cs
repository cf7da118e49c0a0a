/*
 * Base fragment for a course map screen: it hides and reshows the top bar as the user scrolls, and
 * plays a congratulation animation that shrinks a screenshot image onto a lesson's view and then
 * fades it out. OnViewCreated registers the scroll listener and OnDestroyView removes it.
 * SetAnimationView must run for a non-intro lesson before CongratsAnimation, because the animated
 * view is the one it stores. SetupAnimation switches the size and position maths to the default
 * map layout, with a fixed item width and an item type. Subclasses supply UpdateData, which is
 * called once the animation has started.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using FFImageLoading;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Belnenor.Android.Extensions;
using Belnenor.Android.General;
using Belnenor.Android.Widgets.CourseMap;
using Belnenor.Models;
using Belnenor.Common;

namespace Belnenor.Android.Views.MainScreen
{
    public abstract class CourseMapFragment<TViewModel> : BaseFragment<TViewModel> , ViewTreeObserver.IOnScrollChangedListener
        where TViewModel : class, IMvxViewModel
    {
        TopBarView topBarView;
        ScrollView scrollView;
        /// <summary>
        /// Top panel height in pixels. It is the scroll offset past which the bar may hide, and
        /// also the upward distance that reshows it.
        /// </summary>
        float hideHeight;
        /// <summary>
        /// Image view taken from the activity by SetAnimationView; it stays null until that runs
        /// for a non-intro lesson.
        /// </summary>
        AppImageView congratsScreenShot;
        /// <summary>
        /// Set to true only by SetupAnimation and never reset, so once set, every later animation
        /// uses the default map maths.
        /// </summary>
        bool isDefaultCourseMap = false;
        EMapItemType mapItemType;
        float defaultMapItemWidth;

        /// <summary>
        /// Follows every downward step, but on upward scrolling it moves only after the position
        /// falls more than hideHeight below it, so small upward drags do not reshow the bar.
        /// </summary>
        float oldScrollY; //Last scroll position
        bool isScrolledDown; //Do we already moved down

        ILogger logger;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            topBarView = view.FindViewById<TopBarView>(Resource.Id.customTopBar);
            scrollView = view.FindViewById<ScrollView>(Resource.Id.scrollHolder);
            // Removed again in OnDestroyView, which ties the callbacks to this view's lifetime.
            scrollView.ViewTreeObserver.AddOnScrollChangedListener(this);
            hideHeight = Resources.GetDimension(Resource.Dimension.top_panel_height);

            ResolveDependencies();
        }

        public override void OnDestroyView()
        {
            scrollView.ViewTreeObserver.RemoveOnScrollChangedListener(this);
            base.OnDestroyView();
        }

        private void ResolveDependencies()
        {
            logger = IoCWrapper.Resolve<ILogger>();
        }
        
        /// <summary>
        /// Worked trace with hideHeight 100 and oldScrollY 0. At 150 the position grows, so
        /// oldScrollY becomes 150, and since 150 &gt; 100 the bar hides. Back at 120 neither branch
        /// of the first check runs, because 120 is not below 150 - 100 = 50, and as scrollingUp is
        /// false the bar stays hidden. At 40, 40 &lt; 50 resets oldScrollY to 40 and shows the bar,
        /// and the near-top branch is then skipped because isScrolledDown is already false.
        /// </summary>
        public void OnScrollChanged()
        {
            try
            {
                //Current scroll position
                float scrollY = scrollView.ScrollY;

                // True only when ScrollY grew since oldScrollY.
                bool scrollingUp = false;

                if (scrollY > oldScrollY)
                {
                    oldScrollY = scrollY;
                    scrollingUp = true;
                }

                //If we are at the top of the scrollview, or if the rate of scrolling is significant enough
                //we can reshow the view
                else if (scrollY < oldScrollY - hideHeight)
                {
                    oldScrollY = scrollY;
                    if (isScrolledDown)
                    {
                        isScrolledDown = false;
                        topBarView.Show();
                    }
                }

                //We got down enough to hide our view, hide it
                if (scrollY > hideHeight)
                {
                    // Set on every position past hideHeight, but the bar hides only while the
                    // position is growing, so moving up while still below that depth leaves the
                    // bar as it is.
                    isScrolledDown = true;

                    if (scrollingUp)
                    {
                        topBarView.Hide();
                    }
                }

                //We are near the top, show the view
                else if (isScrolledDown)
                {
                    isScrolledDown = false;
                    topBarView.Show();
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }

        /// <summary>
        /// Called by CongratsAnimation right after the animation starts, so subclasses can refresh
        /// the map.
        /// </summary>
        public abstract void UpdateData();

        /// <summary>
        /// Intro lessons get no animation and no refresh. Otherwise it finds the view tagged with
        /// the lesson id, moves congratsScreenShot onto it over the lvl_up_animation_duration
        /// resource, notifies a MainViewActivity through OnProjectPhoto and then calls UpdateData.
        /// </summary>
        protected void CongratsAnimation(string lessonDefinitionId, bool isIntroLesson)
        {
            if (isIntroLesson)
            {
                return;
            }

            var targetView = this.View.FindChildWithTag(lessonDefinitionId);
            CongratsAnimation(congratsScreenShot, targetView, Context.Resources.GetInteger(Resource.Integer.lvl_up_animation_duration));

            if (Activity != null && (Activity is MainViewActivity))
                (Activity as MainViewActivity).OnProjectPhoto();

            UpdateData();

        }

        /// <summary>
        /// Passes the suggestion to the activity's SuggestKit with the LessonSuggestion open type.
        /// </summary>
        protected void SuggestCurrentLessonKit(KitSuggestion kitSuggestion) {
            Activity.SuggestKit(kitSuggestion, 1000, EShopKitOpenType.LessonSuggestion);
        }


        /// <summary>
        /// Builds one AnimationSet with a shared interpolator, so scaling and moving run in step.
        /// FillAfter keeps the image shrunk on the target once the set ends. At the end it fades
        /// the image out on the UI thread, or hides it at once when the fragment has no activity.
        /// </summary>
        private void CongratsAnimation(View animatedView, View targetView, int duration)
        {
            var animation = new AnimationSet(true);
            animation.AddAnimation(ScaleAnimation(animatedView, targetView));
            animation.AddAnimation(TranslateAnimation(animatedView, targetView));

            animation.Duration = duration;
            animation.FillAfter = true;
            animation.FillEnabled = true;
            animation.AnimationEnd += (sender, args) =>
            {
                if (Activity != null)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        try
                        {
                            // Any exception from starting the fade is swallowed, so the set's end
                            // handler never throws.
                            animatedView.StartAnimation(AlphaAnimation(animatedView));
                        }
                        catch { /* ignored */}
                    });
                }
                else
                {
                    animatedView.Alpha = 0;
                    animatedView.Visibility = ViewStates.Invisible;
                }
            };
            StartAnimation(animatedView, animation);
        }

        private void StartAnimation(View animatedView, AnimationSet animation)
        {
            // Posted to the UI thread, because Android views may only start animations there.
            Activity.RunOnUiThread(() => { animatedView.StartAnimation(animation); });
        }

        private Animation TranslateAnimation(View animatedView, View targetView)
        {
            // Screen coordinates put both views in one space, although the screenshot is on the
            // activity and the target sits inside the scroll view.
            var targetViewLocation = GetViewLocations(targetView);
            var animatedViewLocation = GetViewLocations(animatedView);


            float xDelta, yDelta;

            if(isDefaultCourseMap)
                GetTranslationDeltaForDefaultMap(animatedView, targetView, targetViewLocation, animatedViewLocation, out xDelta, out yDelta);
            else
                GetTranslationDelta(animatedView, targetView, targetViewLocation, animatedViewLocation, out xDelta, out yDelta);

            // Deltas are absolute pixels from the current position, so the set moves the image's
            // center onto the target's center.
            return new TranslateAnimation(0f, xDelta, 0f, yDelta);
        }

        /// <summary>
        /// Uses targetView's own width, unlike GetTranslationDeltaForDefaultMap. The halves are
        /// integer divisions, so odd sizes lose half a pixel.
        /// </summary>
        private void GetTranslationDelta(View animatedView, View targetView, IReadOnlyList<int> targetViewLocation, IReadOnlyList<int> animatedViewLocation, out float xDelta, out float yDelta)
        {
            // Moves center to center. With targetView at x 300 and width 100, and animatedView at x 0 and
            // width 1080: 300 + 50 - (0 + 540) = -190.
            xDelta = targetViewLocation[0] + targetView.Width / 2 - (animatedViewLocation[0] + animatedView.Width / 2);
            // The same center-to-center rule on y: a target at y 800 with height 100 and the image
            // at y 0 with height 1920 gives 850 - 960 = -110.
            yDelta = targetViewLocation[1] + targetView.Height / 2 - (animatedViewLocation[1] + animatedView.Height / 2);
        }

        private void GetTranslationDeltaForDefaultMap(View animatedView, View targetView, IReadOnlyList<int> targetViewLocation, IReadOnlyList<int> animatedViewLocation, out float xDelta, out float yDelta)
        {

            // On the default map the item is defaultMapItemWidth wide rather than targetView's width. A
            // bonus item's center is x + w/2; any other item's center is x + W - w/2. With W 200
            // and w 120 that gives x + 60 and x + 140.
            if(mapItemType == EMapItemType.MapBonus)
                xDelta = targetViewLocation[0] + defaultMapItemWidth / 2 - (animatedViewLocation[0] + animatedView.Width / 2);
            else
                xDelta = targetViewLocation[0] + (targetView.Width + (targetView.Width - defaultMapItemWidth))/2 - (animatedViewLocation[0] + animatedView.Width / 2);
            // Vertical movement ignores the map mode and always matches centers.
            yDelta = targetViewLocation[1] + targetView.Height / 2 - (animatedViewLocation[1] + animatedView.Height / 2);
        }

        private Animation ScaleAnimation(View animatedView, View targetView)
        {
            float kx, ky;
            GetScaleCoefficients(animatedView, targetView, out kx, out ky);
            // Pivots at the view's own center (0.5, 0.5), so the image shrinks around the point
            // that the translation moves.
            return new ScaleAnimation(1f, kx, 1f, ky, Dimension.RelativeToSelf, 0.5f, Dimension.RelativeToSelf, 0.5f);
        }

        private void GetScaleCoefficients(View animatedView, View targetView, out float kx, out float ky)
        {
            // With a default map item width of 120 and an image width of 1080, kx is about 0.111.
            // Otherwise kx is the target's width over the image's width, and ky always uses the
            // heights.
            kx = isDefaultCourseMap ? defaultMapItemWidth / animatedView.Width : (float)targetView.Width / animatedView.Width;
            ky = (float)targetView.Height / animatedView.Height;
        }

        private Animation AlphaAnimation(View view)
        {
            // Fades from fully opaque to clear over 600 ms and keeps the last frame until the end
            // handler runs.
            var animation = new AlphaAnimation(1f, 0f);
            animation.FillAfter = true;
            animation.FillEnabled = true;
            animation.Duration = 600;
            animation.AnimationEnd += (sender, args) =>
            {
                if (Activity != null)
                {
                    Activity.RunOnUiThread(() =>
                    {
                        // The animation is cleared once the view is already transparent, and
                        // making it invisible keeps it from reappearing at full alpha.
                        view.ClearAnimation();
                        view.Visibility = ViewStates.Invisible;
                    });
                }
                else
                {
                    view.Alpha = 0;
                    view.Visibility = ViewStates.Invisible;
                }
            };
            return animation;
        }

        /// <summary>
        /// Shows the activity's images view with the pic.jpeg file from the app's external files
        /// directory, ready to be animated.
        /// </summary>
        protected void SetAnimationView(bool isIntroLesson)
        {
            // Returns early when isIntroLesson is true, leaving congratsScreenShot as set by an
            // earlier call.
            if (isIntroLesson)
            {
                return;
            }
            congratsScreenShot = Activity.FindViewById<AppImageView>(Resource.Id.images);
            congratsScreenShot.Visibility = ViewStates.Visible;
            var file = global::Android.Net.Uri.FromFile(new Java.IO.File(Context.GetExternalFilesDir(null).AbsolutePath + "/pic.jpeg"));
            // Assigning the empty string first makes the next value differ from the current one,
            // even when the same file path is set again.
            congratsScreenShot.ImageUrl = string.Empty;
            congratsScreenShot.ImageUrl = file.ToString();
        }

        /// <summary>
        /// Returns the view's top-left corner on screen as [x, y].
        /// </summary>
        private static int[] GetViewLocations(View view)
        {
            var viewLocations = new int[2];
            view.GetLocationOnScreen(viewLocations);
            return viewLocations;
        }

        /// <summary>
        /// Switches the animation to the default map layout. Item width comes from the
        /// groupItemWidth dimension in pixels, and the type decides which x center rule
        /// GetTranslationDeltaForDefaultMap uses.
        /// </summary>
        protected void SetupAnimation(EMapItemType mapItemType)
        {
            this.isDefaultCourseMap = true;
            defaultMapItemWidth = Context.Resources.GetDimension(Resource.Dimension.groupItemWidth);
            this.mapItemType = mapItemType;
        }
    }
}
