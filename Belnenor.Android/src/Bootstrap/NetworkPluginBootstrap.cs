/*
 * Has MvvmCross load the Network plugin's PluginLoader at setup; nothing is overridden.
 */
using MvvmCross.Plugins.Network;
using MvvmCross.Platform.Plugins;

namespace Belnenor.Android.Bootstrap
{
    public class NetworkPluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.Network.PluginLoader>
    {
    }
}
