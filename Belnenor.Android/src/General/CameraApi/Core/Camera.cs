/*
 * Shared base for camera backends. It holds the Parameters object that the caller reads and
 * writes, the handlers that errors and events go to, the view container and the MediaRecorder. The
 * constructor asks the subclass for camera ids, stores their count in Parameters, and prepares
 * fixed photo and video files in the app's external files directory, writing their paths back into
 * Parameters. Subclasses open, close and capture. For video, a subclass creates the recorder and
 * sets its sources and output, then calls the base SetUpMediaRecorder to set size and encoders and
 * prepare it, before StartMediaRecorder starts it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Widget;
using Java.IO;
using Belnenor.Android.General.CameraApi.EventArgs;
using Belnenor.Models;
using AndroidX.Core.Content;
using Point = Android.Graphics.Point;

namespace Belnenor.Android.General.CameraApi.Core
{
    public abstract class Camera : ICameraEvents
    {
        #region Props

        public EventHandler<ExceptionArgs> ExceptionHandler { get; set; }
        public EventHandler<CameraArgs> CameraEventHandler { get; set; }
        public Parameters Parameters { get; set; }
        protected Context Context;
        public MediaRecorder MediaRecorder { get; set; }
        public FrameLayout CameraViewContainer { get; set; }

        private Java.IO.File videoFile;

        protected Java.IO.File VideoFile
        {
            get
            {
                // If videoFile is null, reading AbsolutePath throws and the catch creates a new
                // file, so a null field is replaced when read instead of being returned.
                try
                {
                    _ = videoFile.AbsolutePath;
                }
                catch
                {
                    videoFile = CreateNewFile(EResourceType.Video);
                }

                return videoFile;
            }
            set => videoFile = value;
        }

        private Java.IO.File photoFile;

        protected Java.IO.File PhotoFile
        {
            get
            {
                // The same replacement on read as VideoFile, for the image file.
                try
                {
                    _ = photoFile.AbsolutePath;
                }
                catch
                {
                    photoFile = CreateNewFile(EResourceType.Image);
                }

                return photoFile;
            }
            set => photoFile = value;
        }

        protected List<int> CameraIds;

        /// <summary>
        /// Set by subclasses through ChooseVideoSize before the base SetUpMediaRecorder reads it.
        /// </summary>
        protected CameraSize VideoSize;

        #endregion

        #region Initialize

        /// <summary>
        /// CameraPermissionsGranted checks these by index: 0 is the camera, 1 is audio recording.
        /// </summary>
        private readonly string[] cameraPermissions = { Manifest.Permission.Camera, Manifest.Permission.RecordAudio };

        protected Camera(Context context, Parameters parameters)
        {
            Context = context;
            Parameters = parameters;
            CameraIds = new List<int>();
            // GetCameraIds is a subclass override called from this constructor, so it runs before
            // the subclass constructor body and must not depend on subclass fields.
            CameraIds = GetCameraIds();
            Parameters.CameraCount = CameraIds.Count;
            // Parameters has to be assigned before this, because CreateNewFile writes PhotoPath
            // and VideoPath into it.
            PhotoFile = CreateNewFile(EResourceType.Image);
            VideoFile = CreateNewFile(EResourceType.Video);
        }

        #endregion

        #region Abstract

        public abstract void CloseCamera();

        public abstract void OpenCamera();

        public abstract void CreateCaptureSession(EventHandler<PhotoArgs> photoEventHandler);

        protected abstract List<int> GetCameraIds();

        protected abstract int GetCameraId();

        #endregion

        #region Camera

        public virtual void StartMediaRecorder()
        {
            // Needs a prepared recorder; CameraV1 builds one before it calls this.
            MediaRecorder.Start();
        }

        public virtual void StopMediaRecorder()
        {
        }

        public virtual void FocusCamera(Point focusPoint)
        {
        }

        /// <summary>
        /// Expects MediaRecorder to exist with its sources (audio only with sound enabled), output
        /// file and output format already set, as subclasses do before calling this. A Prepare
        /// failure goes to ExceptionHandler and is not thrown.
        /// </summary>
        protected virtual void SetUpMediaRecorder()
        {
            MediaRecorder.SetVideoSize(VideoSize.Width, VideoSize.Height);
            MediaRecorder.SetVideoEncoder(VideoEncoder.H264);

            if (Parameters.IsSoundEnabled)
            {
                MediaRecorder.SetAudioEncoder(AudioEncoder.Default);
            }

            try
            {
                // Prepare needs every setting made before it, both by the subclass and above.
                MediaRecorder.Prepare();
            }
            catch (System.Exception e)
            {
                ExceptionHandler?.Invoke(this, new ExceptionArgs(e));
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Maps the quality to a target height: Quality480p 480, Quality720p 720, Quality1080p 1080.
        /// It returns the closest size, and an unknown quality keeps index 0. An empty list gives
        /// index -1, so ElementAt throws.
        /// </summary>
        protected CameraSize ChooseVideoSize(List<CameraSize> sizes)
        {
            var index = 0;

            switch (Parameters.VideoRecordQuality)
            {
                case EVideoQuality.Quality480p:
                    index = CameraSizeHelper.SelectSizeIndex(sizes, 480);
                    break;
                case EVideoQuality.Quality720p:
                    index = CameraSizeHelper.SelectSizeIndex(sizes, 720);
                    break;

                case EVideoQuality.Quality1080p:
                    index = CameraSizeHelper.SelectSizeIndex(sizes, 1080);
                    break;

                default:
                    break;
            }

            return sizes.ElementAt(index);
        }

        #endregion

        #region Permissions

        protected bool CameraPermissionsGranted()
        {
            // Both the camera and the audio permission must be granted; audio is checked even when
            // sound is disabled.
            var isGranted =
                ContextCompat.CheckSelfPermission(Context, cameraPermissions[0]) == Permission.Granted &&
                ContextCompat.CheckSelfPermission(Context, cameraPermissions[1]) == Permission.Granted;

            // Before Android 6.0 (API 23) permissions are granted at install time, so true is
            // returned whatever the checks found.
            return Build.VERSION.SdkInt < BuildVersionCodes.M || isGranted;
        }

        #endregion

        #region Creaters

        private Java.IO.File CreateNewFile(EResourceType fileType)
        {
            // The file names are fixed, so each new file uses the same path and a new capture
            // overwrites the previous one.
            var fileName = fileType == EResourceType.Image ? "pic.jpeg" : "video.mp4";

            // GetExternalFilesDir(null) is the root of the app's own external files directory.
            var file = new Java.IO.File(Context.GetExternalFilesDir(null), fileName);
            if (fileType == EResourceType.Video)
            {
                Parameters.VideoPath = file.AbsolutePath;
            }
            else
            {
                Parameters.PhotoPath = file.AbsolutePath;
            }

            return file;
        }

        #endregion
    }
}
