/*
 * Forwards a ViewPager's scroll-state changes to the fragment at the pager's current item. Attach
 * caches the pager and its adapter and subscribes OnScroll. Deattach unsubscribes and clears both
 * references, so OnScroll runs only between the two calls.
 */
using AndroidX.ViewPager.Widget;

using MvxViewPager.Droid.Adapters;

namespace Belnenor.Android.Widgets.ViewPagerActiveFragment
{
    /// <summary>
    /// This class will handle current fragment scrolling and notify the current one.
    /// </summary>
    public class ViewPagerScrollFragmentController
    {
        private MvxViewPagerFragmentAdapter adapter;
        private ViewPager viewPager;

        public void Attach(ViewPager viewPager)
        {
            this.viewPager = viewPager;
            // The pager's adapter must already be set and be an MvxViewPagerFragmentAdapter when
            // Attach runs, or this cast fails.
            this.adapter = (MvxViewPagerFragmentAdapter)viewPager.Adapter;
            this.viewPager.PageScrollStateChanged += OnScroll;
        }

        public void Deattach()
        {
            if (viewPager != null)
            {
                viewPager.PageScrollStateChanged -= OnScroll;
            }
            viewPager = null;
            adapter = null;
        }

        public void OnScroll(object sender, ViewPager.PageScrollStateChangedEventArgs args)
        {
            // Only the fragment at CurrentItem is told; the argument is true while dragging or
            // settling, and false once the pager is idle again.
            var fragment = adapter.GetItem(viewPager.CurrentItem);
            if (fragment is IViewPagerScrollFragment)
            {
                ((IViewPagerScrollFragment)fragment).OnScroll(args.State != ViewPager.ScrollStateIdle);
            }
        }
    }
}
