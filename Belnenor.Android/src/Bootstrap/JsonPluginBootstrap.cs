/*
 * Has MvvmCross load the Json plugin's PluginLoader at setup; nothing is overridden.
 */
using MvvmCross.Platform.Plugins;

namespace Belnenor.Android.Bootstrap
{
    public class JsonPluginBootstrap : MvxPluginBootstrapAction<MvvmCross.Plugins.Json.PluginLoader>
    {
    }
}
