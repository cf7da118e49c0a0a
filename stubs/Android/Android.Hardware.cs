// Stands in for Mono.Android's Android.Hardware (legacy Camera) and Android.Hardware.Camera2. Camera2 lists the host's
// one camera, "0", facing back: its characteristics give its facing and output sizes, it opens, a session configures
// and is ready, and a capture delivers to the ImageReaders it targets what the camera sees (AndroidHost.CameraPicture).
// Callbacks come through the handler given, the main looper's when none. The legacy Camera API (used below Lollipop)
// finds no camera.
using System;
using System.Collections.Generic;
using Android.App;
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
        public interface IShutterCallback : Java.Lang.IJavaObject { }

        public sealed class CameraInfo : Java.Lang.Object
        {
            public CameraFacing Facing { get; set; }
        }

        public sealed class Size : Java.Lang.Object
        {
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
        /// <summary>
        /// Always throws here, whereas the platform opens the camera with that ID.
        /// </summary>
        public static Camera Open(int cameraId) => throw new Java.Lang.RuntimeException("Fail to connect to camera service");
        /// <summary>
        /// Always throws here, whereas the platform fills in the info for a valid camera ID.
        /// </summary>
        public static void GetCameraInfo(int cameraId, CameraInfo cameraInfo) => throw new Java.Lang.RuntimeException("Unknown camera ID");
        public void Release() { }
        public void Lock() { }
        public void Unlock() { }
        public void StartPreview() { }
        public void StopPreview() { }
        public void SetPreviewDisplay(ISurfaceHolder holder) { }
        public void CancelAutoFocus() { }
        /// <summary>
        /// Reports failure at once on the calling thread, whereas the platform focuses and calls
        /// back later with the result.
        /// </summary>
        public void AutoFocus(IAutoFocusCallback cb) => cb?.OnAutoFocus(false, this);
        /// <summary>
        /// No callback is ever called here, whereas the platform calls the shutter, raw and jpeg
        /// callbacks as the picture is taken.
        /// </summary>
        public void TakePicture(IShutterCallback shutter, IPictureCallback raw, IPictureCallback jpeg) { }
        public Parameters GetParameters() => new Parameters();
        public void SetParameters(Parameters parameters) { }
    }
}

namespace Android.Hardware.Camera2
{
    public enum CameraTemplate { StillCapture = 2, Record = 3 }
    public enum CameraError { }
    public enum LensFacing { Front = 0, Back = 1 }

    public class CameraAccessException : Java.Lang.Exception
    {
        public CameraAccessException(string message) : base(message) { }
    }

    public sealed class CameraManager : Java.Lang.Object
    {
        private const string BackCamera = "0";

        public string[] GetCameraIdList() => new[] { BackCamera };

        public CameraCharacteristics GetCameraCharacteristics(string cameraId) => cameraId == BackCamera
            ? new CameraCharacteristics(LensFacing.Back, new[] { new Android.Util.Size(1920, 1080), new Android.Util.Size(1280, 720), new Android.Util.Size(640, 480) })
            : throw new Java.Lang.IllegalArgumentException($"No camera with id {cameraId}");

        public void OpenCamera(string cameraId, CameraDevice.StateCallback callback, Handler handler)
        {
            GetCameraCharacteristics(cameraId);
            var device = new HostCameraDevice(cameraId, callback, handler);
            Callbacks.On(handler, () => callback.OnOpened(device));
        }

        private sealed class HostCameraDevice : CameraDevice
        {
            private readonly StateCallback callback;
            private readonly Handler handler;
            private HostCaptureSession session;

            public HostCameraDevice(string id, StateCallback callback, Handler handler) { Id = id; this.callback = callback; this.handler = handler; }
            public override string Id { get; }
            public override CaptureRequest.Builder CreateCaptureRequest(CameraTemplate templateType) => new CaptureRequest.Builder();

            // A new session closes the one before.
            public override void CreateCaptureSession(IList<Surface> outputs, CameraCaptureSession.StateCallback callback, Handler handler)
            {
                // The outputs are ignored and configuring never fails, whereas the platform
                // reports OnConfigureFailed for outputs it cannot use.
                session?.Close();
                var created = session = new HostCaptureSession();
                Callbacks.On(handler, () => { callback.OnConfigured(created); callback.OnReady(created); });
            }

            public override void Close()
            {
                session?.Close();
                session = null;
                Callbacks.On(handler, () => callback.OnClosed(this));
            }
        }

        private sealed class HostCaptureSession : CameraCaptureSession
        {
            private int sequence;
            private bool closed;

            // Frames of a repeating request go to its surfaces, which show nothing here.
            public override int SetRepeatingRequest(CaptureRequest request, CaptureCallback listener, Handler handler) => Check();

            public override int Capture(CaptureRequest request, CaptureCallback listener, Handler handler)
            {
                var id = Check();
                // The image reaches each reader before Capture returns, whereas the platform
                // delivers it later; only OnImageAvailable still comes through a handler.
                foreach (var target in request.Targets) target.Reader?.Deliver(AndroidHost.CameraPicture);
                if (listener != null) Callbacks.On(handler, () => listener.OnCaptureCompleted(this, request, new TotalCaptureResult()));
                return id;
            }

            public override void Close() => closed = true;

            private int Check() => closed ? throw new Java.Lang.IllegalStateException("Session has been closed") : ++sequence;
        }
    }

    internal static class Callbacks
    {
        /// <summary>
        /// With no handler this posts to the main looper, whereas the platform's Camera2 calls use
        /// the calling thread's looper.
        /// </summary>
        public static void On(Handler handler, Action callback) => (handler ?? new Handler(Looper.MainLooper)).Post(callback);
    }

    public sealed class CameraCharacteristics : Java.Lang.Object
    {
        public sealed class Key : Java.Lang.Object
        {
            internal Key(string name) { Name = name; }
            public string Name { get; }
        }

        private readonly Dictionary<Key, Java.Lang.Object> values = new Dictionary<Key, Java.Lang.Object>();

        internal CameraCharacteristics(LensFacing facing, Android.Util.Size[] outputSizes)
        {
            values[LensFacing] = new Java.Lang.Integer((int)facing);
            values[ScalerStreamConfigurationMap] = new Params.StreamConfigurationMap(outputSizes);
        }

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
            /// <summary>
            /// Only the targets go into the request; values given to Set are dropped, whereas the
            /// platform's request keeps them.
            /// </summary>
            public CaptureRequest Build() => new CaptureRequest(targets.ToArray());
        }

        private CaptureRequest(Surface[] targets) { Targets = targets; }
        internal IReadOnlyList<Surface> Targets { get; }

        public static Key ControlMode { get; } = new Key("android.control.mode");
    }

    public class CaptureResult : Java.Lang.Object { }
    public sealed class TotalCaptureResult : CaptureResult { }
}

namespace Android.Hardware.Camera2.Params
{
    public sealed class StreamConfigurationMap : Java.Lang.Object
    {
        private readonly Android.Util.Size[] sizes;
        internal StreamConfigurationMap(Android.Util.Size[] sizes) { this.sizes = sizes; }
        // The same sizes for every output class and format.
        public Android.Util.Size[] GetOutputSizes(Java.Lang.Class klass) => (Android.Util.Size[])sizes.Clone();
        public Android.Util.Size[] GetOutputSizes(int format) => (Android.Util.Size[])sizes.Clone();
    }
}
