/*
 * Answers connectivity questions by probing a fixed host through the MvvmCross reachability
 * service, with the connected check short-circuited by the data mode.
 */
using Belnenor.Common;
using MvvmCross.Platform;
using MvvmCross.Plugins.Network.Reachability;

namespace Belnenor.Core
{
    public interface IInternetHandler
    {
        bool IsInternetConnected();
        bool IsOffline();
    }

    public class InternetHandler : IInternetHandler
    {
        const string hostname = "google.com";
        readonly IMvxReachability reachability;
        readonly IDataModeManager dataManager;

        public InternetHandler(IDataModeManager dataManager)
        {
            // The reachability service must already be registered with the Mvx container when this
            // is constructed.
            reachability = Mvx.Resolve<IMvxReachability>();
            this.dataManager = dataManager;

        }
        public bool IsInternetConnected()
        {
            // In offline data mode, this reports connected without probing the host.
            if (dataManager.Mode == EDataMode.Offline)
            {
                return true;
            }
            return reachability.IsHostReachable(hostname);
        }

        public bool IsOffline()
        {
            // Ignores the data mode and depends only on host reachability.
            return !reachability.IsHostReachable(hostname);
        }
    }
}
