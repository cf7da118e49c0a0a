/*
 * Stores user preferences, push identifiers, login credentials and tokens through the ISettings
 * store, and keeps passwords in SecureStorage. Per-user settings are cached in a dictionary.
 * LoadSettings fills that cache for one user, SaveSetting changes it in memory, and SaveSettings
 * writes it back under per-user keys. A lock guards the cache and the current user id. All other
 * values are read and written straight through to the stores. Passwords kept in plain settings are
 * moved to secure storage the first time they are read.
 */
using Belnenor.Common;
using Belnenor.Services.Extensions;

using Plugin.Settings.Abstractions;

using System;
using System.Collections.Generic;

using Xamarin.Essentials;

namespace Belnenor.Services.General
{
    public class UserSettingsProvider : IUserSettingsProvider
    {
        private readonly ISettings settings;

        /// <summary>
        /// Example: user "u1" and the setting whose enum value is 3 map to the key
        /// "user_defaults_u1_3".
        /// </summary>
        private static readonly string UserDefaultsKeyFormat = "user_defaults_{0}_{1}";
        private static readonly string GlobalSettingsKeyPrefix = "global_setting_";
        private static readonly string DeviceTokenKey = "device_token";
        private static readonly string PushUserIdKey = "push_user_id";
        private static readonly string CredentialsEmailKey = "credentials_email";
        private static readonly string CredentialsPasswordKey = "credentials_password";
        private static readonly string ChildCredentialsUsernameKey = "child_credentials_username";
        private static readonly string ChildCredentialsPasswordKey = "child_credentials_password";
        private static readonly string ChildCredentialsIsLoggedInKey = "child_credentials_is_logged_in";
        private static readonly string NotificationAskedKeyPrefix = "notification_asked_";
        private static readonly string ExternalTokenKey = "external_token";
        private static readonly string ExternalTokenExpirationDateKey = "external_token_expiration_date";

        public const string UsersDictionaryName = "users";
        /// <summary>
        /// Null until LoadSettings runs. After that it holds one entry for every EUserSetting
        /// value.
        /// </summary>
        private Dictionary<EUserSetting, string> userDefaults;
        private string userId;
        /// <summary>
        /// Guards userId and userDefaults only. The direct ISettings and SecureStorage calls below
        /// do not take it.
        /// </summary>
        private object lockObject = new object();

        public UserSettingsProvider(ISettings settings)
        {
            this.settings = settings;
        }

        public void LoadSettings(string userId)
        {
            lock (this.lockObject)
            {
                // The user and the cache are replaced inside the lock, so a reader never sees the
                // new, still-empty dictionary.
                this.userId = userId;
                this.userDefaults = new Dictionary<EUserSetting, string>();
                foreach (EUserSetting setting in EnumUtil.GetValues<EUserSetting>())
                {
                    // A missing key loads as an empty string, so every enum member gets an entry
                    // and LoadSetting's indexer finds each declared value.
                    string key = string.Format(UserDefaultsKeyFormat, userId, (int)setting);
                    string value = this.settings.GetValueOrDefault(key, string.Empty);
                    this.userDefaults.Add(setting, value);
                }
            }
        }

        public void SaveSettings()
        {
            lock (this.lockObject)
            {
                // Nothing is written before the first LoadSettings. After it, every cached entry,
                // including unchanged ones, is written under the current user's key.
                if (this.userDefaults != null && this.settings != null)
                {
                    foreach (var pair in this.userDefaults)
                    {
                        string key = string.Format(UserDefaultsKeyFormat, this.userId, (int)pair.Key);

                        this.settings.AddOrUpdateValue(key, pair.Value);
                    }
                }
            }
        }

        public string LoadSetting(EUserSetting settingType)
        {
            lock (this.lockObject)
            {
                if (this.userDefaults == null)
                    return string.Empty;

                return this.userDefaults[settingType];
            }
        }

        public void SaveSetting(EUserSetting settingType, string settingValue)
        {
            lock (this.lockObject)
            {
                // Changes stay in memory until SaveSettings. LoadSettings must run first, because
                // the cache is null until then.
                this.userDefaults[settingType] = settingValue;
            }
        }

        public string GetGlobalSetting(EGlobalSetting type)
        {
            // Global values are not tied to a user. The key is the prefix plus the enum's integer
            // value, for example "global_setting_2".
            return this.settings.GetValueOrDefault(GlobalSettingsKeyPrefix + (int)type, string.Empty);
        }

        public void SaveDeviceToken(string deviceToken)
        {
            this.settings.AddOrUpdateValue(DeviceTokenKey, deviceToken);
        }

        public string GetDeviceToken()
        {
            return this.settings.GetValueOrDefault(DeviceTokenKey, string.Empty);
        }
        public void SavePushUserId(string userId)
        {
            this.settings.AddOrUpdateValue(PushUserIdKey, userId);
        }

