using System;
using System.Net.Sockets;

namespace Belnenor.Android
{
    /// <summary>
    /// Tells whether a host answers, by opening a TCP connection to it with a short timeout.
    /// </summary>
    public static class Reachability
    {
        private const int TimeoutMilliseconds = 2000;

        /// <summary>
        /// host is a URL, whose port is used, or a bare host name, tried on port 80.
        /// </summary>
        public static bool IsHostReachable(string host)
        {
            if (string.IsNullOrEmpty(host))
            {
                return false;
            }

            if (!Uri.TryCreate(host, UriKind.Absolute, out var uri))
            {
                uri = new Uri("http://" + host);
            }

            try
            {
                using (var client = new TcpClient())
                {
                    return client.ConnectAsync(uri.Host, uri.Port).Wait(TimeoutMilliseconds) && client.Connected;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
