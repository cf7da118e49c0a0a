/*
 * Shows one tab per MenuTabItem in a row, keeps the tab for the selected page highlighted, and
 * moves the linked ViewPager when a tab is tapped. SetTabs rebuilds the child views from the
 * items. SetViewPager links the pager, and OnPageSelected changes the highlight. A tab is
 * highlighted by showing its normal image, while every other tab shows its disabled image. Tab
 * index, child index and pager item index are treated as the same number throughout.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Belnenor.Android.Widgets.ViewPagerTabs
{
    public class MenuTabsViewPager : LinearLayout
    {
        private AndroidX.ViewPager.Widget.ViewPager viewPager;
        private MenuTabItem[] items;
        /// <summary>
        /// Starts at 0, so the first tab is highlighted until a page is selected.
        /// </summary>
        private int selectedTabPosition;

        public MenuTabsViewPager(Context context) : base(context)
        {
        }

        public MenuTabsViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetViewPager(AndroidX.ViewPager.Widget.ViewPager viewPager)
        {
            this.viewPager = viewPager;

            // If we already have a current position, show it.
            OnPageSelected(viewPager.CurrentItem);
        }

        public void SetTabs(MenuTabItem[] items)
        {
            this.items = items;
            BuildLayout();
            InvalidateTabs();
        }

        public void OnPageSelected(int position)
        {
            selectedTabPosition = position;
            InvalidateTabs();
        }

        private void DestroyLayout()
        {
            // Handlers are removed before RemoveAllViews drops the old children. Removing a
            // handler that was never added is harmless, so tabs without an image need no special
            // case.
            var count = ChildCount;
            for (var index = 0; index < count; index++)
            {
                var view = GetChildAt(index);
                view.Click -= ItemOnClick;
            }
        }

        private void BuildLayout()
        {
            DestroyLayout();
            RemoveAllViews();

            // Set weightSum of the layout to the total number of tabs/items and that of the individual child
            // to 1 and we get each child's width equal to the parent.
            WeightSum = items.Length;
            for (var index = 0; index < items.Length; index++)
            {
                var view = LayoutInflater.From(Context).Inflate(Resource.Layout.alphabetical_list_tab_item, this, false);
                var imageView = view.FindViewById<ImageView>(Resource.Id.imageView);
                // A tab whose ImageResource is 0 or less has its image hidden and no click
                // handler, so tapping it never changes the page.
                if (items[index].ImageResource > 0)
                {
                    imageView.SetImageResource(items[index].ImageResource);
                    view.Click += ItemOnClick;
                }
                else
                {
                    imageView.Visibility = ViewStates.Gone;
                }
                AddView(view);
            }
        }

        public void SetCurrentTab(int position)
        {
            // Does nothing until SetViewPager has linked a pager.
            viewPager?.SetCurrentItem(position, smoothScroll: false);
        }

        public void SetNotificationValue(int position, int newValue)
        {
            // GetChildAt gives null for a position with no tab, so such calls are ignored.
            var view = GetChildAt(position);
            if (view != null)
            {
                var notificationLayout = view.FindViewById<LinearLayout>(Resource.Id.notification_layout);
                var notificationTextView = view.FindViewById<ExtendedTextView>(Resource.Id.notification_value);

                // Zero or a negative value hides the badge instead of showing the number.
                if (newValue > 0)
                {
                    notificationTextView.Text = newValue.ToString();
                    notificationLayout.Visibility = ViewStates.Visible;
                }
                else
                {
                    notificationLayout.Visibility = ViewStates.Gone;
                }
            }
        }

        private void ItemOnClick(object sender, EventArgs eventArgs)
        {
            var itemPosition = GetChildPosition((View)sender);
            if (itemPosition != -1)
            {
                // A click only moves the pager; the highlight changes when OnPageSelected is
                // called for the new page.
                viewPager?.SetCurrentItem(itemPosition, false);
            }
        }

        public void InvalidateTabs()
        {
            var count = ChildCount;
            for (var index = 0; index < count; index++)
            {
                // If the selected position has no matching child, every tab gets its disabled
                // image.
                SetTabState(index, index == selectedTabPosition);
            }
        }

        private void SetTabState(int position, bool enabled)
        {
            // Tabs without an image are skipped, since their image view is hidden.
            if (items[position].ImageResource > 0)
            {
                var view = GetChildAt(position);
                var imageView = view.FindViewById<ImageView>(Resource.Id.imageView);
                var imageResource = enabled ? items[position].ImageResource : items[position].DisabledImageResource;
                imageView.SetImageResource(imageResource);
            }
        }

        private int GetChildPosition(View view)
        {
            var count = ChildCount;
            for (var index = 0; index < count; index++)
            {
                if (GetChildAt(index) == view)
                {
                    return index;
                }
            }
            return -1;
        }
    }
}
