// Stands in for MvvmCross Android namespaces (MvvmCross is not served here) that Belnenor's Android app imports.
using Android.Content;
using Android.Util;
using Android.Views;

namespace MvvmCross.DroidX.RecyclerView
{
    /// <summary>Only its assembly is asked for (Setup.AndroidViewAssemblies).</summary>
    public class MvxRecyclerView : ViewGroup
    {
        public MvxRecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

// Imported with nothing used from them: one placeholder each so the using compiles.
namespace MvvmCross.DroidX.Leanback { internal static class NamespacePlaceholder { } }
namespace MvvmCross.DroidX.Material { internal static class NamespacePlaceholder { } }
namespace MvvmCross.DroidX.SwipeRefreshLayout { internal static class NamespacePlaceholder { } }
namespace MvvmCross.WebBrowser.Droid.Bindings { internal static class NamespacePlaceholder { } }
namespace MvvmCross.WebBrowser.Droid.Views { internal static class NamespacePlaceholder { } }
namespace MvvmCross.Platforms.Android.Presenters.Attributes { internal static class NamespacePlaceholder { } }
