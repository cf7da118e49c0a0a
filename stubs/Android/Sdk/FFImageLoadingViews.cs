// Stands in for FFImageLoading's Android part (Xamarin.FFImageLoading, not served), beside the preload members in
// FFImageLoading.cs: configuration, loading a URL, file or compiled resource into an ImageView or a bitmap drawable,
// transformations (kept, not applied: nothing is drawn) and the memory cache. An image loads as its encoded bytes
// (downloaded, read from the file, or from the app's Resources/drawable*), held in a Bitmap that Compress writes back.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.App;
using Android.Graphics;
using Android.Widget;
using FFImageLoading.Cache;
using FFImageLoading.Config;
using FFImageLoading.Drawables;
using FFImageLoading.Work;

namespace FFImageLoading.Config
{
    public class Configuration
    {
        public InterpolationMode DownsampleInterpolationMode { get; set; }
        public bool ClearMemoryCacheOnOutOfMemory { get; set; } = true;
        public int MaxMemoryCacheSize { get; set; }
        public int DelayInMs { get; set; }
        public bool AnimateGifs { get; set; } = true;
        public int HttpHeadersTimeout { get; set; } = 15;
        public int HttpReadTimeout { get; set; } = 30;
        public bool FadeAnimationForCachedImages { get; set; }
        public bool FadeAnimationEnabled { get; set; } = true;
        public int FadeAnimationDuration { get; set; } = 500;
        public TimeSpan DiskCacheDuration { get; set; } = TimeSpan.FromDays(30);
    }
}

namespace FFImageLoading.Work
{
    public enum InterpolationMode { Default = 0 }

    public interface ITransformation
    {
    }
}

namespace FFImageLoading.Transformations
{
    public class CircleTransformation : ITransformation
    {
    }

    public class CropTransformation : ITransformation
    {
        public CropTransformation(double zoomFactor, double xOffset, double yOffset) { ZoomFactor = zoomFactor; XOffset = xOffset; YOffset = yOffset; }
        public double ZoomFactor { get; }
        public double XOffset { get; }
        public double YOffset { get; }
    }
}

namespace FFImageLoading.Drawables
{
    public class SelfDisposingBitmapDrawable : Android.Graphics.Drawables.BitmapDrawable
    {
        public SelfDisposingBitmapDrawable(Bitmap bitmap) : base(bitmap) { }
    }
}

namespace FFImageLoading.Views
{
    // Only the namespace is imported.
    internal static class NamespacePlaceholder { }
}

namespace FFImageLoading.Helpers
{
    // Only named by an alias.
    public static class Logger { }
}

namespace FFImageLoading
{
    public static class ImageServiceExtensions
    {
        internal enum Source { Url, File, CompiledResource }

        internal sealed class Options
        {
            public Source Source;
            public List<ITransformation> Transformations = new List<ITransformation>();
            public int DownSampleWidthDip, DownSampleHeightDip;
            public bool BitmapOptimizations, Disposed;
        }

        /// <summary>
        /// Extra options per TaskParameter, kept without holding the parameter alive; Of makes them
        /// on first use, so a LoadUrl parameter gets Source.Url, the enum's zero value.
        /// </summary>
        private static readonly ConditionalWeakTable<TaskParameter, Options> options = new ConditionalWeakTable<TaskParameter, Options>();
        private static readonly ConcurrentDictionary<string, byte[]> memoryCache = new ConcurrentDictionary<string, byte[]>();
        private static Configuration config = new Configuration();
        private static HttpClient http = new HttpClient();

        internal static Options Of(TaskParameter p) => options.GetOrCreateValue(p);

        extension(ImageService service)
        {
            public Configuration Config => config;
        }

        public static void Initialize(this ImageService service, Configuration configuration)
        {
            config = configuration;
            // One HttpClient timeout covers the whole request: with the defaults, 15 + 30 gives 45
            // seconds, and the sum is kept at 1 second or more.
            http = new HttpClient { Timeout = TimeSpan.FromSeconds(Math.Max(1, configuration.HttpHeadersTimeout + configuration.HttpReadTimeout)) };
        }

        public static void InvalidateMemoryCache(this ImageService service) => memoryCache.Clear();

        public static Task InvalidateCacheEntryAsync(this ImageService service, string key, CacheType cacheType, bool removeSimilar = false)
        {
            // Only the memory cache exists, so Disk does nothing and removeSimilar is ignored.
            if (cacheType != CacheType.Disk) memoryCache.TryRemove(key, out _);
            return Task.CompletedTask;
        }

        public static TaskParameter LoadFile(this ImageService service, string filepath) => With(new TaskParameter(filepath), Source.File);
        public static TaskParameter LoadCompiledResource(this ImageService service, string resourceName) => With(new TaskParameter(resourceName), Source.CompiledResource);

