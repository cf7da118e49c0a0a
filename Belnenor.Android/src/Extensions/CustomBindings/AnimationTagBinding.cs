/*
 * MvvmCross one-way target binding that writes a bound string into an Android view's Tag.
 */
using System;
using Android.Animation;
using Android.Graphics;
using Android.Views;
using MvvmCross.Platforms.Android.Binding.Target;
using Belnenor.Common;
using Color = Android.Graphics.Color;
using Belnenor.Android.General;

namespace Belnenor.Android.Extensions.CustomBindings
{
    public class AnimationTagBinding : MvxAndroidTargetBinding
    {
        public View View => Target as View;

        public AnimationTagBinding(object target) : base(target)
        {
        }

        public override Type TargetType
        {
            get { return typeof(string); }
        }

        protected override void SetValueImpl(object target, object value)
        {
            // The value must be a string or null, or the cast throws; the string is stored as a
            // Java string tag, which is the kind FindChildWithTag can match.
            View.Tag = (string)value;
        }
    }
}
