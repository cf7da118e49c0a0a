/*
 * Sends user identity, screen views and events to the Localytics SDK, but only after
 * StartAnalyticsServices has received a non-empty token and registered Localytics lifecycle
 * callbacks on the application. The isInitialized flag is the shared state: every tracking method
 * returns silently while it is false, so calls made before a start, or after a failed start, are
 * dropped rather than queued.
 */
namespace Belnenor.Android.Services.Analytics
{
    using System;
    using System.Collections.Generic;
    using Belnenor.Common;
    using AndroidApp = global::Android.App.Application;
    using AndroidContext = global::Android.Content.Context;
    using Localytics = LocalyticsXamarin.Android.Localytics;

    public class LocalyticsAnalyticsServices : IAnalyticsServices
    {
        private readonly ILogger logger;
        private AndroidApp application;
        private bool isInitialized;

        public LocalyticsAnalyticsServices(ILogger logger, AndroidContext context)
        {
            this.logger = logger;
            // The context must be the Application itself, not an activity; any other context type
            // fails this cast and the constructor throws.
            this.application = (AndroidApp)context;

            this.isInitialized = false;
        }

        public void StartAnalyticsServices(string analyticsToken)
        {
            try
            {
                if (string.IsNullOrEmpty(analyticsToken))
                {
                    this.logger.Warn("No Analytics Token - Analytics was not initialized");
                    return;
                }

                // The flag is raised before registration so that the catch block can lower it
                // again if registering the callbacks throws.
                this.isInitialized = true;

                this.application.RegisterActivityLifecycleCallbacks(
                    new LocalyticsXamarin.Android.LocalyticsActivityLifecycleCallbacks(this.application));

                this.logger.Info("Localytics was started");
            }
            catch (Exception exception)
            {
                this.isInitialized = false;
                this.logger.Error("Localytics error", exception);
            }
        }

        public void SetIdentity(string userId, string name, string email)
        {
            if (!this.isInitialized)
            {
                return;
            }

            Localytics.CustomerId = userId;
            Localytics.SetCustomerFullName(name);
            Localytics.SetCustomerEmail(email);
        }

        public void TrackScreen(string screenName)
        {
            if (!this.isInitialized)
            {
                return;
            }

            Localytics.TagScreen(screenName);
        }

        public void TrackEvent(string eventName)
        {
            if (!this.isInitialized)
            {
                return;
            }

            Localytics.TagEvent(eventName);
        }

        public void TrackEvent(string eventName, IDictionary<object, object> eventParams)
        {
            if (!this.isInitialized)
            {
                return;
            }

            // Localytics takes string attributes, so keys and values are converted with ToString,
            // and a null value becomes an empty string: {1: "a", "x": null} becomes {"1": "a",
            // "x": ""}. Two keys with the same ToString text make Add throw, and eventParams
            // itself must not be null.
            Dictionary<string, string> dict = new Dictionary<string, string>(eventParams.Count);

            foreach (var param in eventParams)
            {
                if (param.Value != null)
                {
                    dict.Add(param.Key.ToString(), param.Value.ToString());
                }
                else
                {
                    dict.Add(param.Key.ToString(), string.Empty);
                }
            }

            Localytics.TagEvent(eventName, dict);
        }
    }
}
