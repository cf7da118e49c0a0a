/*
 * Shows one tip as either a looping video or a zoomable image, chosen from the view model's
 * resource type once the view exists. Video tips start on a tap, or on their own once prepared
 * when the tip is single; a single tip also gets a media controller moved into a wrapper layout.
 * Image tips wait for a layout pass and then build a ZoomScaleDetector on the fragment's root
 * view. That detector passes each touch to a pinch-and-pan detector and a double-tap detector.
 * Both share one ZoomScaleModel of scale and offset, so both gestures see the same zoom state.
 * When the scale leaves 1, the static CustomViewPager.AllowTouch is cleared, which stops pager
 * swiping until the scale is back at 1.
 */
using System;

using Android.Animation;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;

using AndroidX.Fragment.App;

using Belnenor.Models;

using MvvmCross.Binding.BindingContext;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;

using Belnenor.Core;

namespace Belnenor.Android
{
    /// <summary>
    /// The fragment implements the prepared, global layout and touch callbacks itself, so it
    /// registers itself as each listener.
    /// </summary>
    public class ComplexTipItemFragment : MvxFragment<ComplexTipDataViewModel>,
                                          MediaPlayer.IOnPreparedListener,
                                          ViewTreeObserver.IOnGlobalLayoutListener,
                                          View.IOnTouchListener
    {
        /// <summary>
        /// Built only for image tips, on the first global layout, and null before that and for
        /// video tips; OnTouch checks for null.
        /// </summary>
        private ZoomScaleDetector zoomScaleDetector;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            // Inflates the layout with MvvmCross bindings to ViewModel; the null root means the
            // view is not attached to the container here.
            return this.BindingInflate(Resource.Layout.fragment_complex_tip_item, null);
        }

        /// <summary>
        /// Keeps its default value when the view model has no resource, because OnViewCreated
        /// returns before setting it.
        /// </summary>
        private EResourceType resourceType;

        private RelativeLayout playLayout;
        private AppImageView imageResource;
        private RelativeLayout videoLayout;
        private VideoView videoView;
        private bool videoWasStarted;
        /// <summary>
        /// Cleared on every OnViewCreated, so a recreated view builds a fresh zoom detector on its
        /// first layout pass.
        /// </summary>
        private bool isInitialized;

        /// <summary>
        /// Copied from the view model once per view; single tips start as soon as the video is
        /// prepared, while other tips wait for a tap.
        /// </summary>
        private bool isSingle;

        /// <summary>
        /// Created only for single video tips, and VideoView_Click reads it only in the single
        /// branch.
        /// </summary>
        private MediaController mediaController;
        private FrameLayout videoWrapperFrameLayout;

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            isInitialized = false;
            isSingle = ViewModel.IsSingleTip;

            videoView = View.FindViewById<VideoView>(Resource.Id.video_view);
            videoLayout = View.FindViewById<RelativeLayout>(Resource.Id.complex_tips_video_layout);
            imageResource = View.FindViewById<AppImageView>(Resource.Id.complex_tips_img_iv);
            playLayout = View.FindViewById<RelativeLayout>(Resource.Id.complex_tips_play_layout);
            videoWrapperFrameLayout = View.FindViewById<FrameLayout>(Resource.Id.frame_layout_video_wrapper);

            // With no resource the views are found, but no handlers are attached and nothing is
            // loaded.
            if (ViewModel.TipResource is null)
            {
                return;
            }

            resourceType = ViewModel.TipResource.Type;