        public string GetPushUserId()
        {
            return this.settings.GetValueOrDefault(PushUserIdKey, string.Empty);
        }

        public void SaveGlobalSetting(EGlobalSetting type, string value)
        {
            this.settings.AddOrUpdateValue(GlobalSettingsKeyPrefix + (int)type, value);
        }

        public bool NotificationWasAsked(EUserSetting settingType)
        {
            // Defaults to false, so the prompt counts as not asked until a value is saved.
            return this.settings.GetValueOrDefault(NotificationAskedKeyPrefix + (int)settingType, false);
        }

        public void SaveNotificationWasAskedSetting(EUserSetting settingType, bool settingValue)
        {
            this.settings.AddOrUpdateValue(NotificationAskedKeyPrefix + (int)settingType, settingValue);
        }

        public string GetCredentialsEmail()
        {
            return this.settings.GetValueOrDefault(CredentialsEmailKey, string.Empty);
        }

        public string GetCredentialsPassword()
        {
            return this.GetSecureValue(CredentialsPasswordKey);
        }

        public void SaveCredentials(string email, string password)
        {
            this.settings.AddOrUpdateValue(CredentialsEmailKey, email);
            this.SetSecureValue(CredentialsPasswordKey, password);
        }

        public void ClearCredentials()
        {
            // Removes the external token and its expiry, the email, the password and the child
            // auto-login flag. The child username and password are left in place.
            this.settings.Remove(ExternalTokenKey);
            this.settings.Remove(ExternalTokenExpirationDateKey);
            this.settings.Remove(CredentialsEmailKey);
            this.RemoveSecureValue(CredentialsPasswordKey);
            this.settings.Remove(ChildCredentialsIsLoggedInKey);
        }

        public void SaveExternalToken(string token, string expirationDate)
        {
            // Clearing first means an external-token login replaces any stored email and password
            // instead of sitting alongside them.
            this.ClearCredentials();

            this.settings.AddOrUpdateValue(ExternalTokenKey, token);
            this.settings.AddOrUpdateValue(ExternalTokenExpirationDateKey, expirationDate);
        }

        public string GetExternalToken()
        {
            return this.settings.GetValueOrDefault(ExternalTokenKey, string.Empty);
        }

        public bool IsChildAutoLoggedIn()
        {
            return this.settings.GetValueOrDefault(ChildCredentialsIsLoggedInKey, false);
        }

        public string GetChildCredentialsUser()
        {
            return this.settings.GetValueOrDefault(ChildCredentialsUsernameKey, string.Empty);
        }

        public string GetChildCredentialsPassword()
        {
            return this.GetSecureValue(ChildCredentialsPasswordKey);
        }

        public void SaveChildCredentials(string user, string password)
        {
            this.settings.AddOrUpdateValue(ChildCredentialsUsernameKey, user);
            this.SetSecureValue(ChildCredentialsPasswordKey, password);
            // Sets the flag that IsChildAutoLoggedIn reads. Both ClearCredentials and
            // DeleteChildCredentials remove it.
            this.settings.AddOrUpdateValue(ChildCredentialsIsLoggedInKey, true);
        }

        public void DeleteChildCredentials()
        {
            this.settings.Remove(ChildCredentialsUsernameKey);
            this.RemoveSecureValue(ChildCredentialsPasswordKey);
            this.settings.Remove(ChildCredentialsIsLoggedInKey);
        }

        private string GetSecureValue(string key)
        {
            // A value kept in plain settings under the same key is read first. It can then be
            // moved into secure storage or returned as a fallback.
            string legacyValue = this.settings.GetValueOrDefault(key, string.Empty);
            try
            {
                // Blocks on the async call. A value already in secure storage wins over the plain
                // one.
                string value = SecureStorage.GetAsync(key).GetAwaiter().GetResult();
                if (value != null)
                    return value;

                // Migration copies the plain value into secure storage, then deletes the plain
                // copy so later reads find it only in secure storage.
                if (!string.IsNullOrEmpty(legacyValue))
                {
                    SecureStorage.SetAsync(key, legacyValue).GetAwaiter().GetResult();
                    this.settings.Remove(key);
                }
            }
            catch (Exception)
            {
            }

            // Reached when secure storage has no value or throws, so the result is the plain value
            // or an empty string. After a successful migration this equals the copied value.
            return legacyValue;
        }

        private void SetSecureValue(string key, string value)
        {
            // Removing the plain copy first stops GetSecureValue from later falling back to a
            // stale value.
            this.settings.Remove(key);
            // A null value deletes the secure entry instead of storing it.
            if (value == null)
            {
                SecureStorage.Remove(key);
                return;
            }

            SecureStorage.SetAsync(key, value).GetAwaiter().GetResult();
        }

        private void RemoveSecureValue(string key)
        {
            // The value is cleared from both stores, so neither the secure read nor the plain
            // fallback can return it afterwards.
            this.settings.Remove(key);
            SecureStorage.Remove(key);
        }
    }
}
