/*
 * Has MvvmCross load the JsonLocalization plugin's PluginLoader during setup; inherited behavior
 * suffices.
 */
using MvvmCross.Platform.Plugins;

namespace Belnenor.Android.Bootstrap
{
    public class JsonLocalizationPluginBootstrap :
        MvxPluginBootstrapAction<MvvmCross.Plugins.JsonLocalization.PluginLoader>
    {
    }
}