        private static TaskParameter With(TaskParameter p, Source source) { Of(p).Source = source; return p; }

        internal static async Task<byte[]> LoadBytesAsync(TaskParameter p)
        {
            var o = Of(p);
            // Keyed by path alone, whatever the transformations or downsampling;
            // MaxMemoryCacheSize sets no bound.
            if (memoryCache.TryGetValue(p.Path, out var cached)) return cached;
            byte[] bytes = o.Source switch
            {
                Source.File => await File.ReadAllBytesAsync(p.Path).ConfigureAwait(false),
                Source.CompiledResource => await File.ReadAllBytesAsync(CompiledResourceFile(p.Path)).ConfigureAwait(false),
                _ => await http.GetByteArrayAsync(p.Path).ConfigureAwait(false),
            };
            memoryCache[p.Path] = bytes;
            return bytes;
        }

        // "package:drawable/name" or "name": the file of that name in the app's Resources/drawable* folders.
        private static string CompiledResourceFile(string name)
        {
            // For example "app:drawable/logo" gives "logo", and the first logo.* file found in the
            // drawable* or mipmap* folders is read.
            var entry = name.Substring(name.LastIndexOf('/') + 1);
            var root = AndroidHost.ResourcesFolder;
            var file = Directory.Exists(root)
                ? Directory.GetDirectories(root, "drawable*").Concat(Directory.GetDirectories(root, "mipmap*"))
                    .SelectMany(d => Directory.GetFiles(d, entry + ".*")).FirstOrDefault()
                : null;
            return file ?? throw new FileNotFoundException($"No compiled resource {name} in {root}");
        }

        // Width and height from a PNG, GIF or JPEG header; 0 when the format is not known.
        internal static (int, int) ImageSize(byte[] b)
        {
            if (b.Length > 24 && b[0] == 0x89 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G')
                return (b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19], b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23]);
            if (b.Length > 10 && b[0] == 'G' && b[1] == 'I' && b[2] == 'F')
                return (b[6] | b[7] << 8, b[8] | b[9] << 8);
            for (var i = 2; b.Length > 3 && b[0] == 0xFF && b[1] == 0xD8 && i + 9 < b.Length;)
            {
                if (b[i] != 0xFF) { i++; continue; }
                var marker = b[i + 1];
                var length = b[i + 2] << 8 | b[i + 3];
                // Frame markers hold height before width, hence the swap; other segments are
                // skipped by their length, and i + 9 < b.Length keeps i + 8 in range.
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    return (b[i + 7] << 8 | b[i + 8], b[i + 5] << 8 | b[i + 6]);
                i += 2 + length;
            }
            return (0, 0);
        }
    }

    public static class TaskParameterPlatformExtensions
    {
        public static TaskParameter Transform(this TaskParameter p, ITransformation transformation)
        {
            ImageServiceExtensions.Of(p).Transformations.Add(transformation);
            return p;
        }

        public static TaskParameter Transform(this TaskParameter p, IEnumerable<ITransformation> transformations)
        {
            ImageServiceExtensions.Of(p).Transformations.AddRange(transformations);
            return p;
        }

        public static TaskParameter DownSampleInDip(this TaskParameter p, int width = 0, int height = 0)
        {
            var o = ImageServiceExtensions.Of(p);
            o.DownSampleWidthDip = width;
            o.DownSampleHeightDip = height;
            return p;
        }

        public static TaskParameter BitmapOptimizations(this TaskParameter p, bool enabled)
        {
            ImageServiceExtensions.Of(p).BitmapOptimizations = enabled;
            return p;
        }

        public static void Dispose(this TaskParameter p) => ImageServiceExtensions.Of(p).Disposed = true;

        // Loads the image and sets it on the view as a bitmap drawable (nothing when the parameter was disposed).
        public static async Task IntoAsync(this TaskParameter p, ImageView imageView)
        {
            var drawable = await p.AsBitmapDrawableAsync().ConfigureAwait(false);
            if (drawable != null && !ImageServiceExtensions.Of(p).Disposed) imageView.SetImageDrawable(drawable);
        }

        public static async Task<SelfDisposingBitmapDrawable> AsBitmapDrawableAsync(this TaskParameter p)
        {
            if (ImageServiceExtensions.Of(p).Disposed) return null;
            var bytes = await ImageServiceExtensions.LoadBytesAsync(p).ConfigureAwait(false);
            var (width, height) = ImageServiceExtensions.ImageSize(bytes);
            return new SelfDisposingBitmapDrawable(Bitmap.FromEncoded(bytes, width, height));
        }
    }
}
