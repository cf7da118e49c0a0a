/*
 * Provides a page transformer whose TransformPage leaves pages unchanged. It also provides a
 * ViewPager that neither intercepts nor handles touch, so a swipe never changes its page.
 */
using Android.Runtime;

using AndroidX.ViewPager.Widget;

using Java.Lang;

namespace Belnenor.Android.Widgets
{
    using global::Android.Content;
    using global::Android.Util;
    using global::Android.Views;

    public class DefaultViewPagerTransformer : Object, ViewPager.IPageTransformer
    {
        private static readonly float minScale = 0.9f;
        private static readonly float minAlpha = 0.7f;

        public void TransformPage(View page, float position)
        {

        }
    }

    public class NonSwipeableViewPager : ViewPager
    {
        public NonSwipeableViewPager(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public NonSwipeableViewPager(Context context) : base(context)
        {
        }

        public NonSwipeableViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public override bool OnInterceptTouchEvent(MotionEvent ev)
        {
            // Never intercepting passes every touch on to the page's children.
            return false;
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // Reporting every touch as unhandled stops drags from moving the pager.
            return false;
        }
    }
}
