/*
 * Handles account and session calls. The two login methods POST credentials and, when the reply's
 * Error is 0, store the returned token in the shared request helper. From then on it goes out as
 * the bearer header on later requests from any service holding that same helper instance.
 * Otherwise they return false, and HTTP failures still throw. The remaining methods build a URL or
 * request object and pass the server's response back unchanged.
 */
using System;
using Belnenor.Common;
using Belnenor.Models;
using System.Threading.Tasks;
using Belnenor.DataApi.Services;

namespace Belnenor.ServerApi
{
    public class UserService : IUserService
    {
        string baseHost;
        IConfigurationProvider configurationProvider;
        IServerRequest serverRequest;

        public UserService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            this.configurationProvider = configurationProvider;
            baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }
        
        public async Task<bool> LoginExternalToken(string applicationId, string token, string provider)
        {
            // The anonymous object serializes with its property names exactly as written, so the
            // JSON keys are applicationId and token.
            var request = new { applicationId = applicationId, token = token };
            var response = await serverRequest .RequestPOST<object, ResponseToken>(baseHost + "Account/LoginWithExternal", request);

            if (response.Error == 0)
            {
                // Only Error 0 counts as success, and then the token and expiry go to
                // SetAccessToken. Any other code leaves the current token in place and returns
                // false.
                serverRequest.SetAccessToken(response.Token, response.Expire);
                return true;
            }
            return false;
        }

        public async Task<bool> LoginEmail(string applicationId, string email, string hashedPassword)
        {
            // The password value is sent exactly as passed in, under the key hashedPassword.
            var request = new { applicationId = applicationId, email = email, hashedPassword = hashedPassword };
            var response = await serverRequest .RequestPOST<object, ResponseToken>(baseHost + "Account/LoginWithEmail", request);

            if (response.Error == 0)
            {
                serverRequest.SetAccessToken(response.Token, response.Expire);
                return true;
            }
            return false;
        }

        public async Task<ResponseLoginDefault> Login(string userGroupId, string countryCode, EClientType clientType, string language)
        {
            var request = new RequestLogin()
            {
                UserGroupId = userGroupId,
                CountryCode = countryCode,
                ClientType = clientType,
                Language = language,
            };
            // The request is typed as object, but Json.NET serializes the runtime RequestLogin, so
            // all four fields are sent.
            var response = await serverRequest .RequestPOST<object, ResponseLoginDefault>(
                baseHost + "User/Login", request);

            return response;
        }

        public async Task<ResponseCheckVersionUpdate> CheckVersionUpdate(string applicationId, EClientType clientType)
        {
            // The client type goes as its numeric value: an enum member with value 2 gives
            // clientType=2. LessonsService, by contrast, sends its lesson type by name.
            var response = await serverRequest .RequestGET<ResponseCheckVersionUpdate>(
                baseHost + "Version/CheckVersion?applicationId=" + applicationId + "&clientType=" + (int)clientType);
            return response;
        }

        public async Task<ResponseRegister> Register(string applicationId, string name, string username, string password, EUserType userType)
        {
            // username is sent as Email and password as HashedPassword, so the username argument
            // has to be the e-mail address.
            var request = new RequestRegister()
            {
                ApplicationId = applicationId,
                Email = username,
                HashedPassword = password,
                Name = name,
                UserType = userType,
            };
            var response = await serverRequest .RequestPOST<RequestRegister, ResponseRegister>(
                baseHost + "User/RegisterEmailUser", request);

            return response;
        }

        public async Task<ResponseResetPassword> ResetPassword(string applicationId, string email)
        {
            var request = new RequestResetPassword()
            {
                ApplicationId = applicationId,
                Email = email,
            };
            // The reset goes to the ForgotPassword endpoint, and the response is returned without
            // checking its Error.
            var response = await serverRequest .RequestPOST<RequestResetPassword, ResponseResetPassword>(
                baseHost + "User/ForgotPassword", request);

            return response;
        }

        public async Task<ResponseGetUserGroupData> GetUserGroup(string applicationId, string userGroupCode)
        {
            var response = await serverRequest .RequestGET<ResponseGetUserGroupData>(
                baseHost + "User/GetUserGroupData?applicationId=" + applicationId + "&userGroupCode=" + userGroupCode);
            return response;
        }

        public async Task<ResponseDeleteUserProfile> DeleteUserProfile()
        {
            // Sends an empty anonymous object, so the body is {} and the only user-specific data
            // in the request is the bearer header.
            return await serverRequest .RequestPOST<object, ResponseDeleteUserProfile>(baseHost + "User/DeleteUserProfile", new { });
        }
    }
}
