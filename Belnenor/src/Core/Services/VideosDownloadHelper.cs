/*
 * Downloads MP4 videos one at a time into the app's local folder and raises OnProgress for each,
 * carrying the original URL and the saved path. DownloadVideos filters the URLs, cancels the
 * previous run's token source, creates a new one and starts DownloadVideoFiles on the thread pool
 * without awaiting it. That loop runs DownloadVideoFile for each URL in turn and checks the token
 * after each file. DownloadVideoFile blocks until its inner task has downloaded through
 * FileDownloadHelper, written the file under "videos" mirroring the URL path, and raised progress,
 * whether or not the download succeeded.
 */
namespace Belnenor.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using Belnenor.Common;
    using Belnenor.Helpers;

    /// <summary>
    /// IsFinished is fixed at construction from Current == total, and VideoNewUrl is empty when the
    /// file was not saved.
    /// </summary>
    public class VideosDownloadProgressArgs : EventArgs
    {
        public int Current { get; set; }

        public int Total { get; set; }

        public bool IsFinished { get; set; }

        public string VideoUrl { get; set; }

        public string VideoNewUrl { get; set; }

        public VideosDownloadProgressArgs(int current, int total, string videoUrl, string videoNewUrl)
        {
            this.Current = current;
            this.Total = total;
            this.IsFinished = this.Current == total;
            this.VideoUrl = videoUrl;
            this.VideoNewUrl = videoNewUrl;
        }
    }

    public class VideosDownloadHelper : IVideosDownloadHelper
    {
        private CancellationTokenSource cancellationTokenSource;
        private readonly ILogger logger;
        private readonly IEnvironment environment;

        public event EventHandler<VideosDownloadProgressArgs> OnProgress;

        public VideosDownloadHelper(ILogger logger, IEnvironment environment)
        {
            this.logger = logger;
            this.environment = environment;
            this.cancellationTokenSource = null;
        }

        public void DownloadVideos(IList<string> videoUrls)
        {
            videoUrls = this.CleanVideoUrls(videoUrls);
            if (this.cancellationTokenSource != null)
            {
                this.cancellationTokenSource.Cancel();
            }

            this.cancellationTokenSource = new CancellationTokenSource();
            var token = this.cancellationTokenSource.Token;
            Task.Run(() => this.DownloadVideoFiles(videoUrls, token), token);
        }

        private IList<string> CleanVideoUrls(IList<string> videoUrls)
        {
            return videoUrls.Where(p => !string.IsNullOrEmpty(p) && p.StartsWith("http", StringComparison.CurrentCultureIgnoreCase)
            && p.EndsWith("mp4", StringComparison.CurrentCultureIgnoreCase)).ToList();
        }

        public void CancelDownload()
        {
            if (this.cancellationTokenSource != null)
            {
                this.cancellationTokenSource.Cancel();
            }
        }

        /// <summary>
        /// The token passed to Task.Run only stops a file that has not started yet; then the await
        /// throws TaskCanceledException, which ends the run the same way the break does.
        /// </summary>
        async Task DownloadVideoFiles(IList<string> videoUrls, CancellationToken token)
        {
            try
            {
                var total = videoUrls.Count;
                var current = 0;
                foreach (var videoUrl in videoUrls)
                {
                    await Task.Run(() =>
                    {
                        // The current count is passed by value and DownloadVideoFile increments
                        // its own copy, so the first file reports Current 1 while this loop's
                        // counter advances separately.
                        this.DownloadVideoFile(current, total, videoUrl);
                    }, token);
                    current += 1;
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }
                }
            }
            catch (TaskCanceledException)
            {
                // This is not an error, it cancels when downloading next lesson
            }
            catch (Exception ex)
            {
                // Failures inside a single file are logged in DownloadVideoFile and do not reach
                // this handler; only errors from the loop itself end the run here.
                this.logger.Error(ex, $"DownloadVideoFiles");
            }

        }

        private void DownloadVideoFile(int current, int total, string videoUrl)
        {
            var tcs = new TaskCompletionSource<bool>();
            Task.Run(async () =>
            {
                var newFilePath = string.Empty;

                try
                {
                    using var stream = await FileDownloadHelper.DownloadAsync(videoUrl);
                    if (stream == null)
                    {
                        // Nothing is saved, so the progress below carries an empty path.
                        throw new IOException("Video could not be downloaded: " + videoUrl);
                    }
                    var cachedFilesNewPath = Path.Combine("videos", new Uri(videoUrl).LocalPath.TrimStart('/'));
                    // Plain concatenation with no separator added, so LocalFolder must end with
                    // one; for example, "/data/app/" gives "/data/app/videos/a/b.mp4".
                    var filePath = this.environment.LocalFolder + cachedFilesNewPath;
                    var fileInfo = new FileInfo(filePath); // Needed for creating directories recursively
                    // Creates every missing directory level of the target path, and does nothing
                    // if they already exist.
                    fileInfo.Directory.Create();
                    // FileMode.Create overwrites any earlier copy of the same video.
                    using (var fs = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                    {
                        stream.CopyTo(fs);

                    }
                    // Set only after the whole copy succeeds, so any failure above leaves the
                    // reported path empty.
                    newFilePath = filePath;
                }
                catch (Exception ex)
                {
                    // The failure is logged as a warning, and progress is still raised so the run
                    // moves on to the next URL.
                    this.logger.Warn(ex.ToString());
                }

                current++;
                // Raised on a thread-pool thread, not the caller's thread.
                this.OnProgress?.Invoke(this, new VideosDownloadProgressArgs(current, total, videoUrl, newFilePath));
                tcs.SetResult(true);
            }).Wait();
        }
    }
}
