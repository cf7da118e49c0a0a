/*
 * Contract for fetching the application's content from the server as one typed response.
 */
using Belnenor.DataApi.Services;
using Belnenor.Models;
using System.Threading.Tasks;

namespace Belnenor.DataApi.Server
{
    public interface IServerContentService
    {
        Task<ResponseGetApplicationContent> GetApplicationContent();
    }
}
