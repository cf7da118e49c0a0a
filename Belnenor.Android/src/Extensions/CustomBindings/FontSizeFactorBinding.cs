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
        float baseTextSize;

        public FontSizeFactorBinding(TextView target) : base(target)
        {
            appConfigurationData = IoCWrapper.Resolve<IAppConfigurationData>();
            baseTextSize = target.TextSize;
        }

        protected TextView TextView => (TextView)Target;

        public override Type TargetType => typeof(string);

        protected override void SetValueImpl(object target, object value)
        {
            // A null value leaves the size unchanged; any non-null value triggers scaling,
            // whatever it holds.
            if (value != null)
            {
                // The new size is in pixels and builds on the size the view had when bound, so
                // each call gives the same: with 20 px and factor 1.5, every call gives 30 px.
                TextView.SetTextSize(ComplexUnitType.Px, baseTextSize * appConfigurationData.ApplicationConfiguration.FontSizeFactor);
            }
        }
    }
}
