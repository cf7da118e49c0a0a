/*
 * A view pager fragment notified through OnUnselected when it is unselected.
 */
using Android.Views;

namespace Belnenor.Android.Widgets.ViewPagerActiveFragment
{
    public interface IViewPagerUnselectedFragment
    {
        void OnUnselected();
    }
}
