/*
 * A Button whose constructors all lead to the four-argument one, which applies extra XML
 * attributes through the ParseAttributes extension. The JNI-handle constructor wraps an existing
 * Java object and skips that parsing.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Belnenor.Android.Widgets
{
    using Extensions;

    public class ExtendedButton : Button
    {
        public ExtendedButton(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ExtendedButton(Context context) : this(context, null)
        {
        }

        /// <summary>
        /// The platform buttonStyle is the default style attribute, so the control styles like a
        /// stock Button.
        /// </summary>
        public ExtendedButton(Context context, IAttributeSet attrs) : this(context, attrs, global::Android.Resource.Attribute.ButtonStyle)
        {
        }

        public ExtendedButton(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public ExtendedButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            this.ParseAttributes(context, attrs);
        }
    }
}
