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
            // No drawable also hides the view, and so do drawables with no intrinsic size, which
            // report -1. A later wider image shows it again.
            if (drawable == null || drawable.IntrinsicWidth < 20)
            {
                Visibility = ViewStates.Gone;
            }
            else
            {
                Visibility = ViewStates.Visible;
            }
        }
    }
}
