/*
 * Holds the outcome of a client version check: minimum version, message, forced-update flag and
 * store link.
 */
namespace Belnenor.Core
{
	public class VersionUpdateResult
	{
		public string MinimumClientVersion { get; set; }
		public string GeneralMessage { get; set; }
		public bool IsForceUpdate { get; set; }
		public string AppStoreUrl { get; set; }
	}
}
