/*
 * Has MvvmCross load the File plugin's PluginLoader at setup; no body needed.
 */
using MvvmCross.Plugins.File;
using MvvmCross.Platform.Plugins;

namespace Belnenor.Android.Bootstrap
{
    public class FilePluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.File.PluginLoader>
    {
    }
}
