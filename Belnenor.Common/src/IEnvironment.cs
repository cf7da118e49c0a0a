/*
 * Exposes platform details: a local storage folder, the screen width and the platform type.
 */
namespace Belnenor.Common
{
	public interface IEnvironment
	{
		string LocalFolder { get; }
		int ScreenWidth { get; }
	    EEnvironmentType EnvironmentType { get; }
    }
}
