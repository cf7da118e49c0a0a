/*
 * Implements IEnvironment for Android. It reports the personal folder as the local folder, the
 * display width from the application context, and a fixed Android environment type.
 */
using System;
using Belnenor.Common;
using Android.App;

namespace Belnenor.Android
{
    public class AndroidEnvronment : IEnvironment
    {
        public string LocalFolder
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }
        }

        public int ScreenWidth
        {
            get
            {
                // This is the width in physical pixels, not density-independent units.
                return Application.Context.Resources.DisplayMetrics.WidthPixels;
            }
        }

        public EEnvironmentType EnvironmentType
        {
            get
            {
                return EEnvironmentType.Android;
            }
        }
    }
}
