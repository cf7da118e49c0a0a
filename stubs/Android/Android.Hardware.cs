// Stands in for Mono.Android's Android.Hardware (legacy Camera) and Android.Hardware.Camera2. The host has no camera:
// Camera.NumberOfCameras is 0 and CameraManager.GetCameraIdList() is empty; opening or querying a camera fails as it
// does on a device without one.
using System;
using System.Collections.Generic;
using Android.Graphics;
using Android.OS;
using Android.Views;

namespace Android.Hardware
{
    public enum CameraFacing { Back = 0, Front = 1 }

    public sealed class Camera : Java.Lang.Object
    {
        public interface IPictureCallback : Java.Lang.IJavaObject { void OnPictureTaken(byte[] data, Camera camera); }
        public interface IAutoFocusCallback : Java.Lang.IJavaObject { void OnAutoFocus(bool success, Camera camera); }
        public interface IShutterCallback : Java.Lang.IJavaObject { void OnShutter(); }

        public sealed class CameraInfo : Java.Lang.Object
        {
            public CameraFacing Facing { get; set; }
            public int Orientation { get; set; }
        }

        public sealed class Size : Java.Lang.Object
        {
            public Size(int width, int height) { Width = width; Height = height; }
            public int Width { get; }
            public int Height { get; }
        }

        public sealed class Area : Java.Lang.Object
        {
            public Area(Rect rect, int weight) { Rect = rect; Weight = weight; }
            public Rect Rect { get; }
            public int Weight { get; }
        }

        public sealed class Parameters : Java.Lang.Object
        {
            public string FocusMode { get; set; }
            public int MaxNumFocusAreas { get; set; }
            public IList<Area> FocusAreas { get; set; }
            public IList<Size> SupportedPreviewSizes { get; } = new List<Size>();
        }

        private Camera() { }

        // The number of cameras on the host: none.
        public static int NumberOfCameras => 0;
        public static Camera Open(int cameraId) => throw new Java.Lang.RuntimeException("Fail to connect to camera service");
        public static void GetCameraInfo(int cameraId, CameraInfo cameraInfo) => throw new Java.Lang.RuntimeException("Unknown camera ID");
        public void Release() { }
        public void Lock() { }
        public void Unlock() { }
        public void StartPreview() { }
        public void StopPreview() { }
        public void SetPreviewDisplay(ISurfaceHolder holder) { }
        public void CancelAutoFocus() { }
        public void AutoFocus(IAutoFocusCallback cb) => cb?.OnAutoFocus(false, this);
        public void TakePicture(IShutterCallback shutter, IPictureCallback raw, IPictureCallback jpeg) { }
        public Parameters GetParameters() => new Parameters();
        public void SetParameters(Parameters parameters) { }
    }
}

namespace Android.Hardware.Camera2
{
    public enum CameraTemplate { Preview = 1, StillCapture = 2, Record = 3 }
    public enum CameraError { InUse = 1, MaxCamerasInUse = 2, Disabled = 3, Device = 4, Service = 5 }
    public enum LensFacing { Front = 0, Back = 1, External = 2 }

    public class CameraAccessException : Java.Lang.Exception
    {
        public CameraAccessException(string message) : base(message) { }
    }

    public sealed class CameraManager : Java.Lang.Object
    {
        // The host has no camera.
        public string[] GetCameraIdList() => new string[0];
        public CameraCharacteristics GetCameraCharacteristics(string cameraId) => throw new Java.Lang.IllegalArgumentException($"No camera with id {cameraId}");
        public void OpenCamera(string cameraId, CameraDevice.StateCallback callback, Handler handler) => throw new Java.Lang.IllegalArgumentException($"No camera with id {cameraId}");
    }

    public sealed class CameraCharacteristics : Java.Lang.Object
    {
        public sealed class Key : Java.Lang.Object
        {
            internal Key(string name) { Name = name; }
            public string Name { get; }
        }

        private readonly Dictionary<Key, Java.Lang.Object> values = new Dictionary<Key, Java.Lang.Object>();
        public static Key ScalerStreamConfigurationMap { get; } = new Key("android.scaler.streamConfigurationMap");
        public static Key LensFacing { get; } = new Key("android.lens.facing");
        public Java.Lang.Object Get(Key key) => values.TryGetValue(key, out var v) ? v : null;
    }

    public abstract class CameraDevice : Java.Lang.Object
    {
        public abstract class StateCallback : Java.Lang.Object
        {
            public abstract void OnOpened(CameraDevice camera);
            public abstract void OnDisconnected(CameraDevice camera);
            public abstract void OnError(CameraDevice camera, CameraError error);
            public virtual void OnClosed(CameraDevice camera) { }
        }

        public abstract string Id { get; }
        public abstract CaptureRequest.Builder CreateCaptureRequest(CameraTemplate templateType);
        public abstract void CreateCaptureSession(IList<Surface> outputs, CameraCaptureSession.StateCallback callback, Handler handler);
        public abstract void Close();
    }

    public abstract class CameraCaptureSession : Java.Lang.Object
    {
        public abstract class StateCallback : Java.Lang.Object
        {
            public abstract void OnConfigured(CameraCaptureSession session);
            public abstract void OnConfigureFailed(CameraCaptureSession session);
            public virtual void OnReady(CameraCaptureSession session) { }
            public virtual void OnClosed(CameraCaptureSession session) { }
            public virtual void OnSurfacePrepared(CameraCaptureSession session, Surface surface) { }
        }

        public abstract class CaptureCallback : Java.Lang.Object
        {
            public virtual void OnCaptureCompleted(CameraCaptureSession session, CaptureRequest request, TotalCaptureResult result) { }
        }

        public abstract int SetRepeatingRequest(CaptureRequest request, CaptureCallback listener, Handler handler);
        public abstract int Capture(CaptureRequest request, CaptureCallback listener, Handler handler);
        public abstract void Close();
    }

    public sealed class CaptureRequest : Java.Lang.Object
    {
        public sealed class Key : Java.Lang.Object
        {
            internal Key(string name) { Name = name; }
            public string Name { get; }
        }

        public sealed class Builder : Java.Lang.Object
        {
            private readonly List<Surface> targets = new List<Surface>();
            private readonly Dictionary<Key, Java.Lang.Object> values = new Dictionary<Key, Java.Lang.Object>();
            public void AddTarget(Surface outputTarget) => targets.Add(outputTarget);
            public void Set(Key key, Java.Lang.Object value) => values[key] = value;
            public CaptureRequest Build() => new CaptureRequest();
        }

        public static Key ControlMode { get; } = new Key("android.control.mode");
    }

    public class CaptureResult : Java.Lang.Object { }
    public sealed class TotalCaptureResult : CaptureResult { }
}

namespace Android.Hardware.Camera2.Params
{
    public sealed class StreamConfigurationMap : Java.Lang.Object
    {
        public Android.Util.Size[] GetOutputSizes(Java.Lang.Class klass) => new Android.Util.Size[0];
        public Android.Util.Size[] GetOutputSizes(int format) => new Android.Util.Size[0];
    }
}
