using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.DataApi.Services;
using Belnenor.Models;

namespace Belnenor.DataApi.Server
{
    /// <summary>
    /// Fetches the whole content of the signed-in user's application (navigation, courses, both
    /// kinds of course map, lesson definitions and versions) for offline use.
    /// </summary>
    public class ServerContentService : IServerContentService
    {
        string baseHost;

        IServerRequest serverRequest;

        public ServerContentService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            this.baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }

        public async Task<ResponseGetApplicationContent> GetApplicationContent()
        {
            return await serverRequest.RequestGET<ResponseGetApplicationContent>(baseHost + "Content/GetApplicationContent");
        }
    }
}
