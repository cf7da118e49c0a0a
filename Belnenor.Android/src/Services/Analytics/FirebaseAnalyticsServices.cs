/*
 * Sends identity, screen views and events to Firebase Analytics for the running application. All
 * calls do nothing until StartAnalyticsServices has run, which only sets a flag and logs. Each
 * call catches and logs its own exceptions, so tracking never throws to the caller. Screen and
 * event names pass through ParseName before they are logged.
 */
using System.Collections.Generic;

using Android.App;
using Android.Content;

using Firebase.Analytics;

using Belnenor.Common;

using Application = Android.App.Application;

namespace Belnenor.Android.Services.Analytics
{
    using global::Android.OS;
    using System;

    public class FirebaseAnalyticsServices : IAnalyticsServices
    {
        private readonly ILogger logger;
        private readonly IConfigurationProvider configProvider;
        private bool isInitialized;

        private Application application;
        
        public FirebaseAnalyticsServices(ILogger logger, Context context, IConfigurationProvider configProvider)
        {
            this.logger = logger;
            this.configProvider = configProvider;

            // The context must be the Application object; any other context makes this cast throw
            // in the constructor, outside any catch.
            application = (Application)context;
            isInitialized = false;
        }

        public void StartAnalyticsServices(string analyticsToken)
        {
            try
            {
                this.isInitialized = true;
                this.logger.Info("Firebase was started");
            }
            catch (System.Exception exception)
            {
                this.isInitialized = false;
                this.logger.Error("Firebase error", exception);
            }
        }

        public void SetIdentity(string userId, string name, string email)
        {
            try
            {
                if (this.isInitialized)
                {
                    if (email is null)
                    {
                        email = string.Empty;
                    }

                    // The app's display label and the configured application id are attached as
                    // user properties, so events can be grouped per app.
                    var applicationLabel = application.ApplicationInfo.LoadLabel(application.PackageManager);

                    var firebaseAnalytics = FirebaseAnalytics.GetInstance(application);
                    // The user id is passed as given.
                    firebaseAnalytics.SetUserId(userId);
                    firebaseAnalytics.SetUserProperty("app", applicationLabel);
                    firebaseAnalytics.SetUserProperty("appid", configProvider.ApplicationId);

                }
            }
            catch (System.Exception exception)
            {
                this.logger.Error("Firebase error", exception);
            }
        }

        public void TrackScreen(string screenName)
        {
            try
            {
                if (this.isInitialized)
                {
                    screenName = ParseName(screenName);

                    var bundle = new Bundle();
                    // A screen view is sent as the standard screen_view event, with the parsed
                    // name as its screen-name parameter.
                    bundle.PutString(FirebaseAnalytics.Param.ScreenName, screenName);
                    FirebaseAnalytics.GetInstance(application).LogEvent(FirebaseAnalytics.Event.ScreenView, bundle);
                }
            }
            catch (System.Exception exception)
            {
                this.logger.Error("Firebase error", exception);
            }
        }

        public void TrackEvent(string eventName)
        {
            try
            {
                if (this.isInitialized)
                {
                    eventName = ParseName(eventName);

                    // No parameters are sent with this overload.
                    FirebaseAnalytics.GetInstance(application).LogEvent(eventName, null);
                }
            }
            catch (System.Exception exception)
            {
                this.logger.Error("Firebase error", exception);
            }
        }

        public void TrackEvent(string eventName, IDictionary<object, object> eventParams)
        {
            try
            {
                if (this.isInitialized)
                {
                    var bundle = new Bundle();

                    if (eventParams is object)
                    {
                        foreach (var item in eventParams)
                        {
                            // Keys and values are turned into strings with ToString; a null value
                            // stays null in the bundle.
                            bundle.PutString(item.Key?.ToString(), item.Value?.ToString());
                        }
                    }

                    eventName = ParseName(eventName);
                    FirebaseAnalytics.GetInstance(application).LogEvent(eventName, bundle);
                }
            }
            catch (System.Exception exception)
            {
                this.logger.Error("Firebase error", exception);
            }
        }

        /// <summary>
        /// Lowercases and replaces spaces with underscores, for example "Home Screen" becomes
        /// "home_screen"; null or empty input gives an empty string.
        /// </summary>
        private string ParseName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return string.Empty;
            }

            name = name.ToLower().Replace(' ', '_');

            return name;
        }
    }
}
