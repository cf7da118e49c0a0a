/*
 * A view pager fragment notified through OnSelected when it is selected.
 */
using Android.Views;

namespace Belnenor.Android.Widgets.ViewPagerActiveFragment
{
    public interface IViewPagerSelectedFragment
    {
      void OnSelected();
    }
}
