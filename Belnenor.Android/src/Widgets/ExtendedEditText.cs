/*
 * An EditText that applies extra XML attributes through the ParseAttributes extension in its
 * four-argument constructor. The context-only constructor calls the base directly, so it skips
 * that parsing, as does the JNI-handle one.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Belnenor.Android.Widgets
{
    using Extensions;

    public class ExtendedEditText : EditText
    {
        public ExtendedEditText(System.IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public ExtendedEditText(Context context) : base(context, null)
        {
        }

        /// <summary>
        /// The platform editTextStyle is the default style attribute.
        /// </summary>
        public ExtendedEditText(Context context, IAttributeSet attrs) : this(context, attrs, global::Android.Resource.Attribute.EditTextStyle)
        {
        }

        public ExtendedEditText(Context context, IAttributeSet attrs, int defStyleAttr) : this(context, attrs, defStyleAttr, 0)
        {
        }

        public ExtendedEditText(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            this.ParseAttributes(context, attrs);
        }
    }
}
