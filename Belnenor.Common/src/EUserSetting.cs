/*
 * Keys for IUserSettingsProvider.LoadSetting, SaveSetting and the notification-prompt flags.
 */
namespace Belnenor.Common
{
    public enum EUserSetting
    {
        LastStep,
        LastCourse,
        RemoteNotification,
        AppKitSuggested,
        CourseKitSuggested,
		AppFirstLoad,
        /// <summary>
        /// AppFirstLoad is 5, so 6 goes unused, and the two members after this become 8 and 9.
        /// </summary>
        GuideTimes = 7,
        FirstProjectPhoto,
        ShowServerAnimation
    }
}
