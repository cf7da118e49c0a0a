/*
 * Has the same four fields as Belnenor.Core.VersionUpdateResult, but the two types are separate
 * and not linked.
 */
namespace Belnenor.Models
{
	public class ResponseCheckVersionUpdate
	{
		public string MinimumClientVersion { get; set; }
		public string GeneralMessage { get; set; }
		public bool IsForceUpdate { get; set; }
		public string AppStoreUrl { get; set; }
	}
}
