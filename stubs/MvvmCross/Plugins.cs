// Stands in for MvvmCross plugins and namespaces Belnenor imports (MvvmCross is not served here):
// written from Belnenor's callers.
namespace MvvmCross.Plugin.WebBrowser
{
    /// <summary>Opens a web page (the Android platform part implements it).</summary>
    public interface IMvxWebBrowserTask
    {
        void ShowWebPage(string url);
    }
}

// Imported by the callers with nothing used from them: one placeholder each so the using compiles.
namespace MvvmCross.Base
{
    internal static class NamespacePlaceholder { }
}

namespace MvvmCross.WeakSubscription
{
    internal static class NamespacePlaceholder { }
}
