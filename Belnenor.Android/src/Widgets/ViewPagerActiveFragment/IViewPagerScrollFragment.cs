/*
 * A view pager fragment given a flag saying whether scrolling is happening.
 */
using Android.Views;

namespace Belnenor.Android.Widgets.ViewPagerActiveFragment
{
    public interface IViewPagerScrollFragment
    {
        void OnScroll(bool isScrolling);
    }
}
