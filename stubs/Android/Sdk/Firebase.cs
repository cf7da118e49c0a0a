// Stands in for Xamarin.Firebase.Analytics (Firebase.Analytics) and Plugin.FirebasePushNotification, not served: they
// accept the calls Belnenor.Android makes and send nothing.
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        public static class Param { public const string ScreenName = "screen_name"; }
        public static class Event { public const string ScreenView = "screen_view"; }

        private static readonly FirebaseAnalytics instance = new FirebaseAnalytics();
        private FirebaseAnalytics() { }
        public static FirebaseAnalytics GetInstance(Context context) => instance;
        public void SetUserId(string id) { }
        public void SetUserProperty(string name, string value) { }
        public void LogEvent(string name, Bundle parameters) { }
    }
}

namespace Plugin.FirebasePushNotification
{
    public interface IFirebasePushNotification
    {
        void Subscribe(string topic);
        void UnsubscribeAll();
    }

    public static class FirebasePushNotificationManager
    {
        public static string DefaultNotificationChannelId { get; set; }
        public static string DefaultNotificationChannelName { get; set; }
        /// <summary>
        /// Ignores all arguments: no token is reset and no default notification channel is created,
        /// though the real call creates one when asked.
        /// </summary>
        public static void Initialize(Context context, bool resetToken, bool createDefaultNotificationChannel = true, bool autoRegistration = true) { }
    }

    public static class CrossFirebasePushNotification
    {
        private sealed class Silent : IFirebasePushNotification
        {
            public void Subscribe(string topic) { }
            public void UnsubscribeAll() { }
        }

        public static IFirebasePushNotification Current { get; } = new Silent();
    }
}
