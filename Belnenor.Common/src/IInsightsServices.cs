/*
 * Abstracts an error-reporting service that is started with a token, tied to a user and
 * application identity, and fed exceptions with string parameters.
 */
using System;
using System.Collections.Generic;

namespace Belnenor.Common
{
    public interface IInsightsServices
    {
        void StartInsightsServices(string insightsToken);
        void SetIdentity(string userId, string applicationId);
        void TrackError(Exception ex, Dictionary<string, string> prms);
    }
}
