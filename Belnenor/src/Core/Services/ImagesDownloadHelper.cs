/*
 * Preloads a list of image URLs through FFImageLoading's ImageService in the background and raises
 * OnProgress after each batch. DownloadImages starts a run without waiting for it, and
 * DownloadImagesAsync awaits the run. Both filter the URLs, cancel the token source left by the
 * previous call, create a fresh one and hand its token to DownloadImageBatches. That loop blocks
 * on each batch until every preload in it has finished, then reports progress and checks the
 * token, so a cancelled run stops only between batches. The cancellationTokenSource field is the
 * only state shared by the download calls and CancelDownload.
 */
namespace Belnenor.Core.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using FFImageLoading;

    using Belnenor.Common;

    /// <summary>
    /// IsFinished is computed once in the constructor and is not recomputed if Current or Total is
    /// set later; for example, (3, 3) gives true and (0, 0) also gives true.
    /// </summary>
    public class ImagesDownloadProgressArgs : EventArgs
    {
        public int Current { get; set; }

        public int Total { get; set; }

        public bool IsFinished { get; set; }

        public ImagesDownloadProgressArgs(int current, int total)
        {
            this.Current = current;
            this.Total = total;
            this.IsFinished = this.Current == total;
        }
    }

    public class ImagesDownloadHelper : IImagesDownloadHelper
    {
        /// <summary>
        /// With a batch size of one, each batch holds a single URL, so OnProgress fires once per
        /// image.
        /// </summary>
        private const int imagesBatchSize = 1;

        /// <summary>
        /// Null until the first download call, then replaced on every call; CancelDownload and the
        /// next download call act on whichever source is current.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource;
        private readonly ILogger logger;
        private readonly IEnvironment environment;

        public event EventHandler<ImagesDownloadProgressArgs> OnProgress;

        public ImagesDownloadHelper(ILogger logger, IEnvironment environment)
        {
            this.logger = logger;
            this.environment = environment;
            this.cancellationTokenSource = null;
        }

        public void DownloadImages(IList<string> imageUrls)
        {
            // Filtering happens before the previous run is cancelled, so a null list throws from
            // LINQ's Where and leaves the earlier run going.
            imageUrls = this.CleanImageUrls(imageUrls);
            // Cancelling the previous source makes that run's loop break after the batch it is
            // working on.
            if (this.cancellationTokenSource != null)
            {
                this.cancellationTokenSource.Cancel();
            }

            this.cancellationTokenSource = new CancellationTokenSource();
            var token = this.cancellationTokenSource.Token;
            // Fire-and-forget: the token only stops the task from starting; a running loop stops
            // only at its own check of its own run's token.
            Task.Run(() => this.DownloadImageBatches(imageUrls, token), token);
        }

        public async Task DownloadImagesAsync(IList<string> imageUrls)
        {
            imageUrls = this.CleanImageUrls(imageUrls);
            if (this.cancellationTokenSource != null)
            {
                this.cancellationTokenSource.Cancel();
            }

            this.cancellationTokenSource = new CancellationTokenSource();
            var token = this.cancellationTokenSource.Token;
            // Download errors are caught inside DownloadImageBatches, so this await normally
            // completes once the run finishes or breaks on cancellation.
            await Task.Run(() => this.DownloadImageBatches(imageUrls, token), token);
        }

        private IList<string> CleanImageUrls(IList<string> imageUrls)
        {
            return imageUrls.Where(p => !string.IsNullOrEmpty(p) && p.StartsWith("http", StringComparison.CurrentCultureIgnoreCase)).ToList();
        }

        /// <summary>
        /// Before the first download there is no source and nothing happens; during a run, the loop
        /// notices only after finishing its current batch.
        /// </summary>
        public void CancelDownload()
        {
            if (this.cancellationTokenSource != null)
            {
                this.cancellationTokenSource.Cancel();
            }
        }

        /// <summary>
        /// The first batch is taken before the loop and is never checked against the token. Three
        /// URLs give progress (1,3), then (2,3), then (3,3) with IsFinished true. An empty list
        /// still reports (0,0) once and skips the loop.
        /// </summary>
        async Task DownloadImageBatches(IList<string> imageUrls, CancellationToken token)
        {
            try
            {
                var total = imageUrls.Count;
                var current = 0;

                var imageUrlsBatch = imageUrls.Take(imagesBatchSize).ToList();
                // Keeps only the URLs after the batch just taken; the loop ends when this
                // remainder is empty.
                imageUrls = imageUrls.Skip(imagesBatchSize).ToList();
                await Task.Run(() => { this.DownloadImagesBatch(imageUrlsBatch); });
                current += imageUrlsBatch.Count;
                this.OnProgress?.Invoke(this, new ImagesDownloadProgressArgs(current, total));

                while (imageUrls.Any())
                {
                    imageUrlsBatch = imageUrls.Take(imagesBatchSize).ToList();
                    imageUrls = imageUrls.Skip(imagesBatchSize).ToList();

                    // Inside the loop the batch runs on the current pool thread and blocks it
                    // until Task.WaitAll returns.
                    this.DownloadImagesBatch(imageUrlsBatch);
                    current += imageUrlsBatch.Count;
                    this.OnProgress?.Invoke(this, new ImagesDownloadProgressArgs(current, total));

                    // The token is checked after progress is raised, so a cancelled run still
                    // reports the batch it finished.
                    if (token.IsCancellationRequested)
                    {
                        break;
                    }
                }
            }
            catch (TaskCanceledException)
            {
                // This is not an error, it cancels when downloading images for next lesson
            }
            catch (Exception ex)
            {
                // Any exception escaping a batch, such as an AggregateException from Task.WaitAll,
                // ends the run here and the remaining URLs are not loaded.
                this.logger.Error(ex, $"DownloadImageBatches");
            }
        }

        /// <summary>
        /// Starts one preload per URL, then blocks until all of them finish. The per-URL try only
        /// catches errors thrown while building or starting a load; faults inside a returned task
        /// surface in Task.WaitAll instead.
        /// </summary>
        private void DownloadImagesBatch(IList<string> imageUrls)
        {
            List<Task> tasks = new List<Task>();
            foreach (var url in imageUrls)
            {
                try
                {
                    // On Android, images are downsampled to the screen width and cached in memory
                    // only; elsewhere they use the default cache at the highest priority. Both
                    // branches retry twice, 100 ms apart.
                    if(this.environment.EnvironmentType == EEnvironmentType.Android)
                    {
                        var task = ImageService.Instance.LoadUrl(url)
                         .DownSample(this.environment.ScreenWidth)
                          .WithCache(FFImageLoading.Cache.CacheType.Memory)
                          .Retry(2, 100)
                          .Error(ex => { Console.WriteLine(ex.Message); })
                          .PreloadAsync();
                        tasks.Add(task);
                    }
                    else
                    {
                        var task = ImageService.Instance.LoadUrl(url)
                          .Retry(2, 100)
                          .WithPriority(FFImageLoading.Work.LoadingPriority.Highest)
                        .Error(ex => { Console.WriteLine(ex.Message); })
                         .PreloadAsync();
                        tasks.Add(task);
                    }
                }catch(TaskCanceledException)
                {
                    
                }catch(Exception e)
                {
                    this.logger.Warn(e.ToString());
                }
            }
            // Blocks the calling thread; an AggregateException is thrown if any preload task
            // faulted.
            Task.WaitAll(tasks.ToArray());
        }
    }
}
