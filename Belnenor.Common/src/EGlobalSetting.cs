/*
 * Keys for the global settings read and written through IUserSettingsProvider.
 */
namespace Belnenor.Common
{
    public enum EGlobalSetting
    {
        Language,
        UserGroupId,
		UserGroupName,
		OfflineMode,
        IsRealUser,
        EUserId,
        UserEmail
    }
}
