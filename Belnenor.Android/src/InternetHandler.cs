using Belnenor.Common;

namespace Belnenor.Android
{
    public class InternetHandler : IInternetHandler
    {
        private readonly string hostname;

        private readonly IDataModeManager dataManager;

        public InternetHandler(IDataModeManager dataManager, IConfigurationProvider configurationProvider)
        {
            this.dataManager = dataManager;
            // The API server is probed, so the app counts as offline whenever that server does not
            // answer.
            hostname = configurationProvider.BaseApiUrl;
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
