/*
 * Reports network state through two separate checks: internet connectivity and offline status.
 */
using System.Net.Http;

namespace Belnenor.Common
{
    public interface IInternetHandler
	{
        bool IsInternetConnected();

		bool IsOffline();
    }
}
