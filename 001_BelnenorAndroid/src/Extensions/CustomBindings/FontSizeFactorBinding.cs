using Android.Util;
using Android.Widget;
using Belnenor.Android.General;
using Belnenor.Core.Data;
using System;
using MvvmCross.Platforms.Android.Binding.Target;

namespace Belnenor.Android.Extensions.CustomBindings
{
    public class FontSizeFactorBinding : MvxAndroidTargetBinding
    {
        IAppConfigurationData appConfigurationData;

        public FontSizeFactorBinding(TextView target) : base(target)
        {
            appConfigurationData = IoCWrapper.Resolve<IAppConfigurationData>();
        }

        protected TextView TextView => (TextView)Target;

        public override Type TargetType => typeof(string);

        protected override void SetValueImpl(object target, object value)
        {
            // A null value leaves the size unchanged; any non-null value triggers scaling,
            // whatever it holds.
            if (value != null)
            {
                // The new size is in pixels and builds on the current TextSize, so each call
                // multiplies again: with 20 px and factor 1.5, one call gives 30 px, a second
                // gives 45 px.
                TextView.SetTextSize(ComplexUnitType.Px, TextView.TextSize * appConfigurationData.ApplicationConfiguration.FontSizeFactor);
            }
        }
    }
}
