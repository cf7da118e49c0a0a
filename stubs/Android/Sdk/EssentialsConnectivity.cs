// Stands in for Xamarin.Essentials' Connectivity (the served build throws off a device): the connectivity-changed
// event that Belnenor.Android's screens listen to. The host's network does not change, so the event is not raised.
using System;

namespace Xamarin.Essentials
{
    public enum NetworkAccess { Internet = 4 }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public NetworkAccess NetworkAccess { get; }
    }

    public static class Connectivity
    {
        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;
    }
}
