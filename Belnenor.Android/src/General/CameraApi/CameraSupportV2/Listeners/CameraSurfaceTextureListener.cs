/*
 * Set on the view by OpenCamera when its surface is not yet available. It defers SetupCamera and
 * SetCameraInstance until the texture exists, passing the real surface size, and recomputes the
 * preview transform when that size changes.
 */
using System;
using Android.Graphics;
using Android.Views;
using Belnenor.Android.General.CameraApi.CameraSupportV2;

namespace Belnenor.Android.General.CameraApi.CameraSupportV2.Listeners
{
    public class CameraSurfaceTextureListener : Java.Lang.Object, TextureView.ISurfaceTextureListener
    {
        private readonly CameraV2 camera;

        public CameraSurfaceTextureListener(CameraV2 camera)
        {
            this.camera = camera;
        }

        public void OnSurfaceTextureAvailable(SurfaceTexture surface, int width, int height)
        {
            camera.SetupCamera(width, height);
            camera.SetCameraInstance();
        }

        /// <summary>
        /// Returning true lets the view release the SurfaceTexture itself.
        /// </summary>
        public bool OnSurfaceTextureDestroyed(SurfaceTexture surface)
        {
            return true;
        }

        public void OnSurfaceTextureSizeChanged(SurfaceTexture surface, int width, int height)
        {
            camera.ConfigureTransform(width, height);
        }

        public void OnSurfaceTextureUpdated(SurfaceTexture surface)
        { }
    }
}
