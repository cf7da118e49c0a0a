/*
 * A TextView whose constructors all lead to the four-argument one, which applies extra XML
 * attributes through the ParseAttributes extension. The JNI-handle constructor skips that parsing.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Belnenor.Android.Widgets
{
    using Extensions;

    public class ExtendedTextView : TextView
    {
        public ExtendedTextView(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ExtendedTextView(Context context) : this(context, null)
        {
        }

        /// <summary>
        /// A default style attribute of 0 means no theme style is looked up.
        /// </summary>
        public ExtendedTextView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
        {
        }

        public ExtendedTextView(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public ExtendedTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            this.ParseAttributes(context, attrs);
        }
  }
}
