/*
 * Names the two data modes, online and offline, that IDataModeManager reports.
 */
namespace Belnenor.Common
{
	public enum EDataMode
	{
		Online, 
		Offline
	}
}
