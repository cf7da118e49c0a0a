/*
 * Wraps a camera object picked by Android version and drives photo capture and video recording
 * from one set of parameters. StartUsing reads the camera mode and either starts a capture session
 * or toggles recording. Recording state lives in a flag plus a one-shot timer that ends recording
 * after the maximum length. Resume and Pause open and close the camera, and a denied permission
 * result stops Resume from opening it. Exceptions from capture or recording start go to the
 * camera's ExceptionHandler instead of being thrown.
 */
using System;
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Widget;
using Belnenor.Android.General.CameraApi.Core;
using Belnenor.Android.General.CameraApi.CameraSupportV1;
using Belnenor.Android.General.CameraApi.CameraSupportV2;
using Belnenor.Android.General.CameraApi.EventArgs;
using Parameter = Belnenor.Android.General.CameraApi.Core.Parameters;

namespace Belnenor.Android.General.CameraApi
{
    class CameraHelper
    {
        private readonly Core.Camera camera;

        /// <summary>
        /// One-shot timer: its period is Timeout.Infinite, so each recording start arms it to fire
        /// once after VideoMaxMilliseconds.
        /// </summary>
        private Timer timer;
        /// <summary>
        /// Read by TakeVideo to decide between start and stop, and by StopRecordingVideo so a later
        /// timer callback after a manual stop returns early.
        /// </summary>
        private bool isRecordingVideo;
        private readonly Parameter cameraParameters;

        Context context;

        public EventHandler<PhotoArgs> PhotoEventHandler;
        public EventHandler<VideoArgs> VideoEventHandler;

        public ICameraEvents CameraEvents => camera;
        public bool NoPermissionGranted { get; set; }

        public CameraHelper(Context context, Parameter parameters)
        {
            this.context = context;
            camera = GetCamera(context, parameters);
            cameraParameters = parameters;
            NoPermissionGranted = false;
        }

        /// <summary>
        /// Does nothing unless the parameters report the camera as open; a failure is reported to
        /// ExceptionHandler, or dropped if none is set.
        /// </summary>
        void TakePicture()
        {
            if (!cameraParameters.IsOppen)
                return;

            try
            {
                camera.CreateCaptureSession(PhotoEventHandler);
            }
            catch (System.Exception e)
            {
                camera.ExceptionHandler?.Invoke(this, new ExceptionArgs(e));
            }
        }

        /// <summary>
        /// Each call toggles recording. With VideoMaxMilliseconds at 10000, a second call after 4 s
        /// stops it; when the timer fires at 10 s the flag is already false and nothing happens.
        /// </summary>
        void TakeVideo()
        {
            if (isRecordingVideo)
            {
                StopRecordingVideo();
                return;
            }
            //Stop recording after video max milliseconds; the last recording's timer is dropped first
            timer?.Dispose();
            timer = new Timer((state) => { StopRecordingVideo(); }, null, cameraParameters.VideoMaxMilliseconds, Timeout.Infinite);
            StartRecordingVideo();
        }

        void StartRecordingVideo()
        {
            try
            { 
                // The flag is set before starting; if the start throws it is reset and no
                // StartRecording event is raised.
                isRecordingVideo = true;
                camera.StartMediaRecorder();
            }
            catch (System.Exception e)
            {
                isRecordingVideo = false;
                camera.ExceptionHandler?.Invoke(this, new ExceptionArgs(e));
                return;
            }

            VideoEventHandler?.Invoke(this, new VideoArgs(VideoState.StartRecording));
        }

        void StopRecordingVideo()
        {
            if (!isRecordingVideo)
                return;
            // Cleared before stopping the recorder, so a repeat stop call returns at the check
            // above.
            isRecordingVideo = false;
            camera.StopMediaRecorder();

            VideoEventHandler?.Invoke(this, new VideoArgs(VideoState.StopRecording));
        }

        public void StartUsing()
        {
            // Any mode other than Video or Photo does nothing.
            switch (cameraParameters.CameraMode)
            {
                case CameraMode.Video:
                    TakeVideo();
                    break;
                case CameraMode.Photo:
                    TakePicture();
                    break;
            }
        }

        public void Resume()
        {
            // Once a denial has set NoPermissionGranted, Resume skips opening the camera until the
            // property is set back to false.
            if (NoPermissionGranted == false)
                camera.OpenCamera();
        }

        public void Pause()
        {
            camera.CloseCamera();
        }

        public void SwitchFacing()
        {
            // Any facing other than Back becomes Back.
            cameraParameters.CameraFacing = (cameraParameters.CameraFacing == Core.CameraFacing.Back) ? Core.CameraFacing.Front
                : Core.CameraFacing.Back;
            Restart();
        }

        public void Restart()
        {
            // Only an open camera is restarted; the reopen goes through Resume and its permission
            // check.
            if (!CameraParameters.IsOppen)
                return;
            Pause();
            Resume();
        }

        public Parameter CameraParameters => camera.Parameters;

        public void SetCameraViewContainer(FrameLayout view)
        {
            camera.CameraViewContainer = view;
        }

        private static Core.Camera GetCamera(Context context, Parameter parameters)
        {
            // API level 21 and above get CameraV2; older devices get CameraV1.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Lollipop)
                return new CameraV2(context, parameters);

            return new CameraV1(context, parameters);
        }

        public bool FocusCamera(MotionEvent e)
        {
            // Touch coordinates are truncated to whole pixels, and the method always returns true.
            camera.FocusCamera(new Point((int)e.GetX(), (int)e.GetY()));
            return true;
        }

        public void OnCameraRequestPermissionsResult(object sender, CameraArgs args)
        {
            // Any result other than Granted marks permission as missing.
            if (args.CameraPermission == CameraPermission.Granted)
            {
                Resume();
            }
            else
            {
                NoPermissionGranted = true;
            }
        }
    }
}
