/*
 * Contract for account and session calls: two logins that report success as a bool, a group login
 * returning full data, registration, group lookup by code, password reset, version check and
 * profile deletion. The implementation in UserService stores the access token after a successful
 * bool login.
 */
using Belnenor.Models;
using System.Threading.Tasks;

namespace Belnenor.DataApi.Services
{
    public interface IUserService
    {
        Task<bool> LoginExternalToken(string applicationId, string token, string provider);

        Task<bool> LoginEmail(string applicationId, string email, string hashedPassword);

        Task<ResponseLoginDefault> Login(string userGroupId, string countryCode, EClientType clientType, string language);

        Task<ResponseRegister> Register(string applicationId, string name, string username, string password, EUserType userType);
        Task<ResponseGetUserGroupData> GetUserGroup(string applicationId, string userGroupCode);
        Task<ResponseResetPassword> ResetPassword(string applicationId, string email);

        Task<ResponseCheckVersionUpdate> CheckVersionUpdate(string applicationId, EClientType clientType);

        Task<ResponseDeleteUserProfile> DeleteUserProfile();
    }
}
