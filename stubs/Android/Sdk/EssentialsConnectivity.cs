// Stands in for Xamarin.Essentials' Connectivity (the served build throws off a device): the connectivity-changed
// event that 001's screens listen to. The host is online; ChangeNetworkAccess raises the event as the device would.
using System;

namespace Xamarin.Essentials
{
    public enum NetworkAccess { Unknown = 0, None = 1, Local = 2, ConstrainedInternet = 3, Internet = 4 }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access) { NetworkAccess = access; }
        public NetworkAccess NetworkAccess { get; }
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess { get; private set; } = NetworkAccess.Internet;
        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        // What a change of the device's network does: the new access is kept and listeners are told.
        public static void ChangeNetworkAccess(NetworkAccess access)
        {
            if (access == NetworkAccess) return;
            NetworkAccess = access;
            ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(access));
        }
    }
}
