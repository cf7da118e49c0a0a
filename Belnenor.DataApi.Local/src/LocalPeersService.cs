/*
 * Offline peers service whose only method does no work and hands back null in place of a task
 * object.
 */
using System;
using System.Threading.Tasks;
using Belnenor.Models;
using Belnenor.DataApi.Services;
using Belnenor.Common;

namespace Belnenor.DataApi.Local
{
    public class LocalPeersService : Belnenor.DataApi.Local.ILocalPeersService, Belnenor.DataApi.Services.IPeersService

    {
        public Task<ResponseReplacePeer> ReplacePeer(String replacePeerUserId, int replaceNumber)
        {
            return null;
        }

    }
}
