/*
 * Contract for downloading a list of video URLs, with cancellation and progress reported through
 * an event.
 */
using System;
using System.Collections.Generic;

namespace Belnenor.Core.Services
{
    public interface IVideosDownloadHelper
    {
        void DownloadVideos(IList<string> videoUrls);

        void CancelDownload();

        event EventHandler<VideosDownloadProgressArgs> OnProgress;
    }
}
