// Stands in for Mono.Android's Android.Media (recorder, player, thumbnails, image reader) and the surfaces and
// gesture detectors of Android.Views. Members keep what is set and move through their states; a prepared player
// reports OnPrepared and plays nothing. A recording writes what the camera films (AndroidHost.CameraVideo) to the
// output file when it stops (or is released), and MediaMetadataRetriever answers the width and height that file was
// recorded with. A video thumbnail is a blank bitmap of the size asked. An ImageReader hands on the images a camera
// capture delivers to its surface. A TextureView gets its surface of its size on the next frame (after the
// main-thread work now running) once the layout pass has given it a size.
using System;
using System.Collections.Concurrent;
using System.IO;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Media
{
    public enum VideoSource { Camera = 1, Surface = 2 }
    public enum AudioSource { Mic = 1 }
    public enum OutputFormat { Mpeg4 = 2 }
    public enum VideoEncoder { H264 = 2 }
    public enum AudioEncoder { Default = 0, Aac = 3 }
    public enum CamcorderQuality { Low = 0 }
    public enum MetadataKey { VideoWidth = 18, VideoHeight = 19 }
    public enum ThumbnailKind { FullScreenKind = 2 }

    public sealed class CamcorderProfile : Java.Lang.Object
    {
        private CamcorderProfile(CamcorderQuality quality) { Quality = quality; }
        public CamcorderQuality Quality { get; }
        public static CamcorderProfile Get(CamcorderQuality quality) => new CamcorderProfile(quality);
    }

    public class MediaRecorder : Java.Lang.Object
    {
        // The width and height each file was recorded with, by full path.
        internal static readonly ConcurrentDictionary<string, (int Width, int Height)> Recorded = new ConcurrentDictionary<string, (int, int)>();
        private int width, height;

        /// <summary>
        /// The surface exists from construction, whereas the platform gives it only after Prepare
        /// with a surface video source.
        /// </summary>
        public Surface Surface { get; } = new Surface((SurfaceTexture)null);
        public string OutputFile { get; private set; }
        public bool IsRecording { get; private set; }
        public void SetCamera(Android.Hardware.Camera c) { }
        public void SetVideoSource(VideoSource source) { }
        public void SetAudioSource(AudioSource source) { }
        public void SetOutputFormat(OutputFormat format) { }
        public void SetOutputFile(string path) => OutputFile = path;
        public void SetPreviewDisplay(Surface sv) { }
        public void SetVideoSize(int width, int height) { this.width = width; this.height = height; }
        public void SetVideoEncoder(VideoEncoder encoder) { }
        public void SetAudioEncoder(AudioEncoder encoder) { }
        public void SetVideoEncodingBitRate(int bitRate) { }
        public void SetAudioEncodingBitRate(int bitRate) { }
        public void SetVideoFrameRate(int rate) { }
        public void SetProfile(CamcorderProfile profile) { }
        public void Prepare() { }
        /// <summary>
        /// Start works here without Prepare, whereas the platform throws IllegalStateException.
        /// </summary>
        public void Start() => IsRecording = true;
        public void Stop()
        {
            if (!IsRecording) throw new Java.Lang.IllegalStateException("Not recording");
            IsRecording = false;
            File.WriteAllBytes(OutputFile, AndroidHost.CameraVideo);
            Recorded[System.IO.Path.GetFullPath(OutputFile)] = (width, height);
        }
        public void Reset() { if (IsRecording) Stop(); OutputFile = null; }
        public void Release() => Reset();
    }

    public class MediaPlayer : Java.Lang.Object
    {
        public interface IOnPreparedListener : Java.Lang.IJavaObject { void OnPrepared(MediaPlayer mp); }
        public interface IOnSeekCompleteListener : Java.Lang.IJavaObject { void OnSeekComplete(MediaPlayer mp); }

        private IOnPreparedListener prepared;
        private IOnSeekCompleteListener seekComplete;
        public string DataSource { get; private set; }
        public bool Looping { get; set; }
        public bool IsPlaying { get; private set; }
        public int CurrentPosition { get; private set; }
        public void Reset() { IsPlaying = false; DataSource = null; CurrentPosition = 0; }
        public void SetDataSource(string path) => DataSource = path;
        public void SetSurface(Surface surface) { }
        public void SetOnPreparedListener(IOnPreparedListener listener) => prepared = listener;
        public void SetOnSeekCompleteListener(IOnSeekCompleteListener listener) => seekComplete = listener;
        /// <summary>
        /// OnPrepared comes at once on the calling thread, whereas the platform prepares
        /// asynchronously and calls back later.
        /// </summary>
        public void PrepareAsync() => prepared?.OnPrepared(this);
        /// <summary>
        /// The seek completes at once, and CurrentPosition changes only here and in Reset, not as
        /// playback runs.
        /// </summary>
        public void SeekTo(int msec) { CurrentPosition = msec; seekComplete?.OnSeekComplete(this); }
        public void Start() => IsPlaying = true;
        public void Pause() => IsPlaying = false;
        public void Stop() => IsPlaying = false;
        public void Release() => Reset();
    }

    public class MediaMetadataRetriever : Java.Lang.Object
    {
        public string DataSource { get; private set; }
        /// <summary>
        /// Any path is accepted here, whereas the platform throws IllegalArgumentException for a
        /// source it cannot open.
        /// </summary>
        public void SetDataSource(string path) => DataSource = path;
        public void Release() => DataSource = null;
        // The width and height of a file MediaRecorder wrote; nothing else is known.
        public string ExtractMetadata(MetadataKey keyCode) =>
            DataSource != null && MediaRecorder.Recorded.TryGetValue(System.IO.Path.GetFullPath(DataSource), out var size)
                ? keyCode switch { MetadataKey.VideoWidth => size.Width.ToString(), MetadataKey.VideoHeight => size.Height.ToString(), _ => null }
                : null;
    }

    public static class ThumbnailUtils
    {
        // Nothing is decoded: no thumbnail, as for a file the platform cannot read.
        public static Bitmap CreateVideoThumbnail(string filePath, ThumbnailKind kind) => null;
        public static Bitmap CreateVideoThumbnail(Java.IO.File file, Size size, CancellationSignal signal) =>
            File.Exists(file.AbsolutePath) ? Bitmap.CreateBitmap(size.Width, size.Height, Bitmap.Config.Argb8888) : throw new Java.IO.IOException("No such file");
    }

    public class Image : Java.Lang.Object
    {
        public abstract class Plane : Java.Lang.Object
        {
            public abstract Java.Nio.ByteBuffer Buffer { get; }
        }

        private sealed class BytesPlane : Plane
        {
            public BytesPlane(byte[] data) { Buffer = Java.Nio.ByteBuffer.Wrap(data); }
            public override Java.Nio.ByteBuffer Buffer { get; }
        }

        private readonly byte[] data;
        public Image(byte[] data) { this.data = data; }
        public Plane[] GetPlanes() => new Plane[] { new BytesPlane(data) };
        public void Close() { }
    }

    public class ImageReader : Java.Lang.Object
    {
        public interface IOnImageAvailableListener : Java.Lang.IJavaObject { void OnImageAvailable(ImageReader reader); }

        private IOnImageAvailableListener listener;
        private Handler handler;
        private Image latest;
        private ImageReader(int width, int height) { Width = width; Height = height; Surface = new Surface(this); }
        public int Width { get; }
        public int Height { get; }
        public Surface Surface { get; }
        /// <summary>
        /// Format and maxImages are ignored, so no limit is kept on held images, whereas the
        /// platform throws when more than maxImages are acquired without being closed.
        /// </summary>
        public static ImageReader NewInstance(int width, int height, ImageFormatType format, int maxImages) => new ImageReader(width, height);
        public void SetOnImageAvailableListener(IOnImageAvailableListener listener, Handler handler) { this.listener = listener; this.handler = handler; }
        public Image AcquireLatestImage() { var image = latest; latest = null; return image; }
        public void Close() { }
        internal void Deliver(byte[] data)
        {
            latest = new Image(data);
            Android.Hardware.Camera2.Callbacks.On(handler, () => listener?.OnImageAvailable(this));
        }
    }
}

