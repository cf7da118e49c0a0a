/*
 * A SurfaceView that shows a legacy camera preview and sizes itself to a given aspect ratio. It
 * registers itself as its own holder's callback: creating the surface starts the preview, and a
 * surface change stops it and starts it again. SetAspectRatio stores the ratio and requests
 * layout, and OnMeasure then fits the largest rectangle of that ratio inside the space it is
 * given. Camera errors go to the supplied handler instead of being thrown.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Hardware;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Belnenor.Android.General.CameraApi.EventArgs;

namespace Belnenor.Android.General.CameraApi.CameraSupportV1
{
    internal class AutoFixSurfaceView : SurfaceView, ISurfaceHolderCallback
    {
        private int ratioWidth;
        private int ratioHeight;
        private readonly global::Android.Hardware.Camera camera;
        private readonly EventHandler<ExceptionArgs> exceptionHandler;
        private ISurfaceHolder holder;

        public AutoFixSurfaceView(Context context, global::Android.Hardware.Camera camera, EventHandler<ExceptionArgs> exceptionHandler) : base(context)
        {
            this.camera = camera;
            this.exceptionHandler = exceptionHandler;

            holder = Holder;
            holder.AddCallback(this);

            // Before Honeycomb (API 11) a camera preview surface has to be of push-buffers type;
            // later versions set this on their own.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Honeycomb)
            {
                holder.SetType(SurfaceType.PushBuffers);
            }
        }

        public void SurfaceCreated(ISurfaceHolder holder)
        {
            StartCameraPreview(holder);
        }

        /// <summary>
        /// Nothing is released here; the camera is released by CameraV1.CloseCamera.
        /// </summary>
        public void SurfaceDestroyed(ISurfaceHolder holder)
        {
        }

        public void SurfaceChanged(ISurfaceHolder holder, [GeneratedEnum] Format format, int width, int height)
        {
            // Without a surface there is nothing to preview on.
            if (holder.Surface == null)
            {
                return;
            }

            try
            {
                // A failure to stop is reported, and the restart below still runs.
                camera.StopPreview();
            }
            catch (System.Exception e)
            {
                exceptionHandler.Invoke(this, new ExceptionArgs(e));
            }

            StartCameraPreview(Holder);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            var width = MeasureSpec.GetSize(widthMeasureSpec);
            var height = MeasureSpec.GetSize(heightMeasureSpec);

            // With no ratio set, the view takes the full measured size.
            if (ratioWidth == 0 || ratioHeight == 0)
            {
                SetMeasuredDimension(width, height);
            }
            else
            {
                // Limited by width when it is narrower than the ratio needs: a 1080x1920 space
                // with ratio 640x480 needs 2560 width, so the result is 1080 wide and 1080 * 480 /
                // 640 = 810 high.
                if (width < (float)height * ratioWidth / ratioHeight)
                {
                    SetMeasuredDimension(width, width * ratioHeight / ratioWidth);
                }
                else
                {
                    SetMeasuredDimension(height * ratioWidth / ratioHeight, height);
                }
            }
        }

        private void StartCameraPreview(ISurfaceHolder holder)
        {
            try
            {
                // The display surface has to be attached before StartPreview.
                camera.SetPreviewDisplay(holder);
                camera.StartPreview();
            }
            catch (System.Exception e)
            {
                exceptionHandler.Invoke(this, new ExceptionArgs(e));
            }
        }

        public void SetAspectRatio(int width, int height)
        {
            // A zero width or height is reported through the handler and the previous ratio is
            // kept, which also keeps OnMeasure from dividing by zero.
            if (width == 0 || height == 0)
            {
                exceptionHandler.Invoke(this, new ExceptionArgs(new ArgumentException("Size cannot be negative.")));
                return;
            }

            ratioWidth = width;
            ratioHeight = height;

            RequestLayout();
        }
    }
}
