/*
 * Resolves file paths by name and reads file contents from the app bundle.
 */
namespace Belnenor.Common
{
	public interface IFileHelper
	{
		string PathResolverByName(string name);
		string ReadFileFromBundle(string file);
	}
}
