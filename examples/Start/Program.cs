// Launches SplashScreen as the launcher does; its setup runs Setup and App, and the app start opens the first
// screen. Prints each activity that opened with its view model.
using System;
using Android.App;
using Belnenor.Android;
using MvvmCross.Platforms.Android.Views;

namespace Belnenor.Examples.Start
{
    public static class Program
    {
        public static int Main()
        {
            AndroidHost.Launch<SplashScreen>();
            foreach (var activity in AndroidHost.Started)
                Console.WriteLine($"{activity.GetType().Name} {(activity as MvxActivity)?.ViewModel?.GetType().Name ?? "-"}");
            return 0;
        }
    }
}
