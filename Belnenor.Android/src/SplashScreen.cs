/*
 * Launcher activity that shows the splashscreen layout in landscape. NoHistory keeps it out of the
 * back stack once the next screen opens. After the base creation it reads the configuration and
 * sets the splash image to crop and fill the screen, or to fit entirely inside it.
 */
using Android.App;
using Android.Content.PM;
using Android.Graphics;
using Android.Widget;
using Belnenor.Common;
using MvvmCross.Platforms.Android.Views;
using IoCWrapper = Belnenor.Android.General.IoCWrapper;

namespace Belnenor.Android
{
    [Activity(Label = "@string/ApplicationName", MainLauncher = true, Icon = "@drawable/icon", ScreenOrientation = ScreenOrientation.Landscape, NoHistory = true)]
    public class SplashScreen : MvxSplashScreenActivity
    {
        private IConfigurationProvider configurationProvider;

        public SplashScreen() : base(Resource.Layout.splashscreen)
        {
        }
        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            
            configurationProvider = IoCWrapper.Resolve<IConfigurationProvider>();

            // CenterCrop fills the view and may cut edges. CenterInside keeps the whole image
            // visible.
            if (configurationProvider.MainImageCanScaleToFill)
                FindViewById<ImageView>(Resource.Id.splashScreenImage).SetScaleType(ImageView.ScaleType.CenterCrop);
            else
                FindViewById<ImageView>(Resource.Id.splashScreenImage).SetScaleType(ImageView.ScaleType.CenterInside);
        }
    }
}
