using Belnenor.Common;

namespace Belnenor.Android
{
    public class InternetHandler : IInternetHandler
    {
        private const string hostname = "google.com";

        private readonly IDataModeManager dataManager;

        public InternetHandler(IDataModeManager dataManager)
        {
            this.dataManager = dataManager;
        }

        /// <summary>
        /// In Offline mode this always reports connected, so callers don't block on
        /// connectivity. IsOffline still checks the network.
        /// </summary>
        public bool IsInternetConnected()
        {
            if (dataManager.Mode == EDataMode.Offline)
            {
                return true;
            }

            return Reachability.IsHostReachable(hostname);
        }

        public bool IsOffline()
        {
            return !Reachability.IsHostReachable(hostname);
        }
    }
}
