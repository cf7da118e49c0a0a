/*
 * Drives the legacy android.hardware.Camera API for photos, tap-to-focus and video. OpenCamera
 * opens the device that GetCameraId picks, puts an AutoFixSurfaceView into CameraViewContainer
 * (the view starts the preview once its surface exists) and sizes that view from the supported
 * preview sizes. CloseCamera releases the device and empties the container. Recording uses the
 * same opened camera: StartMediaRecorder configures a MediaRecorder once and unlocks the camera
 * for it, and StopMediaRecorder tears the recorder down and locks the camera again. Errors while
 * opening, closing or focusing go to ExceptionHandler instead of being thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Views;
using Belnenor.Android.General.CameraApi.EventArgs;
using Belnenor.Android.General.CameraApi.CameraSupportV1.Listeners;
using Belnenor.Android.General.CameraApi.Core;

namespace Belnenor.Android.General.CameraApi.CameraSupportV1
{
    class CameraV1 : Core.Camera
    {
        #region Props

        private global::Android.Hardware.Camera camera;
        private AutoFixSurfaceView surfaceView;
        private IList<global::Android.Hardware.Camera.Size> availableSizes;

        #endregion

        #region Initialize

        public CameraV1(Context context, Parameters parameters) : base(context, parameters)
        {
        }

        #endregion

        #region Camera

        public override void OpenCamera()
        {
            Parameters.IsOppen = false;
            try
            {
                // Any camera already held is released before a new one is opened, so calling
                // OpenCamera twice does not hold two devices.
                SetCameraInstance();
                // The view gets this camera and the same exception handler, and starts the preview
                // from its SurfaceCreated callback once it has been attached.
                surfaceView = new AutoFixSurfaceView(Context, camera, ExceptionHandler);
                CameraViewContainer.AddView(surfaceView);
                // CameraSetup also fills availableSizes, which SetUpMediaRecorder later needs to
                // choose the video size.
                CameraSetup();
            }
            catch (System.Exception e)
            {
                ExceptionHandler?.Invoke(this, new ExceptionArgs(e));
            }
        }

        public override void CloseCamera()
        {
            try
            {
                Parameters.IsOppen = false;
                // Release frees the device; setting the field to null makes FocusCamera return
                // early and makes SetUpMediaRecorder open a new camera.
                camera?.Release();
                camera = null;
                CameraViewContainer.RemoveAllViews();
            }
            catch (System.Exception e)
            {
                ExceptionHandler?.Invoke(this, new ExceptionArgs(e));
            }
        }

        public override void CreateCaptureSession(EventHandler<PhotoArgs> photoEventHandler)
        {
            // The third TakePicture argument is the JPEG callback, which receives PhotoFile and
            // both handlers; camera is used directly, so an open camera is required.
            camera.TakePicture(null, null, new CameraCaptureStateListener(PhotoFile, photoEventHandler, ExceptionHandler));
        }

        public override void FocusCamera(Point focusPoint)
        {
            if (camera == null)
            {
                return;
            }

            // The point is turned into a small focus rectangle by CalculateTapArea.
            var focusRect = CalculateTapArea(focusPoint);

            // A running autofocus is cancelled before the parameters are changed.
            camera.CancelAutoFocus();

            var parameters = camera.GetParameters();
            parameters.FocusMode = "auto";
            if (parameters.FocusMode != "auto")
            {
                parameters.FocusMode = "auto";
            }

            // Focus areas are set only when the device supports at least one; otherwise only the
            // focus mode is applied.
            if (parameters.MaxNumFocusAreas > 0)
            {
                var focusAreas = new List<global::Android.Hardware.Camera.Area> {new global::Android.Hardware.Camera.Area(focusRect, 10000)};
                parameters.FocusAreas = focusAreas;
            }

            try
            {
                camera.CancelAutoFocus();
                camera.SetParameters(parameters);
                // The preview is restarted and one autofocus run begins; FocusListener puts
                // continuous-picture focus back when that run ends.
                camera.StartPreview();
                camera.AutoFocus(new FocusListener(camera));
            }
            catch (System.Exception e)
            {
                ExceptionHandler?.Invoke(this, new ExceptionArgs(e));
            }
        }

        #endregion

        #region Helpers

        private void CameraSetup()
        {
            // The last supported preview size sets the view's aspect ratio; if the list is empty,
            // the view keeps filling its measured space.
            availableSizes = camera.GetParameters().SupportedPreviewSizes;
            var availableSize = availableSizes.LastOrDefault();
            if (availableSize != null)
            {
                surfaceView.SetAspectRatio(availableSize.Width, availableSize.Height);
            }
        }

        private void SetCameraInstance()
        {
            camera?.Release();
            camera = null;
            camera = global::Android.Hardware.Camera.Open(GetCameraId());
        }

        #endregion

        #region Video

        protected override void SetUpMediaRecorder()
        {
            // Runs once per recording: StopMediaRecorder sets MediaRecorder to null, so the next
            // start builds a new one.
            if (MediaRecorder != null)
            {
                return;
            }

            // The camera OpenCamera opened and previews is kept; one is opened only when none is.
            if (camera == null)
                SetCameraInstance();
            MediaRecorder = new MediaRecorder();
            // Unlock hands the camera over to the media recorder and has to come before SetCamera.
            camera.Unlock();

            MediaRecorder.SetCamera(camera);
            // availableSizes comes from CameraSetup, so OpenCamera must have run first; the chosen
            // size is applied by the base class.
            var sizes = availableSizes.Select(availableSize =>
                new Core.CameraSize(availableSize.Width, availableSize.Height)
            ).ToList();
            VideoSize = ChooseVideoSize(sizes);

            MediaRecorder.SetVideoSource(VideoSource.Camera);
            if (Parameters.IsSoundEnabled)
            {
                MediaRecorder.SetAudioSource(AudioSource.Mic);
            }

            MediaRecorder.SetOutputFile(VideoFile.ToString());
            // Records while the preview keeps showing on the surface of the same view.
            MediaRecorder.SetPreviewDisplay(surfaceView.Holder.Surface);
            MediaRecorder.SetOutputFormat(OutputFormat.Mpeg4);
            // Fixed settings: 1.5 Mbit/s video, 80 kbit/s audio and 15 frames per second.
            MediaRecorder.SetVideoEncodingBitRate(1500000);
            MediaRecorder.SetAudioEncodingBitRate(80000);
            MediaRecorder.SetVideoFrameRate(15);

            // The base adds size and encoders, then calls Prepare.
            base.SetUpMediaRecorder();
        }

        public override void StartMediaRecorder()
        {
            // Builds and prepares the recorder first (nothing is done if one exists), and then the
            // base calls Start.
            SetUpMediaRecorder();
            base.StartMediaRecorder();
        }

        public override void StopMediaRecorder()
        {
            // The null-conditional calls let a stop without a recorder still reach Lock; Lock
            // takes the camera back so preview, focus and photos can use it again.
            MediaRecorder?.Stop();
            MediaRecorder?.Reset();
            MediaRecorder?.Release();
            MediaRecorder = null;
            camera.Lock();
        }

        #endregion

        #region Override

        protected override List<int> GetCameraIds()
        {
            var ids = new List<int> { };
            // Ids run from 0 to NumberOfCameras - 1; two cameras give [0, 1].
            for (var i = 0; i < global::Android.Hardware.Camera.NumberOfCameras; i++)
            {
                ids.Add(i);
            }

            return ids;
        }

        [Obsolete]
        protected override int GetCameraId()
        {
            // With exactly one camera, its id is returned whatever facing was asked for.
            if (Parameters.CameraCount == 1)
            {
                return CameraIds.FirstOrDefault();
            }

            var cameraInfo = new global::Android.Hardware.Camera.CameraInfo();
            // Otherwise the first camera whose facing matches is picked: asking for Front with
            // camera 0 facing back and camera 1 facing front gives 1; no match gives -1.
            foreach (var cameraId in CameraIds)
            {
                global::Android.Hardware.Camera.GetCameraInfo(cameraId, cameraInfo);
                if (Parameters.CameraFacing == CameraFacing.Back)
                {
                    if (cameraInfo.Facing != global::Android.Hardware.CameraFacing.Back)
                    {
                        continue;
                    }
                    else
                    {
                        return cameraId;
                    }
                }
                else
                {
                    if (cameraInfo.Facing == global::Android.Hardware.CameraFacing.Front)
                    {
                        return cameraId;
                    }
                }
            }

            return -1;
        }
        #endregion

        #region Static
        private static Rect CalculateTapArea(Point focusPoint)
        {
            // Builds a 100-by-100 rectangle from the tap point moved by -1000 on both axes: a tap
            // at (1000, 1000) gives (0, 0, 100, 100), and one at (500, 300) gives (-500, -700,
            // -400, -600).
            return new Rect(focusPoint.X - 1000,
                focusPoint.Y - 1000,
                focusPoint.X - 900, focusPoint.Y - 900);
        }

        #endregion
    }
}
