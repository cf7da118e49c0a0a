/*
 * Contract for downloading a list of image URLs, either blocking or awaitable, with cancellation
 * and progress reported through an event.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Belnenor.Core.Services
{
    public interface IImagesDownloadHelper
    {
        void DownloadImages(IList<string> imageUrls);

        Task DownloadImagesAsync(IList<string> imageUrls);

        void CancelDownload();

        event EventHandler<ImagesDownloadProgressArgs> OnProgress;
    }
}
