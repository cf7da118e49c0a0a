/*
 * Wraps the Firebase push notification plugin. Init must succeed before Subscribe or Unsubscribe
 * do anything, and every failure is logged rather than thrown.
 */
using Android.App;
using Android.Content;

using Plugin.FirebasePushNotification;

using AndroidX.Core.App;
using Android.OS;

using Belnenor.Common;

namespace Belnenor.Android
{
    public class FirebasePushNotificationsService : IPushNotificationsService
    {
        private readonly ILogger logger;
        private bool isInitialized;

        public FirebasePushNotificationsService(ILogger logger)
        {
            this.logger = logger;
            this.isInitialized = false;
        }

        public void Init(Context context)
        {
            try
            {
                // Android 8.0 (API 26) and later need a notification channel, so a default channel
                // id and name are set first.
                if ((int) Build.VERSION.SdkInt >= 26)
                {
                    FirebasePushNotificationManager.DefaultNotificationChannelId = "general";
                    FirebasePushNotificationManager.DefaultNotificationChannelName = "general";
                }

                FirebasePushNotificationManager.Initialize(context, false, true, true);

                // Set only when Initialize returns without throwing, so a failed init leaves
                // subscribing off.
                isInitialized = true;
            }
            catch (System.Exception exception)
            {
                logger.Error("Firebase - Init", exception);
            }
        }

        public void Subscribe(string channel)
        {
            try
            {
                if (isInitialized)
                {
                    CrossFirebasePushNotification.Current.Subscribe(channel);
                }
            }
            catch (System.Exception exception)
            {
                logger.Error("Firebase - Subscribe", exception);
            }
        }

        public void Unsubscribe()
        {
            try
            {
                if (isInitialized)
                {
                    // Removes every topic subscription, not a single channel.
                    CrossFirebasePushNotification.Current.UnsubscribeAll();
                }
            }
            catch (System.Exception exception)
            {
                logger.Error("Firebase - Unsubscribe", exception);
            }
        }
    }
}
