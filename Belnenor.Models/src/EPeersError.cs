/*
 * Peer operation result codes: zero for no error, failures numbered down to negative five.
 */
namespace Belnenor.Models
{
    public enum EPeersError
    {
        NoError = 0,
        UnknownError = -1,
        UserNotFound = -2,
        PeerNotFound = -3,
        NoPeersWereFound = -4,
        ReplaceWasRepeatedException = -5
    }
}
