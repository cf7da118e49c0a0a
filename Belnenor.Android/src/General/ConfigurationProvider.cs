/*
 * Supplies the app's configuration values, read once from Android string resources in the
 * constructor or fixed in code. Every property only returns a readonly field, so values cannot
 * change after construction. Some values are constants rather than resources: the token scope, the
 * image upload limits, the refresh interval and the child-login flag. Four feature flags are
 * parsed with Boolean.Parse, so a resource whose text is not "true" or "false" makes the
 * constructor throw FormatException and no provider is created.
 */
using Belnenor.Common;
using System;

namespace Belnenor.Android.General
{
    public class ConfigurationProvider : IConfigurationProvider
    {
        public string ApplicationId => applicationId;
        public string ClientIdentity => clientIdentity;
        public string ClientSecret => clientSecret;
        public string TokensServiceProviderUrl => tokensServiceProviderUrl;
        public string TokenScope => tokenScope;
        public string FacebookAppId => configFacebookAppId;
        public string BaseApiUrl => configBaseApiUrl;
        public string AnalyticsToken => analyticsToken;
        public string PaymentSecretKey => string.Empty;
        /// <summary>
        /// Width and height limits are 1024 and 768, kept as floats.
        /// </summary>
        public float MaxImageWidthForUpload => configMaxImageWidthForUpload;
        public float MaxImageHeightForUpload => configMaxImageHeightForUpload;
        /// <summary>
        /// Set to one minute in the field initializer and not read from resources.
        /// </summary>
        public TimeSpan UserDataRefreshTimeSpan => userDataRefreshTimeSpan;
        /// <summary>
        /// The backing field is never assigned, so this always returns false.
        /// </summary>
        public bool UseCustomMapToIntroAnimation => useCustomMapToIntroAnimation;
        public string LocalUrlSchema => localUrlSchema;
        public string InsightsToken => insightsToken;
        public bool IsChildLoginEnabled => isChildLoginEnabled;
        public string PrivacyPolicyUrl => privacyPolicyUrl;
        public bool IsMultiGroupApp => isMultiGroupApp;
        public bool IsPushEnabled => isPushEnabled;
        public bool IsUserQuestionEnabled => isUserQuestionEnabled;
        public bool MainImageCanScaleToFill => mainImageCanScaleToFill;

        private readonly string applicationId;

        private readonly string configBaseApiUrl;

        private readonly string tokenScope = "ApplicationApi";

        private readonly string tokensServiceProviderUrl;

        private readonly string clientIdentity = "CLIENT_IDENTITY_PLACEHOLDER";

        private readonly string clientSecret;

        private readonly string configFacebookAppId;

        private readonly string analyticsToken;

        private readonly string insightsToken;

        private readonly bool isPushEnabled;

        private readonly float configMaxImageWidthForUpload = 1024f;

        private readonly float configMaxImageHeightForUpload = 768f;

        private readonly TimeSpan userDataRefreshTimeSpan = TimeSpan.FromMinutes(1);

        private readonly string localUrlSchema;

        /// <summary>
        /// With no initializer and no assignment in the constructor, this keeps the default false.
        /// </summary>
        private readonly bool useCustomMapToIntroAnimation;

        private readonly bool isChildLoginEnabled;

        private readonly bool isMultiGroupApp;

        private readonly string privacyPolicyUrl;

        /// <summary>
        /// This initializer is always overwritten by the constructor, which reads the real value
        /// from resources.
        /// </summary>
        private readonly bool isUserQuestionEnabled = true;

        private readonly bool mainImageCanScaleToFill;

        public ConfigurationProvider(global::Android.Content.Res.Resources resources)
        {
            // Each GetString call reads the resource text as it is, without trimming or
            // validation.
            applicationId = resources.GetString(Resource.String.config_application_id);
            configBaseApiUrl = resources.GetString(Resource.String.config_base_api_url_2);
            tokensServiceProviderUrl = resources.GetString(Resource.String.config_token_service_url);
            clientSecret = resources.GetString(Resource.String.config_client_secret);
            // Fixed in code rather than read from resources.
            configFacebookAppId = string.Empty;
            localUrlSchema = resources.GetString(Resource.String.loc_html_page_host);
            analyticsToken = resources.GetString(Resource.String.config_analytics_token);
            insightsToken = resources.GetString(Resource.String.config_app_center_token);
            isChildLoginEnabled = true;
            privacyPolicyUrl = resources.GetString(Resource.String.privacy_policy_url);
            // Boolean.Parse ignores case and surrounding whitespace, so "True" and " false " are
            // accepted, but anything else, such as "1" or "yes", throws.
            isMultiGroupApp = Boolean.Parse(resources.GetString(Resource.String.is_multi_group_app));
            isPushEnabled = Boolean.Parse(resources.GetString(Resource.String.is_push_enabled));
            isUserQuestionEnabled = Boolean.Parse(resources.GetString(Resource.String.is_user_question_enabled));
            mainImageCanScaleToFill = Boolean.Parse(resources.GetString(Resource.String.main_image_can_scale_to_fill));
        }
    }
}
