/*
 * A top bar that slides down to show and up to hide, keeping its state in isHidden. The bar starts
 * out not hidden, so Show does nothing until Hide has run. The bar becomes Gone only once the
 * slide-up animation finishes, which keeps it visible while it slides away.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Context = Android.Content.Context;

namespace Belnenor.Android.Widgets.CourseMap
{
    public class TopBarView : RelativeLayout
    {
        private bool isHidden;

        public TopBarView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public TopBarView(Context context) : base(context)
        {
        }

        public TopBarView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }
       
        public TopBarView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public TopBarView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public void Show()
        {
            if (!isHidden)
            {
                return;
            }
            // The bar may still be Gone from a previous Hide, so it is made Visible for the slide-down.
            isHidden = false;
            Visibility = ViewStates.Visible;
            var animation = AnimationUtils.LoadAnimation(Context, Resource.Animation.slide_down);
            animation.AnimationEnd += AnimationOnAnimationEnd;
            StartAnimation(animation);
        }

        public void Hide()
        {
            if (isHidden)
            {
                return;
            }
            // The flag is set before the animation starts, so a second Hide during the slide
            // returns early.
            isHidden = true;
            var animation = AnimationUtils.LoadAnimation(Context, Resource.Animation.slide_up);
            animation.AnimationEnd += AnimationOnAnimationEnd;
            StartAnimation(animation);
        }

        /// <summary>
        /// Both animations share this handler and read isHidden at the moment they finish. After a
        /// quick Hide followed by Show, the final visibility therefore follows the latest call
        /// rather than whichever animation ended.
        /// </summary>
        private void AnimationOnAnimationEnd(object sender, global::Android.Views.Animations.Animation.AnimationEndEventArgs animationEndEventArgs)
        {
            Visibility = isHidden ? ViewStates.Gone : ViewStates.Visible;
        }
    }
}
