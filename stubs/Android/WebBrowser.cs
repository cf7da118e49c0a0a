// Stands in for MvvmCross's Android web browser plugin (MvvmCross.Plugin.WebBrowser.Platforms.Android): the platform
// IMvxWebBrowserTask. It hands each URL to the host as an ACTION_VIEW intent, as the plugin starts the browser.
using Android.App;
using Android.Content;

namespace MvvmCross.Plugin.WebBrowser.Platforms.Android
{
    public class MvxAndroidWebBrowserTask : IMvxWebBrowserTask
    {
        public void ShowWebPage(string url)
        {
            var intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(url));
            intent.AddFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(intent);
        }
    }
}
