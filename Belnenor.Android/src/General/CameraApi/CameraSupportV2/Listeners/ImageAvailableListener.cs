/*
 * Receives the JPEG from the one-image reader built in SetupPhotoCamera. It copies the first
 * plane's bytes, writes them to the photo file, raises PhotoArgs with PhotoState.Taked, then stops
 * the camera's background thread and drops its camera reference. Only IOException goes to the
 * exception handler.
 */
using System;
using Android.Media;
using Java.IO;
using Belnenor.Android.General.CameraApi.CameraSupportV2;
using Belnenor.Android.General.CameraApi.EventArgs;
using File = Java.IO.File;

namespace Belnenor.Android.General.CameraApi.CameraSupportV2.Listeners
{
    public class ImageAvailableListener : Java.Lang.Object,ImageReader.IOnImageAvailableListener
    {
        private CameraV2 camera;
        private readonly File file;
        private readonly EventHandler<ExceptionArgs> exceptionHandler;
        private readonly EventHandler<PhotoArgs> photoEventHandler;
        public ImageAvailableListener(File file, EventHandler<PhotoArgs> photoEventHandler, CameraV2 camera, EventHandler<ExceptionArgs> exceptionHandler)
        {
            this.file = file;
            this.camera = camera;
            this.exceptionHandler = exceptionHandler;
            this.photoEventHandler = photoEventHandler;
        }

        public void OnImageAvailable(ImageReader reader)
        {
            Image image = null;
            try
            {
                image = reader.AcquireLatestImage();
                // A JPEG image holds its compressed bytes in a single plane, and the array is
                // sized to that buffer's capacity.
                Java.Nio.ByteBuffer buffer = image.GetPlanes()[0].Buffer;
                byte[] bytes = new byte[buffer.Capacity()];
                buffer.Get(bytes);
                Save(bytes);
                photoEventHandler?.Invoke(this, new PhotoArgs(PhotoState.Taked));
                camera.StopBackgroundThread();
                camera = null;
            }
            catch (IOException ex)
            {
                exceptionHandler?.Invoke(this, new ExceptionArgs(ex));
            }
            finally
            {
                // Closing the image in every case frees the reader's only slot for a later image.
                image?.Close();
            }
        }

        /// <summary>
        /// With no file nothing is written and no error is raised. The stream is closed even when
        /// Write throws, and that exception reaches OnImageAvailable's catch.
        /// </summary>
        private void Save(byte[] bytes)
        {
            OutputStream output = null;
            try
            {
                if (file != null)
                {
                    output = new FileOutputStream(file);
                    output.Write(bytes);
                }
            }
            finally
            {
                output?.Close();
            }
        }
    }
}
