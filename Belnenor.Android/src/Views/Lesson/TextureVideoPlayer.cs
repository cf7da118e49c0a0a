/*
 * Plays a looping video in a TextureView and positions this fragment's view inside a
 * CoordinateLayout. Init stores the source and geometry, and once the view's surface texture is
 * ready a MediaPlayer is created on it and prepared asynchronously. When preparation finishes, the
 * view is shrunk and made transparent, then the player seeks to 100 ms. When the seek completes,
 * playback continues or pauses according to playVideo, and after 200 ms the view gets its full
 * scaled size and becomes visible. Pause and Resume only touch the player once it is prepared, and
 * destroying the surface releases it.
 */
using System;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Belnenor.Android.General;
using Belnenor.Android.Widgets.Lesson;
using AndroidX.Fragment.App;
using Java.Lang;
using Object = Java.Lang.Object;
using Type = System.Type;

namespace Belnenor.Android.Views.Lesson
{
    public class TextureVideoPlayer : AndroidX.Fragment.App.Fragment, MediaPlayer.IOnPreparedListener, TextureView.ISurfaceTextureListener, MediaPlayer.IOnSeekCompleteListener
    {
        string url;
        float x;
        float y;
        float width;
        float height;
        float scaleRatio;

        TextureView videoTextureView;
        Surface videoSurface;
        MediaPlayer mediaPlayer;

        /// <summary>
        /// Requested play state, set by Pause and Resume; OnSeekComplete reads it to decide whether
        /// the video keeps running.
        /// </summary>
        bool playVideo;
        /// <summary>
        /// True only from OnPrepared until ManualDispose; keeps Pause and Resume from driving a
        /// player that is not yet prepared.
        /// </summary>
        bool isInitialized;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override global::Android.Views.View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = inflater.Inflate(Resource.Layout.TextureVideoPlayer, container, false);
            videoTextureView = view.FindViewById<TextureView>(Resource.Id.videoTextureView);
            videoTextureView.SurfaceTextureListener = this;
            videoTextureView.SetOpaque(false);

            // Both flags are reset whenever the view is created again.
            playVideo = false;
            isInitialized = false;

            return view;
        }

        /// <summary>
        /// Must be called before the surface texture becomes available, because
        /// OnSurfaceTextureAvailable returns without creating a player while url is null or empty.
        /// Width and height are later multiplied by scaleRatio, but x and y are not.
        /// </summary>
        public void Init(string url, float x, float y, float width, float height, float scaleRatio)
        {
            this.url = url;
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.scaleRatio = scaleRatio;
        }

        public void OnSurfaceTextureAvailable(SurfaceTexture surface, int width, int height)
        {
            if (string.IsNullOrEmpty(url) || videoTextureView == null)
            {
                return;
            }
            // The Surface wraps the view's texture so the player renders into it; PrepareAsync
            // returns at once and the work continues in OnPrepared.
            videoSurface = new Surface(videoTextureView.SurfaceTexture);
            mediaPlayer = new MediaPlayer();
            mediaPlayer.Reset();
            mediaPlayer.SetDataSource(url);
            mediaPlayer.SetSurface(videoSurface);
            mediaPlayer.SetOnPreparedListener(this);
            mediaPlayer.PrepareAsync();
        }

        public void OnPrepared(MediaPlayer mp)
        {
            try
            {
                // If the fragment's view is gone by now, isInitialized stays false, so a later
                // Resume will not start the player.
                if (View == null)
                {
                    return;
                }
                isInitialized = true;

                mediaPlayer.Looping = true;

                //hide while the seek thing is ongoing, otherwise it shows the first couple of frames
                CoordinateLayout.LayoutParams layoutParams = new CoordinateLayout.LayoutParams(UIHelper.ConvertToInt(20f * scaleRatio), UIHelper.ConvertToInt(20f * scaleRatio), UIHelper.ConvertToInt(x), UIHelper.ConvertToInt(y))
                {
                    HorizontalPivot = CoordinateLayout.HorizontalPivot.Left,
                    VerticalPivot = CoordinateLayout.VerticalPivot.Top
                };
                View.LayoutParameters = layoutParams;
                View.Alpha = 0;

                mediaPlayer.SetOnSeekCompleteListener(this);
                // The reveal continues in OnSeekComplete once this seek finishes.
                mediaPlayer.SeekTo(100);
            }
            catch
            {
            }
        }

        public bool OnSurfaceTextureDestroyed(SurfaceTexture surface)
        {
            ManualDispose();
            // Returning true tells the TextureView that no more rendering will happen into this
            // SurfaceTexture.
            return true;
        }

        public void Pause()
        {
            // Recorded even before preparation, so OnSeekComplete pauses the video right after
            // starting it.
            playVideo = false;

            //mediaPlayer.Stop() doesn't work well, the video restarts again from start
            if (isInitialized && mediaPlayer != null && mediaPlayer.IsPlaying)
            {
                mediaPlayer?.Pause();
            }
        }

        public void Resume()
        {
            // If the player is not prepared yet, playback begins in OnSeekComplete instead.
            playVideo = true;
            if (isInitialized)
            {
                mediaPlayer?.Start();
            }
        }

        public void OnSurfaceTextureSizeChanged(SurfaceTexture surface, int width, int height)
        {
        }

        public void OnSurfaceTextureUpdated(SurfaceTexture surface)
        {
        }

        public void ManualDispose()
        {
            // The field is cleared afterwards, so later Pause, Resume and seek callbacks do
            // nothing.
            mediaPlayer?.Stop();
            mediaPlayer?.Release();
            mediaPlayer?.Dispose();
            videoSurface?.Dispose();
            mediaPlayer = null;

            isInitialized = false;
        }

        public override void OnViewCreated(global::Android.Views.View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
        }

        public void OnSeekComplete(MediaPlayer mp)
        {
            if (View != null)
            {
                // Playback is started and then paused at once when playVideo is false, so the
                // video runs only if Resume was called.
                mediaPlayer?.Start();
                if (!playVideo)
                {
                    mediaPlayer?.Pause();
                }

                // Waits 200 ms off the UI thread, then restores the full size on the UI thread.
                // For example, width 320, height 180 and scaleRatio 1.5 give a 480 by 270 view.
                Task.Run(async () =>
                {
                    await Task.Delay(200);

                    // A null Activity means the fragment is detached, so the view stays small and
                    // transparent.
                    if (Activity != null)
                    {
                        Activity.RunOnUiThread(() =>
                        {
                            try
                            {
                                CoordinateLayout.LayoutParams layoutParams = new CoordinateLayout.LayoutParams(UIHelper.ConvertToInt(width * scaleRatio), UIHelper.ConvertToInt(height * scaleRatio), UIHelper.ConvertToInt(x), UIHelper.ConvertToInt(y))
                                {
                                    HorizontalPivot = CoordinateLayout.HorizontalPivot.Left,
                                    VerticalPivot = CoordinateLayout.VerticalPivot.Top
                                };

                                View.LayoutParameters = layoutParams;
                                View.Alpha = 1;
                            }
                            catch
                            {
                            }
                        });
                    }
                });
            }
        }
    }
}
