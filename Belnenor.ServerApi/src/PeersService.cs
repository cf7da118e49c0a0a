/*
 * Posts peer replacement requests to the server API, using the base URL read from configuration at
 * construction and the shared request helper.
 */
using System;
using Belnenor.Common;
using Belnenor.Models;
using System.Threading.Tasks;
using Belnenor.DataApi.Services;

namespace Belnenor.ServerApi
{
    public class PeersService : IPeersService
    {
        string baseHost;
        IServerRequest serverRequest;

        public PeersService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }

        /// <summary>
        /// The user id and number travel together in one JSON body, and the deserialized response
        /// is returned as is.
        /// </summary>
        public async Task<ResponseReplacePeer> ReplacePeer(string replacePeerUserId, int replaceNumber)
        {
            var request = new RequestReplacePeer()
            {
                ReplacePeerUserId = replacePeerUserId,
                ReplaceNumber = replaceNumber,
            };

            return await serverRequest .RequestPOST<RequestReplacePeer, ResponseReplacePeer>(
                baseHost + "Peer/ReplacePeer", request);
        }
    }
}
