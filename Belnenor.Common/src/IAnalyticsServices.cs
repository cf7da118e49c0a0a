/*
 * Abstracts an analytics service that is started with a token and given a user identity, and that
 * records screen views and named events, with or without key-value parameters.
 */
using System.Collections.Generic;

namespace Belnenor.Common
{
   public interface IAnalyticsServices
   {
        void StartAnalyticsServices(string analyticsToken);
        void SetIdentity(string userId, string name, string email);
        void TrackScreen(string screenName);
        void TrackEvent(string eventName);
        void TrackEvent(string eventName, IDictionary<object, object> eventParams);
    }
}
