// Stands in for MvvmCross's Android web browser plugin (MvvmCross.Plugin.WebBrowser.Platforms.Android): the platform
// IMvxWebBrowserTask. It records each URL and hands it to the host as an ACTION_VIEW intent, as the plugin starts the
// browser.
using System.Collections.Generic;
using Android.App;
using Android.Content;

namespace MvvmCross.Plugin.WebBrowser.Platforms.Android
{
    public class MvxAndroidWebBrowserTask : IMvxWebBrowserTask
    {
        private readonly List<string> urls = new List<string>();

        public string LastUrl { get { lock (urls) return urls.Count == 0 ? null : urls[urls.Count - 1]; } }

        public void ShowWebPage(string url)
        {
            lock (urls) urls.Add(url);
            var intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(url));
            intent.AddFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(intent);
        }
    }
}
