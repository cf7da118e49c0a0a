using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Belnenor.Android.Widgets.CustomImageView
{
    /// <summary>
    /// An image view that hides itself when the image is under 20 px wide.
    /// </summary>
    public class TopBarImageView : AppImageView
    {
        public TopBarImageView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        public TopBarImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public override void SetImageDrawable(Drawable drawable)
        {
            base.SetImageDrawable(drawable);
            // Throws if drawable is null. Drawables with no intrinsic size report -1 and so also
            // hide the view. Once hidden, a later wider image does not show it again.
            if (drawable.IntrinsicWidth < 20)
            {
                Visibility = ViewStates.Gone;
            }
        }
    }
}
