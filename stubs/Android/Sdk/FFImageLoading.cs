// Stands in for FFImageLoading (Xamarin.FFImageLoading, not served): the fluent preload that Belnenor's image helper
// calls. Nothing is drawn or cached here: a preload does nothing and completes.
using System;
using System.Threading.Tasks;
using FFImageLoading.Cache;
using FFImageLoading.Work;

namespace FFImageLoading.Cache
{
    public enum CacheType { All, Memory, Disk }
}

namespace FFImageLoading.Work
{
    public enum LoadingPriority { Highest = 2 }

    public class TaskParameter
    {
        public string Path { get; }
        public int DownSampleWidth { get; private set; }
        public CacheType? CacheType { get; private set; }
        public int RetryCount { get; private set; }
        public int RetryDelayInMs { get; private set; }
        public LoadingPriority Priority { get; private set; }
        public Action<Exception> OnError { get; private set; }

        public TaskParameter(string path) => Path = path;

        public TaskParameter DownSample(int width) { DownSampleWidth = width; return this; }
        public TaskParameter WithCache(CacheType cacheType) { CacheType = cacheType; return this; }
        public TaskParameter Retry(int retryCount, int millisecondDelay) { RetryCount = retryCount; RetryDelayInMs = millisecondDelay; return this; }
        public TaskParameter WithPriority(LoadingPriority priority) { Priority = priority; return this; }
        public TaskParameter Error(Action<Exception> action) { OnError = action; return this; }

        /// <summary>
        /// Also never calls the OnError action and ignores the retry, cache, priority and
        /// downsample settings, whereas the real preload fetches and caches the image.
        /// </summary>
        public Task PreloadAsync() => Task.CompletedTask;
    }
}

namespace FFImageLoading
{
    public class ImageService
    {
        public static ImageService Instance { get; } = new ImageService();

        public TaskParameter LoadUrl(string url) => new TaskParameter(url);
    }
}
