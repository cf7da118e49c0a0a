/*
 * Sends crash and handled-error reports to App Center. StartInsightsServices must run with a
 * non-empty token before TrackError sends anything. Until then, or if starting throws, errors are
 * still tagged but then dropped. SetIdentity stores the user and application ids that TrackError
 * writes into each report.
 */
using System;
using System.Collections.Generic;

using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Belnenor.Common;
using Belnenor.Services.General;

namespace Belnenor.Android
{
    public class AppCenterInsightsService : IInsightsServices
    {

        /// <summary>
        /// This becomes true only when AppCenter.Start returns without throwing. A missing token or
        /// a failed start leaves it false for good.
        /// </summary>
        private bool isInitialized;

        /// <summary>
        /// This stays null until SetIdentity runs. Until then, null values are written into the
        /// report properties.
        /// </summary>
        private string userId;
        private string applicationId;

        public AppCenterInsightsService()
        {
            isInitialized = false;
        }

        public void StartInsightsServices(string insightsToken)
        {
            try
            {
                if (string.IsNullOrEmpty(insightsToken))
                {
                    Console.WriteLine("No insights Token - Insights was not initialized");
                    return;
                }

                AppCenter.Start(insightsToken, typeof(Analytics), typeof(Crashes));

                isInitialized = true;
                Console.WriteLine("Mobile App Center Insights was started");
            }
            catch (Exception ex)
            {
                Console.WriteLine("Mobile App Center insights failed to start " + ex);
            }
        }

        public void SetIdentity(string userId, string applicationId)
        {
            this.userId = userId;
            this.applicationId = applicationId;
        }

        /// <summary>
        /// The caller's dictionary is changed in place, because the two id keys are written into
        /// it. Any exception, including one from App Center, is caught and only printed to the
        /// console.
        /// </summary>
        public void TrackError(Exception ex, Dictionary<string, string> prms)
        {
            try
            {
                if (prms == null)
                {
                    prms = new Dictionary<string, string>();
                }

                // These keys are overwritten if the caller already set them.
                prms["User Id"] = userId;
                prms["Application Id"] = applicationId;

                if (isInitialized)
                {
                    Crashes.TrackError(ex, prms);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
    }
}
