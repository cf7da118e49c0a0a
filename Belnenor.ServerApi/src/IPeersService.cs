/*
 * Declares one peer call; PeersService posts both arguments as a JSON body to Peer/ReplacePeer.
 */
using System.Threading.Tasks;
using Belnenor.Models;

namespace Belnenor.DataApi.Services
{
    /// <summary>
    /// Peer replacement operations.
    /// </summary>
    public interface IPeersService
    {
        Task<ResponseReplacePeer> ReplacePeer(string replacePeerUserId, int replaceNumber);
    }
}