namespace Android.Views
{
    public class Surface : Java.Lang.Object
    {
        public Surface(SurfaceTexture surfaceTexture) { SurfaceTexture = surfaceTexture; }
        internal Surface(Android.Media.ImageReader reader) { Reader = reader; }
        public SurfaceTexture SurfaceTexture { get; }
        // The reader whose surface it is.
        internal Android.Media.ImageReader Reader { get; }
    }

    public interface ISurfaceHolderCallback : Java.Lang.IJavaObject
    {
        void SurfaceCreated(ISurfaceHolder holder);
        void SurfaceChanged(ISurfaceHolder holder, [GeneratedEnum] Format format, int width, int height);
        void SurfaceDestroyed(ISurfaceHolder holder);
    }

    public interface ISurfaceHolder : Java.Lang.IJavaObject
    {
        Surface Surface { get; }
        void AddCallback(ISurfaceHolderCallback callback);
        void SetType(SurfaceType type);
    }

    public class SurfaceView : View
    {
        private sealed class Holder_ : Java.Lang.Object, ISurfaceHolder
        {
            public Surface Surface { get; } = new Surface((SurfaceTexture)null);
            public System.Collections.Generic.List<ISurfaceHolderCallback> Callbacks { get; } = new System.Collections.Generic.List<ISurfaceHolderCallback>();
            public void AddCallback(ISurfaceHolderCallback callback) => Callbacks.Add(callback);
            public void SetType(SurfaceType type) { }
        }

