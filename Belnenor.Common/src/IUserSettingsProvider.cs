/*
 * Persists app settings: values loaded for a user id and keyed by EUserSetting, global values
 * keyed by EGlobalSetting, push device token and user id, notification-prompt flags, login
 * credentials for regular and child users, and an external token. Most values travel as strings,
 * so callers convert numbers and flags themselves.
 */
namespace Belnenor.Common
{
	public interface IUserSettingsProvider
	{
		void LoadSettings(string userId);
		void SaveSettings();
		string LoadSetting(EUserSetting settingType);
		void SaveSetting(EUserSetting settingType, string settingValue);
		string GetGlobalSetting(EGlobalSetting type);
		void SaveGlobalSetting(EGlobalSetting type, string value);
        void SaveDeviceToken(string deviceToken);
        string GetDeviceToken();
        void SavePushUserId(string userId);
        string GetPushUserId();
        /// <summary>
        /// Unlike most members here, these two read and write a bool rather than a string.
        /// </summary>
        bool NotificationWasAsked(EUserSetting settingType);
        void SaveNotificationWasAskedSetting(EUserSetting settingType, bool settingValue);
        void ClearCredentials();
        string GetCredentialsEmail();
        string GetCredentialsPassword();
        /// <summary>
        /// The expiration date is a string rather than a DateTime, so its format is left to the
        /// caller and the implementation.
        /// </summary>
        void SaveExternalToken(string token, string expirationDate);
        string GetExternalToken();
        void SaveCredentials(string email, string password);
        string GetChildCredentialsUser();
        string GetChildCredentialsPassword();
        void SaveChildCredentials(string user, string password);
        void DeleteChildCredentials();
        bool IsChildAutoLoggedIn();
    }
}
