using MvvmCross.Platform.Plugins;

namespace Belnenor.Android.Bootstrap
{
    /// <summary>
    /// Loads the File plugin's loader, the same one FilePluginBootstrap loads; the body stays
    /// empty.
    /// </summary>
    public class DownloadCachePluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.File.PluginLoader>
    {
    }
}
