/*
 * Shows one project resource, either an image or a video, and lets images be pinch-zoomed.
 * OnViewCreated finds the views, and OnResume branches on the view model's type. A video gets its
 * source and thumbnail and shows the thumbnail with a play button. Any other type hides the video
 * controls and waits for the first global layout to attach a ZoomScaleDetector as the view's touch
 * listener. Playing swaps the thumbnail for the video. Touching the video, or the page becoming
 * invisible, stops it and shows the thumbnail again.
 */
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views.Fragments;
using Belnenor.Core;
using Belnenor.Models;

namespace Belnenor.Android
{
    public class UserProjectResourceFragment : MvxFragment<UserProjectResourceViewModel>, ViewTreeObserver.IOnGlobalLayoutListener, View.IOnTouchListener
    {
        private ZoomScaleDetector zoomScaleDetector;

        private EResourceType resourceType;

        private ImageView playImage;
        private AppImageView imageResource;
        private VideoView videoPlayer;

        /// <summary>
        /// This is reset in each OnViewCreated, so a recreated view gets its own detector.
        /// </summary>
        private bool isInitialized;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);

            return this.BindingInflate(Resource.Layout.fragment_userpoject_resource, null);
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            isInitialized = false;

            imageResource = View.FindViewById<AppImageView>(Resource.Id.popup_imageView);
            playImage = View.FindViewById<ImageView>(Resource.Id.popup_play_imageView);
            videoPlayer = View.FindViewById<VideoView>(Resource.Id.popup_videoView);

        }

        public override void OnResume()
        {
            base.OnResume();

            resourceType = ViewModel.Type;

            // OnResume can run many times for the same view, so each pass first takes off what an
            // earlier one added; OnDestroyView removes it.
            if (resourceType == EResourceType.Video)
            {
                videoPlayer.SetVideoURI(Uri.Parse(ViewModel.Url));

                imageResource.ImageUrl = ViewModel.ThumbUrl;

                // The video stays hidden until the play button is clicked.
                videoPlayer.Visibility = ViewStates.Gone;

                videoPlayer.Touch -= VideoPlayer_Touch;
                playImage.Click -= PlayImage_Click;
                videoPlayer.Touch += VideoPlayer_Touch;
                playImage.Click += PlayImage_Click;
            }
            else
            {
                View.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
                View.ViewTreeObserver.AddOnGlobalLayoutListener(this);

                playImage.Visibility = ViewStates.Gone;
                videoPlayer.Visibility = ViewStates.Gone;
            }
        }

        public void OnGlobalLayout()
        {
            // Global layout fires on every layout pass, and the flag makes the detector get
            // created only once per view.
            if (!isInitialized)
            {
                isInitialized = true;

                zoomScaleDetector = new ZoomScaleDetector(Context, View);
                View.SetOnTouchListener(this);
                zoomScaleDetector.Init();
            }
        }

        public bool OnTouch(View v, MotionEvent e)
        {
            zoomScaleDetector?.OnTouch(e);
            // Returning true consumes every touch on the root view, so the detector receives the
            // whole gesture.
            return true;
        }

        public ImageView CurrentImage => imageResource;

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            View.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);

            // The handlers were added only for videos, so only videos remove them.
            if (resourceType == EResourceType.Video)
            {
                videoPlayer.Touch -= VideoPlayer_Touch;
                playImage.Click -= PlayImage_Click;
            }
        }

        public override bool UserVisibleHint 
        { 
            get => base.UserVisibleHint; 
            
            set
            {
                base.UserVisibleHint = value;

                // Becoming invisible, for example when paged away, stops a playing video.
                if (value == false)
                {
                    StopVideo();
                }
            }
        }

        /// <summary>
        /// Any touch on the playing video stops it.
        /// </summary>
        private void VideoPlayer_Touch(object sender, View.TouchEventArgs e) => StopVideo();

        private void PlayImage_Click(object sender, System.EventArgs e)
        {
            imageResource.Visibility = ViewStates.Gone;
            playImage.Visibility = ViewStates.Gone;
            videoPlayer.Visibility = ViewStates.Visible;
            // Each play starts from the beginning.
            videoPlayer.SeekTo(0);
            videoPlayer.Start();
        }

        private void StopVideo()
        {
            // For other resource types this does nothing, so their visibility is left alone.
            if (resourceType == EResourceType.Video)
            {
                videoPlayer.StopPlayback();
                imageResource.Visibility = ViewStates.Visible;
                videoPlayer.Visibility = ViewStates.Gone;
                playImage.Visibility = ViewStates.Visible;
            }
        }
    }
}
