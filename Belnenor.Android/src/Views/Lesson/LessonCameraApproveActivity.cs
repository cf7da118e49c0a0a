/*
 * Shows the photo or recorded video just taken for a lesson so the user can approve it or retake
 * it. OnCreate picks one of two layouts by lesson type, then InitViews looks up the views, plays
 * the button fly-in and, for video, writes a thumbnail JPEG over PhotoPath before the preview
 * image loads that same file. InitEvents and DestroyEvents attach and remove the same set of
 * handlers, and the video handlers keep the video view and play button in step. Retake clears
 * FFImageLoading's memory cache and closes the screen, while approve passes the typed description
 * to the view model before moving on to congratulations.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Text;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using FFImageLoading;
using Java.IO;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Presenters.Attributes;
using MvvmCross.Platforms.Android.Views;
using Belnenor.Android.General;
using Belnenor.Android.Widgets;
using Belnenor.Common;
using Belnenor.Core.ViewModels;
using Belnenor.Models;
using Size = Android.Util.Size;

namespace Belnenor.Android.Views.Lesson
{


    [Activity(ScreenOrientation = ScreenOrientation.Landscape, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class LessonCameraApproveActivity : MvxActivity<TakePictureApproveScreenViewModel>
    {
        private IAnalyticsServices analyticsServices;
        /// <summary>
        /// Static, so one retriever is shared by every instance of this activity; CreateVideoThumb
        /// only points it at the current video.
        /// </summary>
        static MediaMetadataRetriever mediaMetadataRetriever = new MediaMetadataRetriever();
        private View playButton;
        private VideoView approveVideo;
        private RelativeLayout retakeLayout;
        private RelativeLayout approveLayout;
        private ExtendedEditText descriptionEditText;
        private LinearLayout approveButtonsContainer;
        private Animation flyInAnimation;
        private ImageView closeApproveButton;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Only the two sign-language lesson types get the layout with a description field.
            // Both layouts are searched with the same ids, and FindViewById returns null for views
            // the chosen layout lacks, which is why approveLayout and approveButtonsContainer are
            // null-checked later.
            if (ViewModel.LessonType == ELessonType.American_sign_language 
                || ViewModel.LessonType == ELessonType.American_sign_language_original)
            {
                SetContentView(Resource.Layout.activity_sign_language_approve);
            }
            else
            {
                SetContentView(Resource.Layout.activity_lesson_preview);
            }
            // InitViews must come first because InitEvents attaches handlers to the fields it
            // fills. Analytics is resolved afterwards, just before the screen and event are
            // tracked.
            InitViews();
            InitEvents();
            analyticsServices = IoCWrapper.Resolve<IAnalyticsServices>();
            analyticsServices.TrackScreen("Approve Photo");
            Dictionary<object, object> properties = new Dictionary<object, object>
            {
                { "Course Name", ViewModel.CourseName },
                { "Lesson Name", ViewModel.LessonName }
            };
            analyticsServices.TrackEvent("Approve photo", properties);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Stops any playback when the activity is destroyed, then removes the handlers that
            // InitEvents added.
            approveVideo.StopPlayback();
            DestroyEvents();
        }

        public void InitViews()
        {
            approveVideo = FindViewById<VideoView>(Resource.Id.lesson_preview_video);
            playButton = FindViewById(Resource.Id.play_imageview);
            retakeLayout = FindViewById<RelativeLayout>(Resource.Id.lesson_preview_try_again_layout);
            approveLayout = FindViewById<RelativeLayout>(Resource.Id.lesson_preview_approve_button);
            descriptionEditText = FindViewById<ExtendedEditText>(Resource.Id.sign_language_preview_description_edittext);
            approveButtonsContainer = FindViewById<LinearLayout>(Resource.Id.lesson_preview_approve_buttons_container);
            flyInAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.lesson_fly_in);
            closeApproveButton = FindViewById<ImageView>(Resource.Id.lesson_preview_close_button);
            
            // The null-conditional skips the animation when the chosen layout has no button
            // container.
            RunOnUiThread(() => { approveButtonsContainer?.StartAnimation(flyInAnimation); });
            
            // The thumbnail step has to run before the image is loaded below, since for video it
            // writes the JPEG to PhotoPath and the preview then shows that file.
            if (ViewModel.ResourceType == EResourceType.Video)
            {
                SetupApproveVideo();
            }
            var fileUri = global::Android.Net.Uri.FromFile(new Java.IO.File(ViewModel.PhotoPath));
            var previewImageView = FindViewById<AppImageView>(Resource.Id.lesson_preview_image);
            // Setting the URL to empty first means the property really changes, even when the file
            // URI matches the one set before.
            previewImageView.ImageUrl = string.Empty;
            previewImageView.ImageUrl = fileUri.ToString();
        }

        private void InitEvents()
        {
            // Both the retake layout and the close button call RetakeClick, so they behave the
            // same way.
            playButton.Click += PlayVideo;
            approveVideo.Touch += StopVideo;
            approveVideo.Completion += OnStopPlayback;
            retakeLayout.Click += RetakeClick;
            closeApproveButton.Click += RetakeClick;
            if (approveLayout != null)
            {
                approveLayout.Click += ApproveClick;
            }
        }

        /// <summary>
        /// Must stay an exact mirror of InitEvents, with the same handlers and the same null check,
        /// so nothing stays attached after destroy.
        /// </summary>
        private void DestroyEvents()
        {
            playButton.Click -= PlayVideo;
            approveVideo.Touch -= StopVideo;
            approveVideo.Completion -= OnStopPlayback;
            retakeLayout.Click -= RetakeClick;
            closeApproveButton.Click -= RetakeClick;
            if (approveLayout != null)
            {
                approveLayout.Click -= ApproveClick;
            }
        }


        private void RetakeClick(object sender, EventArgs e)
        {
            Dictionary<object, object> properties = new Dictionary<object, object>
            {
                { "Course Name", ViewModel.CourseName },
                { "Lesson Name", ViewModel.LessonName }
            };
            analyticsServices.TrackEvent("Approve photo - Retake", properties);
            
            // Clears FFImageLoading's in-memory cache so that a new picture later loaded from the
            // same file URI is decoded again and not taken from memory.
            ImageService.Instance.InvalidateMemoryCache();
            ViewModel.CloseApprove();
        }

        private void ApproveClick(object sender, System.EventArgs e)
        {
            // The description is copied before the command runs so the view model has it when it
            // moves on.
            ViewModel.Description = descriptionEditText.Text;
            ViewModel.CongratulationsCommand();
        }

        /// <summary>
        /// When the video ends, the play button reappears so it can be played again.
        /// </summary>
        private void OnStopPlayback(object sender, EventArgs e)
        {
            playButton.Visibility = ViewStates.Visible;
        }

        private void PlayVideo(object sender, EventArgs e)
        {
            approveVideo.Visibility = ViewStates.Visible;
            approveVideo.Start();
            playButton.Visibility = ViewStates.Invisible;
        }

        /// <summary>
        /// Touch fires for every touch event. The IsPlaying guard means only a touch during
        /// playback stops it, and touches on an idle video do nothing.
        /// </summary>
        private void StopVideo(object sender, View.TouchEventArgs e)
        {
            if (!approveVideo.IsPlaying)
                return;
            approveVideo.StopPlayback();
            approveVideo.Visibility = ViewStates.Invisible;
            playButton.Visibility = ViewStates.Visible;
        }

        private void SetupApproveVideo()
        {
            CreateVideoThumb();
            // The video is set from a parsed URI string, while the photo above is built with
            // Uri.FromFile.
            approveVideo.SetVideoURI(global::Android.Net.Uri.Parse(ViewModel.VideoPath));
            playButton.Visibility = ViewStates.Visible;
        }

        private void CreateVideoThumb()
        {
            mediaMetadataRetriever.SetDataSource(ViewModel.VideoPath);
            Bitmap bitmap;
            // Before Android 10 (Q) the path-based API with full-screen kind is used. From Q on,
            // the File-and-Size overload is used, asking for the video's own dimensions, so a
            // 1920×1080 video asks for a 1920×1080 thumbnail.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Q)
                bitmap = ThumbnailUtils.CreateVideoThumbnail(ViewModel.VideoPath, ThumbnailKind.FullScreenKind);
            else
                bitmap = ThumbnailUtils.CreateVideoThumbnail(new Java.IO.File(ViewModel.VideoPath), GetThumbSize(ViewModel.VideoPath), new global::Android.OS.CancellationSignal());
            byte[] data;
            using (var memory = new MemoryStream())
            {
                // At JPEG quality 90. If no bitmap was produced, nothing is compressed and data is
                // an empty array.
                bitmap?.Compress(Bitmap.CompressFormat.Jpeg, 90, memory);
                data = memory.ToArray();
            }

            // The thumbnail is written only when PhotoPath is set, and it overwrites whatever file
            // is there.
            if (ViewModel.PhotoPath != null)
                System.IO.File.WriteAllBytes(ViewModel.PhotoPath, data);
        }

        /// <summary>
        /// Uses its own retriever, released right after reading. Width and height come back as
        /// strings and are parsed into the Size used for the thumbnail.
        /// </summary>
        private Size GetThumbSize(String path)
        {
            MediaMetadataRetriever retriever = new MediaMetadataRetriever();
            retriever.SetDataSource(path);
            var width = retriever.ExtractMetadata(MetadataKey.VideoWidth);
            var height = retriever.ExtractMetadata(MetadataKey.VideoHeight);
            retriever.Release();
            return new Size(int.Parse(width), int.Parse(height));
        }
    }
}
