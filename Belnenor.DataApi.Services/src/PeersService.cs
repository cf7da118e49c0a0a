/*
 * Forwards peer replacement requests, with a peer user id and a replacement number, to the
 * IPeersService implementation that IDataServicesProxy selects by data mode when this object is
 * built.
 */
using System;
using System.Threading.Tasks;
using Belnenor.DataApi.Local;
using Belnenor.DataApi.Server;
using Belnenor.Models;


namespace Belnenor.DataApi.Services
{
    public class PeersService : IPeersService
    {
        private IPeersService proxy;

        public PeersService(IDataServicesProxy servicesProxy)
        {
            proxy = servicesProxy.GetService<IPeersService>();
        }

        public async Task<ResponseReplacePeer> ReplacePeer(string replacePeerUserId, int replaceNumber)
        {
            return await proxy.ReplacePeer(replacePeerUserId, replaceNumber);
        }
    }
}
