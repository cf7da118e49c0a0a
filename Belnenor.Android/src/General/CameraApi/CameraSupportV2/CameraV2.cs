/*
 * Runs an Android Camera2 device for preview, video recording and single JPEG photos, opening it
 * through a chain of callbacks. OpenCamera adds a fresh AutoFitTextureView to the container and
 * starts a handler thread. Once the texture exists, SetupCamera picks the preview size and
 * SetCameraInstance takes CameraOpenCloseLock's permit and asks CameraManager to open the device.
 * CameraStateListener then stores the device, calls StartPreview and gives the permit back, and
 * CameraCaptureListener starts the repeating request. CreateCaptureSession later opens a
 * still-capture session whose JPEG reader hands the photo to ImageAvailableListener, while
 * Parameters.IsOppen and IsOppening, shared with the listeners, decide whether OpenCamera and
 * CloseCamera act.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Hardware.Camera2;
using Android.Hardware.Camera2.Params;
using Android.Media;
using Android.OS;
using Android.Util;
using Android.Views;
using Java.Lang;
using Java.Util;
using Java.Util.Concurrent;
using Belnenor.Android.General.CameraApi.CameraSupportV2.Listeners;
using Belnenor.Android.General.CameraApi.Core;
using Belnenor.Android.General.CameraApi.EventArgs;
using File = Java.IO.File;
using Math = Java.Lang.Math;
using Object = Java.Lang.Object;
using Surface = Android.Views.Surface;

namespace Belnenor.Android.General.CameraApi.CameraSupportV2
{
    public class CameraV2 : Core.Camera
    {
        /// <summary>
        /// The lock starts with one permit, which SetCameraInstance takes and CameraStateListener
        /// or CloseCamera's finally returns. The view built here is replaced on every OpenCamera.
        /// </summary>
        public CameraV2(Context context, Parameters parameters) : base(context, parameters)
        {
            CameraOpenCloseLock = new Semaphore(1);
            stateListener = new CameraStateListener(this);
            surfaceTextureListener = new CameraSurfaceTextureListener(this);
            textureView = new AutoFitTextureView(context);
            availableSizes = new List<Size>();
            
        }

        private readonly CameraSurfaceTextureListener surfaceTextureListener;
        private readonly CameraStateListener stateListener;
        private HandlerThread cameraThread;
        private Size previewSize;
        private List<Surface> outputSurfaces;
        private ImageReader reader;
        private CaptureRequest.Builder captureBuilder;
        /// <summary>
        /// SurfaceTexture output sizes read by SetupCamera; it stays empty until then, and
        /// SetUpMediaRecorder picks the video size from it.
        /// </summary>
        private IReadOnlyList<Size> availableSizes;
        private AutoFitTextureView textureView;
        private Handler cameraHandler;
        private CaptureRequest.Builder previewBuilder;
        private CameraCharacteristics cameraCharacteristics;
        private ImageAvailableListener readerListener;
        public CameraDevice CameraDevice { get; set; }
        public Semaphore CameraOpenCloseLock { get; set; }
        public CameraCaptureSession PreviewSession { get; set; }
        private List<Surface> surfaces;
        /// <summary>
        /// Taken from the view in SetupCamera and used as a target by StartPreview and
        /// SetupPhotoCamera; CloseCamera clears it.
        /// </summary>
        private SurfaceTexture texture;

        /// <summary>
        /// Without camera permissions, CameraEventHandler receives CameraPermission.Request and
        /// nothing else happens.
        /// </summary>
        public override void OpenCamera()
        {
            if (!CameraPermissionsGranted())
            {
                CameraEventHandler?.Invoke(this, new CameraArgs(CameraPermission.Request));
                return;
            }

            // A call during or after a successful open does nothing. IsOppening is cleared by
            // CameraCaptureListener.OnReady, by CameraStateListener's error, disconnect and closed
            // callbacks, or by a lock timeout in SetCameraInstance.
            if (Parameters.IsOppen || Parameters.IsOppening)
            {
                return;
            }

            Parameters.IsOppening = true;

            // A new view is needed each time because CloseCamera removes every view from the
            // container.
            textureView = new AutoFitTextureView(Context);

            if (textureView.Parent == null)
            {
                CameraViewContainer.AddView(textureView);
            }
            
            // The handler must exist before OnOpened calls StartPreview, which creates the session
            // on it.
            StartBackgroundThread();

            // Both branches run SetupCamera then SetCameraInstance; when the surface is not ready,
            // CameraSurfaceTextureListener runs them later with the laid-out size.
            if (textureView.IsAvailable)
            {
                SetupCamera(textureView.Width, textureView.Height);
                SetCameraInstance();
            }
            else
            {
                textureView.SurfaceTextureListener = surfaceTextureListener;
            }
        }
        
        public override void CloseCamera()
        {
            // A close requested while the camera is closed or still opening is ignored, before the
            // try whose finally gives back the permit.
            if (!Parameters.IsOppen || Parameters.IsOppening)
                return;
            try
            {
                // IsOppen is cleared first; Acquire then waits for any permit still held by an
                // open in progress.
                Parameters.IsOppen = false;
                CameraOpenCloseLock.Acquire();
                CameraDevice?.Close();
                CameraDevice = null;
                MediaRecorder?.Release();
                MediaRecorder = null;
                surfaces = null;
                texture = null;
                CameraViewContainer.RemoveAllViews();
            }
            
            catch (InterruptedException exception)
            {
                ExceptionHandler?.Invoke(this, new ExceptionArgs(exception));
            }
            finally
            {
                try
                {
                    CameraOpenCloseLock?.Release();
                }
                catch
                {
                    // ignored
                }
            }
        }

        /// <summary>
        /// Returns quietly until OnOpened has supplied the device and SetupCamera has set
        /// previewSize. SetUpMediaRecorder builds a recorder only when none exists, so after
        /// CloseCamera releases it a new one is prepared here.
        /// </summary>
        public void StartPreview()
        {
            if (CameraDevice == null || previewSize == null)
            {
                return;
            }

            try
            {
                SetUpMediaRecorder();
                texture.SetDefaultBufferSize(previewSize.Width, previewSize.Height);
                // One Record-template request targets both the preview and recorder surfaces, so
                // the recorder gets the frames the view shows.
                previewBuilder = CameraDevice.CreateCaptureRequest(CameraTemplate.Record);
                surfaces = new List<Surface>();

                Surface previewSurface = new Surface(texture);
                surfaces.Add(previewSurface);
                previewBuilder.AddTarget(previewSurface);

                Surface recorderSurface = MediaRecorder.Surface;
                surfaces.Add(recorderSurface);
                previewBuilder.AddTarget(recorderSurface);

                // CameraCaptureListener receives the configured session on cameraHandler and
                // starts the repeating request.
                CameraDevice.CreateCaptureSession(surfaces, new CameraCaptureListener(this), cameraHandler);
            }
            catch (System.Exception ex)
            {
                ExceptionHandler?.Invoke(this, new ExceptionArgs(ex));
            }
        }

        /// <summary>
        /// Needs PreviewSession, which CameraCaptureListener sets just before calling here. The
        /// repeating request keeps frames flowing to its targets, with no per-frame callback.
        /// </summary>
        public void UpdatePreview()
        {
            if (CameraDevice == null)
            {
                return;
            }

            try
            {
                SetUpCaptureRequestBuilder(previewBuilder);
                PreviewSession.SetRepeatingRequest(previewBuilder.Build(), null, cameraHandler);
            }
            catch (CameraAccessException ex)
            {
                ExceptionHandler?.Invoke(this, new ExceptionArgs(ex));
            }
        }

        /// <summary>
        /// SetupPhotoCamera must run first so the reader, outputSurfaces and captureBuilder exist.
        /// Once the new session is configured, one Capture is sent and the JPEG arrives in
        /// ImageAvailableListener on cameraHandler.
        /// </summary>
        public override void CreateCaptureSession(EventHandler<PhotoArgs> photoEventHandler)
        {
            SetupPhotoCamera();

            readerListener = new ImageAvailableListener(PhotoFile, photoEventHandler, this, ExceptionHandler);
           
            reader.SetOnImageAvailableListener(readerListener, cameraHandler);

            CameraCaptureCallback captureCallback = new CameraCaptureCallback(this);

            CameraDevice.CreateCaptureSession(outputSurfaces, new CameraCaptureStateListener()
            {
                OnConfiguredAction = session =>
                {
                    try
                    {
                        session.Capture(captureBuilder.Build(), captureCallback, cameraHandler);
                    }
                    catch (CameraAccessException ex)
                    {
                        ExceptionHandler?.Invoke(this, new ExceptionArgs(ex));
                    }
                }
            }, cameraHandler);
        }

        /// <summary>
        /// Reads the characteristics of the camera chosen by GetCameraId and fits the preview to
        /// the given view size. Failures go to ExceptionHandler; if one happens before previewSize
        /// is set, StartPreview later returns early.
        /// </summary>
        public void SetupCamera(int width, int height)
        {
            CameraManager cameraManager = (CameraManager)Context.GetSystemService(Context.CameraService);
            try
            {
                cameraCharacteristics = cameraManager.GetCameraCharacteristics(GetCameraId().ToString());

                StreamConfigurationMap scalerStreamConfigurationMap = (StreamConfigurationMap)cameraCharacteristics.Get(CameraCharacteristics.ScalerStreamConfigurationMap);
                availableSizes = scalerStreamConfigurationMap.GetOutputSizes(Class.FromType(typeof(global::Android.Graphics.SurfaceTexture)));
                previewSize = GetOptimalSize(availableSizes, width, height);

                textureView.SetAspectRatio(previewSize.Width, previewSize.Height);
                ConfigureTransform(width, height);
                texture = textureView.SurfaceTexture;
            }
            catch (System.Exception ex)
            {
                ExceptionHandler?.Invoke(this, new ExceptionArgs(ex));
            }
        }

        private void SetupPhotoCamera()
        {
            outputSurfaces = new List<Surface>(2);
            // Null when SetupCamera has not loaded characteristics or no stream map exists; the
            // reader then stays as an earlier call left it.
            List<Size> jpegSizes = (cameraCharacteristics?.Get(CameraCharacteristics.ScalerStreamConfigurationMap) as StreamConfigurationMap)?.GetOutputSizes((int)ImageFormatType.Jpeg).ToList();
            if (jpegSizes != null)
            {
                var sizeIndex = CameraSizeHelper.SelectSizeIndex(jpegSizes.Select(jpegSize => new CameraSize(jpegSize.Width, jpegSize.Height)).ToList());
                // Only one image can be held at a time, so each image must be closed before the
                // reader can deliver the next. The last capture's reader is closed first.
                reader?.Close();
                reader = ImageReader.NewInstance(jpegSizes[sizeIndex].Width, jpegSizes[sizeIndex].Height, ImageFormatType.Jpeg, 1);
            }
            
            // Both surfaces join the session, but the still request below targets only the reader.
            outputSurfaces = new List<Surface>(2)
            {
                reader.Surface, new Surface(texture)
            };

            captureBuilder = CameraDevice.CreateCaptureRequest(CameraTemplate.StillCapture);
            captureBuilder.AddTarget(reader.Surface);
            SetUpCaptureRequestBuilder(captureBuilder);
        }

        /// <summary>
        /// Waits up to 5000 ms for the permit; on timeout it reports an InvalidOperationException,
        /// clears IsOppening and opens nothing.
        /// </summary>
        public void SetCameraInstance()
        {
            CameraManager manager = (CameraManager)Context.GetSystemService(Context.CameraService);

            try
            {
                try
                {
                    if (!CameraOpenCloseLock.TryAcquire(5000, TimeUnit.Milliseconds))
                    {
                        ExceptionHandler?.Invoke(this,
                            new ExceptionArgs(new InvalidOperationException("Can not acces camera device")));
                        Parameters.IsOppening = false;
                        return;
                    }
                }
                catch
                {
                    CameraOpenCloseLock = new Semaphore(1);
                    CameraOpenCloseLock.Acquire();
                }

                // A null handler makes the state callbacks run on the calling thread's looper.
                manager.OpenCamera(GetCameraId().ToString(), stateListener, null);
            }
            catch (System.Exception ex)
            {
                ExceptionHandler?.Invoke(this, new ExceptionArgs(ex));
            }
        }

        public void SetUpCaptureRequestBuilder(CaptureRequest.Builder builder)
        {
            builder.Set(CaptureRequest.ControlMode, new Integer(1));
        }

        /// <summary>
        /// Only rotation values 1 and 3 build a transform; any other value sets an identity matrix,
        /// undoing an earlier one. The buffer rectangle swaps width and height for a quarter-turned
        /// preview.
        /// </summary>
        public void ConfigureTransform(int viewWidth, int viewHeight)
        {
            if (previewSize == null || textureView == null)
            {
                return;
            }

            Matrix matrix = new Matrix();
            RectF viewRect = new RectF(0, 0, viewWidth, viewHeight);
            RectF bufferRect = new RectF(0, 0, previewSize.Height, previewSize.Width);
            float centerX = viewRect.CenterX();
            float centerY = viewRect.CenterY();

            if (1 == Parameters.DefaultRotation || 3 == Parameters.DefaultRotation)
            {
                // Centering the buffer on the view makes the rect mapping, scale and rotation
                // share one pivot.
                bufferRect.Offset((centerX - bufferRect.CenterX()), (centerY - bufferRect.CenterY()));
                matrix.SetRectToRect(viewRect, bufferRect, Matrix.ScaleToFit.Fill);
                // The larger factor is used so the preview fills the view and the overflow is
                // cropped. For a 1080x1920 view and a 1920x1080 preview: max(1920/1080,
                // 1080/1920) ≈ 1.78.
                float scale = Math.Max((float)viewHeight / previewSize.Height, (float)viewWidth / previewSize.Width);
                matrix.PostScale(scale, scale, centerX, centerY);
                // Rotation 1 gives -90 degrees and rotation 3 gives 90 degrees.
                matrix.PostRotate(90 * (Parameters.DefaultRotation - 2), centerX, centerY);
            }

            textureView.SetTransform(matrix);
        }

        /// <summary>
        /// MediaRecorder needs its sources before the output format, the format before size and
        /// encoders, and Prepare last. Audio source and encoder are both gated on IsSoundEnabled so
        /// they stay paired.
        /// </summary>
        protected override void SetUpMediaRecorder()
        {
            if (MediaRecorder != null)
            {
                return;
            }
            
            MediaRecorder = new MediaRecorder();
            var sizes = availableSizes.Select(availableSize => 
                new CameraSize(availableSize.Width, availableSize.Height)).ToList();
            
            VideoSize = ChooseVideoSize(sizes);
            MediaRecorder.SetVideoSource(VideoSource.Surface);

            if (Parameters.IsSoundEnabled)
            {
                MediaRecorder.SetAudioSource(AudioSource.Mic);
            }

            MediaRecorder.SetOutputFormat(OutputFormat.Mpeg4);
            MediaRecorder.SetVideoSize(VideoSize.Width, VideoSize.Height);
            MediaRecorder.SetVideoEncoder(VideoEncoder.H264);

            if (Parameters.IsSoundEnabled)
            {
                MediaRecorder.SetAudioEncoder(AudioEncoder.Aac);
            }

            // Fixed settings: 1,000,000 bit/s video, 20,000 bit/s audio, 15 frames per second.
            MediaRecorder.SetVideoEncodingBitRate(1000000);
            MediaRecorder.SetAudioEncodingBitRate(20000);
            MediaRecorder.SetVideoFrameRate(15);
            MediaRecorder.SetOutputFile(VideoFile.AbsolutePath);
            MediaRecorder.Prepare();
        }

        protected override int GetCameraId()
        {
            // With a single camera, that camera is used whatever CameraFacing says. Otherwise the id is
            // the position of the facing in CameraIds (which holds facings), 0 when nothing matches.
            if (Parameters.CameraCount == 1)
            {
                return int.Parse(((CameraManager)Context.GetSystemService(Context.CameraService)).GetCameraIdList()[0]);
            }

            return Parameters.CameraFacing switch
            {
                CameraFacing.Back => System.Math.Max(0, CameraIds.IndexOf((int)LensFacing.Back)),
                _ => System.Math.Max(0, CameraIds.IndexOf((int)LensFacing.Front))
            };
        }

        /// <summary>
        /// Returns each camera's lens-facing value in id-list order, not the ids. For camera "0"
        /// facing back and "1" facing front, the list is [Back, Front], so Back maps to 0 and Front
        /// to 1.
        /// </summary>
        protected override List<int> GetCameraIds()
        {
            CameraManager cameraManager = (CameraManager)Context.GetSystemService(Context.CameraService);
            var ids = new List<int>();

            foreach (string id in cameraManager.GetCameraIdList())
            {
                var lensFacing = (cameraManager.GetCameraCharacteristics(id).Get(CameraCharacteristics.LensFacing)
                    as Integer).IntValue();
                ids.Add(lensFacing);
            }
            
            return ids;
        }

        /// <summary>
        /// Keeps sizes whose aspect ratio equals the view's under integer arithmetic and that are
        /// at least as large in both dimensions, then takes the minimum by CompareSizesByArea, or
        /// the first available size when none pass. For a 1080x1920 view, 1080x1920 (1080*1920/1080
        /// = 1920) and 1440x2560 pass, while 1920x1080 does not.
        /// </summary>
        public Size GetOptimalSize(IReadOnlyList<Size> availableSizes, int width, int height)
        {
            List<Size> bigEnough = new List<Size>();

            foreach (Size size in availableSizes)
            {
                if (size.Height == size.Width * height / width && size.Width >= width && size.Height >= height)
                {
                    bigEnough.Add(size);
                }
            }

            return bigEnough.Count > 0 ? (Size)Java.Util.Collections.Min(bigEnough, new CompareSizesByArea()) : availableSizes[0];
        }

        private void StartBackgroundThread()
        {
            cameraThread = new HandlerThread("CameraPicture");
            cameraThread.Start();
            cameraHandler = new Handler(cameraThread.Looper);
        }

        /// <summary>
        /// QuitSafely lets already-queued messages run, and Join waits for the thread to end before
        /// thread and handler are cleared.
        /// </summary>
        public void StopBackgroundThread()
        {
            cameraThread?.QuitSafely();
            try
            {
                cameraThread?.Join();
                cameraThread = null;
                cameraHandler = null;
            }
            catch (InterruptedException ex)
            {
                ExceptionHandler?.Invoke(this, new ExceptionArgs(ex));
            }
        }
    }
}
