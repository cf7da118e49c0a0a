/*
 * Wraps account and user endpoints. Two login methods POST credentials, and on a zero error code
 * they hand the returned token and its expiry to the request helper supplied to the constructor.
 * The other methods send one request and return the server's typed response unchanged. Because the
 * token is set on the injected IServerRequest, a successful login affects later calls made through
 * that same instance.
 */
using System;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.DataApi.Services;
using Belnenor.Models;

namespace Belnenor.DataApi.Server
{
    public class ServerUserService : IServerUserService, IUserService
    {
        string baseHost;

        IConfigurationProvider configurationProvider;

        IServerRequest serverRequest;

        public ServerUserService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            this.configurationProvider = configurationProvider;
            this.baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }

        #region Account:
        
        public async Task<bool> LoginExternalToken(string applicationId,
            string token, string provider)
        {

            // This is an anonymous object, so RequestPOST is called with object as its request
            // type.
            var requestLogin = new
            {
                applicationId = applicationId,
                Token = token,
                Provider = provider
            };

            ResponseToken responseLogin = await serverRequest.RequestPOST<object, ResponseToken>(baseHost + "Account/LoginWithExternal", requestLogin);

            // Any nonzero Error counts as failure and leaves the current token untouched. Only
            // Error == 0 stores the new token, and the bool is all the caller sees.
            if (responseLogin.Error != 0)
            {
                return false;
            }
            else
            {
                // Login Succeeded.
                serverRequest.SetAccessToken(responseLogin.Token, responseLogin.Expire);

                return true;
            }
        }

        /// <summary>
        /// This follows the same flow as LoginExternalToken. The email travels as Username, and the
        /// password is forwarded as the caller hashed it, since nothing is hashed here.
        /// </summary>
        public async Task<bool> LoginEmail(string applicationId,
            string email, string hashedPassword)
        {

            var requestLogin = new
            {
                applicationId = applicationId,
                Username = email,
                HashedPassword = hashedPassword
            };

            ResponseToken responseLogin = await serverRequest.RequestPOST<object, ResponseToken>(baseHost + "Account/LoginWithEmail", requestLogin);


            if (responseLogin.Error != 0)
            {
                return false;
            }
            else
            {
                // Login Succeeded.
                serverRequest.SetAccessToken(responseLogin.Token, responseLogin.Expire);

                return true;
            }
        }

        /// <summary>
        /// Unlike the two login methods above, this returns the whole response and does not set an
        /// access token, even on success.
        /// </summary>
        public async Task<ResponseLoginDefault> Login(string userGroupId, string countryCode, EClientType clientType, string language)
        {
            RequestLogin requestLogin = new RequestLogin();

            requestLogin.UserGroupId = userGroupId;
            requestLogin.CountryCode = countryCode;
            requestLogin.ClientType = clientType;
            requestLogin.Language = language;

            ResponseLoginDefault responseLogin = await serverRequest.RequestPOST<object, ResponseLoginDefault>(baseHost + "User/Login", requestLogin);


            return responseLogin;
        }

        public async Task<ResponseCheckVersionUpdate> CheckVersionUpdate(string applicationId, EClientType clientType)
        {
            // clientType is cast to int, so the query carries its numeric value. For example, a
            // member with value 2 gives clientType=2, whereas the lesson service appends enum
            // names.
            ResponseCheckVersionUpdate responseCheckVersion = await serverRequest.RequestGET<ResponseCheckVersionUpdate>(baseHost + "Version/CheckVersion?applicationId=" + applicationId + "&clientType=" + (int)clientType);
            return responseCheckVersion;
        }


        public async Task<ResponseRegister> Register(
            string applicationId,
            string name,
            string username,
            string password,
            EUserType userType)
        {
            RequestRegister requestRegister = new RequestRegister();

            requestRegister.ApplicationId = applicationId;
            // username is sent in the Email field and password in HashedPassword exactly as
            // passed. No hashing happens here.
            requestRegister.Email = username;
            requestRegister.HashedPassword = password;
            requestRegister.Name = name;
            requestRegister.UserType = userType;
 

            ResponseRegister responseRegister = await serverRequest.RequestPOST<RequestRegister, ResponseRegister>(baseHost + "User/RegisterEmailUser", requestRegister);

            return responseRegister;
        }

        public async Task<ResponseResetPassword> ResetPassword(string applicationId, string email)
        {
            RequestResetPassword requestResetPassword = new RequestResetPassword();
            requestResetPassword.ApplicationId = applicationId;
            requestResetPassword.Email = email;

            // Only the application id and email are sent to the ForgotPassword endpoint.
            ResponseResetPassword responseResetPassword = await serverRequest.RequestPOST<RequestResetPassword, ResponseResetPassword>(baseHost + "User/ForgotPassword", requestResetPassword);
            
            return responseResetPassword;
        }

        public async Task<ResponseGetUserGroupData> GetUserGroup(string applicationId, string userGroupCode)
        {
            // Both values are concatenated into the query string as given.
            ResponseGetUserGroupData responseGetUserGroupData = await serverRequest.RequestGET<ResponseGetUserGroupData>(baseHost + "User/GetUserGroupData?applicationId=" + applicationId + "&userGroupCode=" + userGroupCode);
            return responseGetUserGroupData;
        }

        public async Task<ResponseDeleteUserProfile> DeleteUserProfile()
        {
            // This takes no arguments, and an empty anonymous object serves as the POST body.
            return await serverRequest.RequestPOST<object, ResponseDeleteUserProfile>(baseHost + "User/DeleteUserProfile", new { });
        }

        #endregion
    }
}
