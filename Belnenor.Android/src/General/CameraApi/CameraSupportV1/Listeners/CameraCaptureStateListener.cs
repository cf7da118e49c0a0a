/*
 * Saves a still photo taken through the older Camera API and tells the caller how it went. The
 * camera calls OnPictureTaken with the image bytes; the listener writes them to the file given at
 * construction and then raises one of its two events, success or error.
 */
using System;
using Belnenor.Android.General.CameraApi.EventArgs;
using Java.IO;
using Android.Hardware;

namespace Belnenor.Android.General.CameraApi.CameraSupportV1.Listeners
{
    /// <summary>
    /// Writes the JPEG bytes to pictureFile, overwriting it, then reports PhotoState.Taked.
    /// </summary>
    class CameraCaptureStateListener : Java.Lang.Object, Camera.IPictureCallback
    {
        private readonly File pictureFile;
        private readonly EventHandler<PhotoArgs> photoEventHandler;
        /// <summary>
        /// Either handler may be null; the ?. calls then skip that report silently.
        /// </summary>
        private readonly EventHandler<ExceptionArgs> exceptionEventHandler;

        public CameraCaptureStateListener(File pictureFile, EventHandler<PhotoArgs> photoEventHandler, EventHandler<ExceptionArgs> exceptionEventHandler)
        {
            this.pictureFile = pictureFile;
            this.photoEventHandler = photoEventHandler;
            this.exceptionEventHandler = exceptionEventHandler;
        }

        /// <summary>
        /// If writing fails, no photo event is raised and the error goes to exceptionEventHandler.
        /// </summary>
        public void OnPictureTaken(byte[] data, Camera camera)
        {
            try
            {
                var outputStream = new FileOutputStream(pictureFile);
                try
                {
                    outputStream.Write(data);
                }
                finally
                {
                    // Close sits in finally so the file handle is released even when Write throws.
                    outputStream.Close();
                }
                // Raised only after Close, so a handler opening pictureFile reads the complete
                // image.
                this.photoEventHandler?.Invoke(this, new PhotoArgs(PhotoState.Taked));
            }
            catch (System.Exception e)
            {
                this.exceptionEventHandler?.Invoke(this, new ExceptionArgs(e));
            }
        }
    }
}
