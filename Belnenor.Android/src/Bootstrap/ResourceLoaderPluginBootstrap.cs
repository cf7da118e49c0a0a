/*
 * Has MvvmCross load the ResourceLoader plugin's PluginLoader during setup; the base class does
 * it.
 */
using MvvmCross.Plugins.ResourceLoader;
using MvvmCross.Platform.Plugins;

namespace Belnenor.Android.Bootstrap
{
    public class ResourceLoaderPluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.ResourceLoader.PluginLoader>
    {
    }
}
