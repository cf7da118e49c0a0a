namespace Belnenor.Helpers
{
    using System.IO;
    using System.Net.Http;
    using System.Threading.Tasks;

    /// <summary>
    /// Downloads a file into memory; null when the server does not answer with success.
    /// </summary>
    public static class FileDownloadHelper
    {
        private static readonly HttpClient client = new HttpClient();

        public static async Task<Stream> DownloadAsync(string url)
        {
            using (var response = await client.GetAsync(url))
            {
                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }

                var stream = new MemoryStream();
                await response.Content.CopyToAsync(stream);
                stream.Position = 0;
                return stream;
            }
        }
    }
}