        public SurfaceView(Context context) : base(context) { }
        public SurfaceView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public SurfaceView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        public ISurfaceHolder Holder { get; } = new Holder_();
    }

    public class TextureView : View
    {
        public interface ISurfaceTextureListener : Java.Lang.IJavaObject
        {
            void OnSurfaceTextureAvailable(SurfaceTexture surface, int width, int height);
            bool OnSurfaceTextureDestroyed(SurfaceTexture surface);
            void OnSurfaceTextureSizeChanged(SurfaceTexture surface, int width, int height);
            void OnSurfaceTextureUpdated(SurfaceTexture surface);
        }

        public TextureView(Context context) : base(context) { }
        public TextureView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextureView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }

        public ISurfaceTextureListener SurfaceTextureListener { get; set; }
        public SurfaceTexture SurfaceTexture { get; private set; }
        public bool IsAvailable => SurfaceTexture != null;
        public bool IsOpaque { get; private set; } = true;
        public Matrix Transform { get; private set; } = new Matrix();
        public void SetOpaque(bool opaque) => IsOpaque = opaque;
        public void SetTransform(Matrix transform) => Transform = transform;

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh) => Looper.MainLooper.Post(() =>
        {
            if (IsAvailable) return;
            SurfaceTexture = new SurfaceTexture(0);
            SurfaceTextureListener?.OnSurfaceTextureAvailable(SurfaceTexture, Width, Height);
        });
    }

    public class ScaleGestureDetector : Java.Lang.Object
    {
        public interface IOnScaleGestureListener : Java.Lang.IJavaObject
        {
        }

        public class SimpleOnScaleGestureListener : Java.Lang.Object, IOnScaleGestureListener
        {
            public virtual bool OnScale(ScaleGestureDetector detector) => false;
        }

        public ScaleGestureDetector(Context context, IOnScaleGestureListener listener) { Listener = listener; }
        protected IOnScaleGestureListener Listener { get; }
        public float ScaleFactor { get; protected set; } = 1f;
        // One pointer never scales; the event is taken.
        public virtual bool OnTouchEvent(MotionEvent e) => true;
    }

    public class GestureDetector : Java.Lang.Object
    {
        public interface IOnGestureListener : Java.Lang.IJavaObject
        {
            bool OnDown(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }

        public interface IOnDoubleTapListener : Java.Lang.IJavaObject
        {
            bool OnDoubleTap(MotionEvent e);
        }

        public class SimpleOnGestureListener : Java.Lang.Object, IOnGestureListener, IOnDoubleTapListener
        {
            public virtual bool OnDown(MotionEvent e) => false;
            public virtual bool OnSingleTapUp(MotionEvent e) => false;
            public virtual bool OnDoubleTap(MotionEvent e) => false;
        }

        private readonly IOnGestureListener listener;
        private long lastTap = long.MinValue;
        public GestureDetector(Context context, IOnGestureListener listener) { this.listener = listener; }

        // Down and up report OnDown and OnSingleTapUp; a second tap within 300 ms reports OnDoubleTap.
        public bool OnTouchEvent(MotionEvent e)
        {
            if (e.ActionMasked == MotionEventActions.Down) return listener.OnDown(e);
            if (e.ActionMasked != MotionEventActions.Up) return false;
            var now = Environment.TickCount64;
            var handled = listener.OnSingleTapUp(e);
            // The double tap is reported on the second up, with no check of the distance between
            // taps, whereas the platform's detector reports it on the second down and only within
            // a slop distance.
            if (listener is IOnDoubleTapListener d && now - lastTap <= 300) { lastTap = long.MinValue; return d.OnDoubleTap(e) || handled; }
            lastTap = now;
            return handled;
        }
    }
}
