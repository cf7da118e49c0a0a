/*
 * Per-child layout params for DefaultCourseMapLayout that record which column a child goes in. The
 * layout treats any value other than Center or Left as Right.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Belnenor.Android.Widgets.CourseMap
{
    public class DefaultCourseMapLayoutParams : ViewGroup.LayoutParams
    {
        public static int Left = 2;
        public static int Center = 1;
        public static int Right = 3;

        /// <summary>
        /// Because of this field initializer, every constructor defaults to Center, including the
        /// size-only and copy ones.
        /// </summary>
        public int Position = Center;

        public DefaultCourseMapLayoutParams(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public DefaultCourseMapLayoutParams(Context c, IAttributeSet attrs) : base(c, attrs)
        {
            var styledAttributes = c.ObtainStyledAttributes(attrs, Resource.Styleable.DefaultCourseMapLayout);
            try
            {
                // Reads the position attribute at index 4 of the layout's own styleable array.
                // When the attribute is absent, Center is used.
                Position = styledAttributes.GetInt(4, Center);
            }
            finally
            {
                styledAttributes.Recycle();
            }
        }

        public DefaultCourseMapLayoutParams(ViewGroup.LayoutParams source) : base(source)
        {
        }

        public DefaultCourseMapLayoutParams(int width, int height) : base(width, height)
        {
        }
    }
}
