/*
 * Sends a peer-replacement request to the server. The user id and replacement number are wrapped
 * in a request object and POSTed to the Peer endpoint under the configured base URL, and the typed
 * response is returned as is.
 */
using System;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.DataApi.Services;
using Belnenor.Models;

namespace Belnenor.DataApi.Server
{
    public class ServerPeersService : IServerPeersService, IPeersService
    {
        /// <summary>
        /// Base API URL from configuration, prefixed to the endpoint path with no separator added.
        /// </summary>
        string baseHost;

        IServerRequest serverRequest;

        public ServerPeersService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            this.baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }

        public async Task<ResponseReplacePeer> ReplacePeer(
            string replacePeerUserId,
            int replaceNumber)
        {
            RequestReplacePeer requestReplacePeer = new RequestReplacePeer();
            requestReplacePeer.ReplacePeerUserId = replacePeerUserId;
            requestReplacePeer.ReplaceNumber = replaceNumber;

            return await serverRequest.RequestPOST<RequestReplacePeer, ResponseReplacePeer>(baseHost + "Peer/ReplacePeer", requestReplacePeer);
        }
    }
}
