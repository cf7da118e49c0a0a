/*
 * Forwards login, registration, version checking, password reset, user group lookup and profile
 * deletion to the IUserService implementation that IDataServicesProxy picks by data mode at
 * construction. Each method awaits the inner call and passes its result back unchanged, so whether
 * a login succeeds is decided only by that implementation.
 */
using System.Threading.Tasks;
using Belnenor.DataApi.Local;
using Belnenor.DataApi.Server;
using Belnenor.Models;

namespace Belnenor.DataApi.Services
{
    public class UserService : IUserService
    {
        private IUserService proxy;

        public UserService(IDataServicesProxy servicesProxy)
        {
            proxy = servicesProxy.GetService<IUserService>();
        }

        public async Task<bool> LoginExternalToken(string applicationId, string token, string provider)
        {
            return await proxy.LoginExternalToken(applicationId, token, provider);
        }

        /// <summary>
        /// The hashedPassword argument is forwarded as given, and no hashing is done here.
        /// </summary>
        public async Task<bool> LoginEmail(string applicationId, string email, string hashedPassword)
        {
            return await proxy.LoginEmail(applicationId, email, hashedPassword);
        }

        /// <summary>
        /// Unlike the two login methods above, which return only a bool, this takes a user group id
        /// and returns a full response.
        /// </summary>
        public async Task<ResponseLoginDefault> Login(string userGroupId, string countryCode, EClientType clientType, string language)
        {
            return await proxy.Login(userGroupId, countryCode, clientType, language);
        }

        public async Task<ResponseCheckVersionUpdate> CheckVersionUpdate(string applicationId, EClientType clientType)
        {
            return await proxy.CheckVersionUpdate(applicationId, clientType);
        }

        /// <summary>
        /// The password is forwarded exactly as received, without hashing, unlike the
        /// hashedPassword parameter of LoginEmail.
        /// </summary>
        public async Task<ResponseRegister> Register(string applicationId, string name, string username, string password, EUserType userType)
        {
            return await proxy.Register(applicationId, name, username, password, userType);
        }

        public async Task<ResponseResetPassword> ResetPassword(string applicationId, string email)
        {
            return await proxy.ResetPassword(applicationId, email);
        }

        public async Task<ResponseGetUserGroupData> GetUserGroup(string applicationId, string userGroupCode)
        {
            return await proxy.GetUserGroup(applicationId, userGroupCode);
        }

        public async Task<ResponseDeleteUserProfile> DeleteUserProfile()
        {
            return await proxy.DeleteUserProfile();
        }
    }
}