            if (resourceType == EResourceType.Video || resourceType == EResourceType.VimeoVideo)
            {
                videoWasStarted = false;

                playLayout.Click += PlayImage_Click;
                // Single tips hide the play overlay because OnPrepared starts them without a tap.
                playLayout.Visibility = isSingle ? ViewStates.Invisible : ViewStates.Visible;


                // Places the video's surface above the window, so the rest of the layout does not
                // hide it.
                videoView.SetZOrderOnTop(true);

                if (isSingle)
                {
                    videoView.SetZOrderMediaOverlay(true);

                    mediaController = new MediaController(Context);
                    mediaController.SetAnchorView(videoView);
                    videoView.SetMediaController(mediaController);

                    ((ViewGroup) mediaController.Parent).RemoveView(mediaController);
                    // The controller is first removed from the parent it has after being attached,
                    // then added to the wrapper; a view that still has a parent cannot be added to
                    // another.
                    videoWrapperFrameLayout.AddView(mediaController);
                }

                // Playback cannot start yet; the player calls OnPrepared once this URI is ready.
                videoView.SetVideoURI(global::Android.Net.Uri.Parse(ViewModel.TipResource.Url));
                videoView.SetOnPreparedListener(this);

                // Taps on the video or anywhere on the root go through VideoView_Click;
                // OnDestroyView detaches both handlers.
                videoView.Click += VideoView_Click;
                View.Click += VideoView_Click;
            }
            else
            {
                // Zoom setup waits for layout because the detector reads the root's width and
                // height, which are zero before the first layout pass.
                View.ViewTreeObserver.AddOnGlobalLayoutListener(this);
                videoLayout.Visibility = ViewStates.Invisible;
                playLayout.Visibility = ViewStates.Invisible;
                imageResource.ImageUrl = ViewModel.TipResource.Url;
            }
        }

        /// <summary>
        /// Only video tips attached these handlers, so only they detach them. The layout listener
        /// of an image tip goes with its view.
        /// </summary>
        public override void OnDestroyView()
        {
            base.OnDestroyView();
            View.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);

            if (resourceType == EResourceType.Video || resourceType == EResourceType.VimeoVideo)
            {
                playLayout.Click -= PlayImage_Click;

                videoView.Click -= VideoView_Click;
                View.Click -= VideoView_Click;
            }
        }

        private void PlayImage_Click(object sender, EventArgs e)
        {
            StartVideo();
        }

        /// <summary>
        /// Decides by playing state: a paused video starts; a playing non-single video stops and
        /// shows its overlay again; a playing single video keeps playing and only has its
        /// controller visibility set from IsShowing.
        /// </summary>
        private void VideoView_Click(object sender, EventArgs e)
        {
            if (videoView.IsPlaying)
            {
                if (isSingle)
                {
                    if (mediaController.IsShowing)
                    {
                        mediaController.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        mediaController.Visibility = ViewStates.Invisible;
                    }
                }
                else
                {
                    StopVideo();
                }
            }
            else
            {
                StartVideo();
            }
        }

        /// <summary>
        /// Stops playback and brings back the play overlay; for image tips StopVideo does nothing.
        /// </summary>
        public void Reset()
        {
            StopVideo();
        }

        private void StartVideo()
        {
            // The overlay is hidden and the video made visible again, since StopVideo hides the
            // video.
            playLayout.Visibility = ViewStates.Invisible;
            videoView.Visibility = ViewStates.Visible;
            videoView.Start();
        }

        private void StopVideo()
        {
            // Image tips never got a URI, so only video types touch the player.
            if (resourceType == EResourceType.Video || resourceType == EResourceType.VimeoVideo)
            {
                if (videoView is object)
                {
                    if (videoView.IsPlaying)
                    {
                        // StopPlayback runs only while playing, but the overlay and visibility are
                        // reset either way.
                        videoView.StopPlayback();
                    }

                    playLayout.Visibility = ViewStates.Visible;
                    videoView.Visibility = ViewStates.Invisible;
                }
            }
        }

        public void OnPrepared(MediaPlayer mp)
        {
            // Looping makes the tip video repeat until it is stopped.
            mp.Looping = true;

            if (isSingle)
            {
                StartVideo();
            }
        }

        /// <summary>
        /// The layout listener stays until the view is destroyed and fires on every layout pass. The
        /// flag makes the zoom detector get built only once.
        /// </summary>
        public void OnGlobalLayout()
        {
            if (!isInitialized)
            {
                isInitialized = true;

                // The detector is bound to the fragment root, so pinch, pan and double tap scale
                // and move the whole root view.
                zoomScaleDetector = new ZoomScaleDetector(Context, View);
                View.SetOnTouchListener(this);
                // Init caches the root's current size for pan limits, sets the zoom range to 1–3
                // and turns pager swiping back on.
                zoomScaleDetector.Init();
            }
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            // Returns true, so the root consumes every touch once zoom is set up.
            zoomScaleDetector?.OnTouch(e);

            return true;
        }
    }

    /// <summary>
    /// Adds one-finger panning to the platform pinch detection. Each event first goes to the base
    /// detector, which calls ScaleListener.OnScale, and a move is then applied as a translation of
    /// the listener's view, within limits set by the current scale.
    /// </summary>
    public class CustomScaleGestureDetector : ScaleGestureDetector
    {
        /// <summary>
        /// Marks that no finger is tracked, from an up or cancel until the next down.
        /// </summary>
        private const int INVALID_POINTER_ID = -1;
        private readonly ScaleListener scaleListener;

        /// <summary>
        /// Id of the one finger whose movement drives panning; deltas are measured from it alone.
        /// </summary>
        private int activePointerId = INVALID_POINTER_ID;
        private float lastTouchX;
        private float lastTouchY;
        /// <summary>
        /// Cached once in Init, so pan limits use the size the view had at that time.
        /// </summary>
        private float viewWidth, viewHeight;

        public CustomScaleGestureDetector(global::Android.Content.Context context, ScaleListener listener) : base(context, listener)
        {
            scaleListener = listener;
        }

        public void Init()
        {
            viewWidth = scaleListener.View.Width;
            viewHeight = scaleListener.View.Height;

            // Zoom is limited to between 1x and 3x.
            scaleListener.Init(1, 3);
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            try
            {
                base.OnTouchEvent(e);

                // The mask strips the pointer-index bits, so multi-touch actions match their base
                // action values.
                var action = e.Action & MotionEventActions.Mask;

                switch (action)
                {
                    case MotionEventActions.Down:
                        {
                            lastTouchX = e.GetX();
                            lastTouchY = e.GetY();
                            activePointerId = e.GetPointerId(0);
                            break;
                        }

                    case MotionEventActions.Move:
                        {
                            // A pointer's index can change between events, so the active one is
                            // looked up by id each time.
                            var pointerIndex = e.FindPointerIndex(activePointerId);
                            var x = e.GetX(pointerIndex);
                            var y = e.GetY(pointerIndex);

                            // The delta is measured from the last event, not from the start of the
                            // gesture, and is added to the model's position.
                            var dx = x - lastTouchX;
                            var dy = y - lastTouchY;

                            scaleListener.scaleModel.PositionX += dx;
                            scaleListener.scaleModel.PositionY += dy;

                            // Left clamp: PositionX may not go below −(ScaleFactor−1)·width/2, the
                            // amount the scaled view overhangs each side. For example, width 1000
                            // at scale 2 allows −500 to 500; at scale 1 both limits are 0, so
                            // there is no panning.
                            if (scaleListener.scaleModel.PositionX < (viewWidth - scaleListener.scaleModel.ScaleFactor * viewWidth) / 2)
                            {
                                scaleListener.scaleModel.PositionX = -1 * (scaleListener.scaleModel.ScaleFactor * viewWidth - viewWidth) / 2;
                            }

                            // Right clamp, the mirror case: a PositionX above
                            // (ScaleFactor−1)·width/2 is set back to that value.
                            if (-1 * scaleListener.scaleModel.PositionX < (viewWidth - scaleListener.scaleModel.ScaleFactor * viewWidth) / 2)
                            {
                                scaleListener.scaleModel.PositionX = -1 * (viewWidth - scaleListener.scaleModel.ScaleFactor * viewWidth) / 2;
                            }

                            // The same two clamps, applied vertically with the view height.
                            if (scaleListener.scaleModel.PositionY < (viewHeight - scaleListener.scaleModel.ScaleFactor * viewHeight) / 2)
                            {
                                scaleListener.scaleModel.PositionY = -1 * (scaleListener.scaleModel.ScaleFactor * viewHeight - viewHeight) / 2;
                            }

                            if (-1 * scaleListener.scaleModel.PositionY < (viewHeight - scaleListener.scaleModel.ScaleFactor * viewHeight) / 2)
                            {
                                scaleListener.scaleModel.PositionY = -1 * (viewHeight - scaleListener.scaleModel.ScaleFactor * viewHeight) / 2;
                            }

                            // Translation is written only when it differs by more than one pixel,
                            // which skips sub-pixel updates.
                            if (Math.Abs(scaleListener.View.TranslationX - scaleListener.scaleModel.PositionX) > 1)
                            {
                                scaleListener.View.TranslationX = scaleListener.scaleModel.PositionX;
                            }

                            if (Math.Abs(scaleListener.View.TranslationY - scaleListener.scaleModel.PositionY) > 1)
                            {
                                scaleListener.View.TranslationY = scaleListener.scaleModel.PositionY;
                            }

                            scaleListener.View.Invalidate();

                            // Stores the raw finger position, not the clamped one, so moving back
                            // after hitting a limit pans at once.
                            lastTouchX = x;
                            lastTouchY = y;

                            break;
                        }

                    case MotionEventActions.Up:
                    case MotionEventActions.Cancel:
                        {
                            activePointerId = INVALID_POINTER_ID;
                            break;
                        }

                    case MotionEventActions.PointerUp:
                        {
                            // The pointer index sits in bits 8–15 of the action (the platform's
                            // pointer-index mask and shift); for example, action 0x0106 gives
                            // index 1.
                            var pointerIndex = ((int) e.Action & 0xff00) >> 8;
                            var pointerId = e.GetPointerId(pointerIndex);
                            if (pointerId == activePointerId)
                            {
                                // If the lifted finger was the active one, tracking moves to
                                // another finger: index 1 when index 0 was lifted, otherwise index
                                // 0. Its position becomes the new base for deltas.
                                var newPointerIndex = pointerIndex == 0 ? 1 : 0;
                                lastTouchX = e.GetX(newPointerIndex);
                                lastTouchY = e.GetY(newPointerIndex);
                                activePointerId = e.GetPointerId(newPointerIndex);
                            }
                        }

                        break;
                }

                return true;
            }
            catch (ObjectDisposedException)
            {
                // If a wrapped native object was already disposed, the event is still reported as
                // handled.
                return true;
            }
        }

        /// <summary>
        /// Drops the listener's view reference.
        /// </summary>
        public void Clean()
        {
            scaleListener?.Clean();
        }
    }

    /// <summary>
    /// Keeps the shared model's scale in step with pinch gestures and applies it to the view's
    /// ScaleX and ScaleY.
    /// </summary>
    public class ScaleListener : ScaleGestureDetector.SimpleOnScaleGestureListener
    {
        public View View { get; set; }
        /// <summary>
        /// Shared with the pan code and the double-tap listener, which read and write the same
        /// scale and position.
        /// </summary>
        public ZoomScaleModel scaleModel;

        /// <summary>
        /// Both limits are 0 until Init runs, and with a 0 maximum every scale step ends at 0, so
        /// Init must come before the first pinch.
        /// </summary>
        private float minScaleFactor;
        private float maxScaleFactor;

        /// <summary>
        /// The previous per-event factor, used to detect a pinch that changes direction.
        /// </summary>
        private float prevScaleFactor = 1;

        public ScaleListener(View view, ZoomScaleModel scaleModel)
        {
            View = view;
            this.scaleModel = scaleModel;
        }

        public void Init(float minScaleFactor, float maxScaleFactor)
        {
            this.minScaleFactor = minScaleFactor;
            this.maxScaleFactor = maxScaleFactor;
        }

        public override bool OnScale(ScaleGestureDetector detector)
        {
            // A step that reverses direction across 1 is skipped but remembered. For example,
            // after 1.04, a step of 0.97 is skipped; the next 0.98 is applied, because the
            // previous factor is then below 1.
            if ((prevScaleFactor > 1 && detector.ScaleFactor <= 1) ||
                (prevScaleFactor < 1 && detector.ScaleFactor >= 1))
            {
                prevScaleFactor = detector.ScaleFactor;
                return true;
            }

            prevScaleFactor = detector.ScaleFactor;

            // Per-event factors multiply; for example, 2.8 × 1.2 = 3.36, which the next line
            // clamps to 3 when the maximum is 3.
            scaleModel.ScaleFactor *= detector.ScaleFactor;

            scaleModel.ScaleFactor = Math.Max(minScaleFactor, Math.Min(scaleModel.ScaleFactor, maxScaleFactor));

            // Pager swiping is allowed only at exactly scale 1; with a minimum of 1, pinching in
            // stops at 1 and turns swiping back on.
            CustomViewPager.AllowTouch = scaleModel.ScaleFactor == 1;

            View.ScaleX = scaleModel.ScaleFactor;
            View.ScaleY = scaleModel.ScaleFactor;
            View.Invalidate();
            return true;
        }

        public void Clean()
        {
            View = null;
        }
    }
    /// <summary>
    /// Keeps its listener so Clean can release the view that the listener holds.
    /// </summary>
    public class DoubleTapGestureDetector : GestureDetector
    {
        private DoubleTapListener gestureListener;

        public DoubleTapGestureDetector(global::Android.Content.Context context, DoubleTapListener listener) : base(context, listener)
        {
            gestureListener = listener;
        }

        public void Clean()
        {
            gestureListener?.Clean();
            gestureListener = null;
        }
    }

    public class DoubleTapListener : GestureDetector.SimpleOnGestureListener
    {
        private View view;
        private ZoomScaleModel scaleModel;

        public DoubleTapListener(View view, ZoomScaleModel scaleModel)
        {
            this.view = view;

            this.scaleModel = scaleModel;
        }

        public override bool OnDoubleTap(MotionEvent e)
        {
            // Toggles between scales: exactly 1 goes to 2, and any other scale (for example 2.5
            // after a pinch) goes back to 1.
            int factor = view.ScaleX == 1 ? 2 : 1;

            var scaleXAnimator = ObjectAnimator.OfFloat(view, "scaleX", factor);
            scaleXAnimator.SetDuration(500);
            var scaleYAnimator = ObjectAnimator.OfFloat(view, "scaleY", factor);
            scaleYAnimator.SetDuration(500);

            // Offsets animate to 0, so the view recenters along with the zoom change.
            var xAnimator = ObjectAnimator.OfFloat(view, "translationX", 0);
            xAnimator.SetDuration(500);
            var yAnimator = ObjectAnimator.OfFloat(view, "translationY", 0);
            yAnimator.SetDuration(500);

            AnimatorSet scaleSet = new AnimatorSet();
            // All four animators run together over 500 ms.
            scaleSet.Play(scaleXAnimator).With(scaleYAnimator).With(xAnimator).With(yAnimator);
            scaleSet.Start();

            // The model is updated at once, not when the animation ends, so panning during the
            // animation uses the new scale and zero offsets.
            scaleModel.PositionX = 0;
            scaleModel.PositionY = 0;
            scaleModel.ScaleFactor = factor;

            CustomViewPager.AllowTouch = scaleModel.ScaleFactor == 1;

            return base.OnDoubleTap(e);
        }

        public void Clean()
        {
            view = null;
        }
    }

    /// <summary>
    /// Zoom state shared by the pinch, pan and double-tap code; it starts at scale 1 with no
    /// offset.
    /// </summary>
    public class ZoomScaleModel
    {
        public float ScaleFactor { get; set; }
        public float PositionX { get; set; }
        public float PositionY { get; set; }

        public ZoomScaleModel()
        {
            ScaleFactor = 1;
            PositionX = 0;
            PositionY = 0;
        }
    }

    public class ZoomScaleDetector : IDisposable
    {
        private CustomScaleGestureDetector scaleGestureDetector;
        private DoubleTapGestureDetector doubleTapGestureDetector;

        public ZoomScaleDetector(global::Android.Content.Context context, View view)
        {
            // One model for both detectors, so a double tap resets what a pinch or pan set, and
            // the reverse.
            var scaleModel = new ZoomScaleModel();
            
            this.scaleGestureDetector = new CustomScaleGestureDetector(context, new ScaleListener(view, scaleModel));
            this.doubleTapGestureDetector = new DoubleTapGestureDetector(context, new DoubleTapListener(view, scaleModel));
        }

        /// <summary>
        /// Must run after the view is laid out, because the scale detector caches the view's size
        /// here.
        /// </summary>
        public void Init()
        {
            CustomViewPager.AllowTouch = true;

            this.scaleGestureDetector.Init();
        }

        public bool OnTouch(MotionEvent e)
        {
            // Every event goes to pinch-and-pan first, then to double tap, and both always receive
            // it.
            scaleGestureDetector?.OnTouchEvent(e);
            doubleTapGestureDetector?.OnTouchEvent(e);
            
            return true;
        }

        /// <summary>
        /// After Dispose, OnTouch does nothing, because of the null checks.
        /// </summary>
        public void Dispose()
        {
            scaleGestureDetector?.Clean();
            doubleTapGestureDetector?.Clean();

            scaleGestureDetector = null;
            doubleTapGestureDetector = null;
        }
    }


    /// <summary>
    /// A ViewPager that neither handles nor intercepts touches while AllowTouch is false.
    /// </summary>
    public class CustomViewPager : AndroidX.ViewPager.Widget.ViewPager
    {
        /// <summary>
        /// Static, so one flag is shared by every pager and by the zoom code; each pager's
        /// construction, attach and detach sets it back to true.
        /// </summary>
        public static bool AllowTouch { get; set; }

        public CustomViewPager(global::Android.Content.Context context, global::Android.Util.IAttributeSet attr) : base(context, attr)
        {
            AllowTouch = true;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (!AllowTouch)
            {
                // While a page is zoomed, the pager does not swipe.
                return false;
            }

            return base.OnTouchEvent(e);
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            AllowTouch = true;
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            AllowTouch = true;
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            try
            {
                if (!AllowTouch)
                {
                    // Not intercepting lets the zoomed child receive the drags.
                    return false;
                }

                return base.OnInterceptTouchEvent(ev);
            }
            catch (Java.Lang.IllegalArgumentException)
            {
                // An IllegalArgumentException from the base pager is treated as not intercepting.
                return false;
            }
        }
    }
}
