/*
 * Binding that sets a TextView's text color from a color string such as "#FF0000", parsed with
 * Color.ParseColor.
 */
using Android.Graphics;
using Android.Widget;
using System;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Belnenor.Android.Extensions.CustomBindings
{
    public class HexTextColorBinding : MvxAndroidTargetBinding
    {
        public HexTextColorBinding(TextView target) : base(target)
        {
        }

        protected TextView TextView => (TextView)Target;

        public override Type TargetType => typeof(string);

        protected override void SetValueImpl(object target, object value)
        {
            // A null value leaves the current color in place.
            if (value != null)
            {
                // A string ParseColor cannot read makes it throw.
                TextView.SetTextColor(Color.ParseColor((string)value));
            }
        }
    }
}
