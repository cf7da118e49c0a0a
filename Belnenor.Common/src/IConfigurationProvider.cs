/*
 * Supplies read-only app configuration: identity and token-service credentials, API and policy
 * URLs, analytics and insights tokens, upload image size limits, the user-data refresh interval,
 * and boolean feature flags. Implementations decide where each value comes from; consumers only
 * read it.
 */
using System;

namespace Belnenor.Common
{
    public interface IConfigurationProvider
    {
        string ApplicationId { get; }
        string TokenScope { get; }
        string ClientIdentity { get; }
        string ClientSecret { get; }
        string TokensServiceProviderUrl { get; }
        string FacebookAppId { get; }
        string BaseApiUrl { get; }
		string AnalyticsToken { get; }
        string InsightsToken { get; }
        float MaxImageWidthForUpload { get; }
        float MaxImageHeightForUpload { get; }
		TimeSpan UserDataRefreshTimeSpan { get; }
        string PaymentSecretKey { get; }
        bool UseCustomMapToIntroAnimation { get; }
        string LocalUrlSchema { get; }
        bool IsChildLoginEnabled { get; }
        string PrivacyPolicyUrl { get; }
        bool IsMultiGroupApp { get; }
        bool IsPushEnabled { get; }
        bool IsUserQuestionEnabled { get; }
        bool MainImageCanScaleToFill { get; }
    }
}
