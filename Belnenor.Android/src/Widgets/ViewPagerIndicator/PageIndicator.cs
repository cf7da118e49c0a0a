/*
 * An indicator that listens to a ViewPager's page changes. It is attached to a pager, optionally
 * at a starting position, and refreshed through NotifyDataSetChanged.
 */
namespace Belnenor.Android.Widgets.ViewPagerIndicator
{
    using AndroidX.ViewPager.Widget;

    public interface PageIndicator : ViewPager.IOnPageChangeListener
    {
        void SetViewPager(ViewPager view);

        void SetViewPager(ViewPager view, int initialPosition);

        void SetCurrentItem(int item);

        void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener);

        void NotifyDataSetChanged();
    }
}
