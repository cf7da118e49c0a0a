using MvvmCross.Platform.Plugins;

namespace Belnenor.Android.Bootstrap
{
    /// <summary>
    /// Loads the DownloadCache plugin's loader, which registers image download caching; the body
    /// stays empty.
    /// </summary>
    public class DownloadCachePluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.DownloadCache.PluginLoader>
    {
    }
}
