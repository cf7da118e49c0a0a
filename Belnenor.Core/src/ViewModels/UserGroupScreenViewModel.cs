/*
 * Looks up a user group by its code through the user service, keeps the found id in the shared
 * user state, and then opens the login screen. The login screen reads that id from the same state
 * and sends it with each Login call, so a group joined here takes effect on the next sign-in.
 */
using System;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.DataApi.Services;
using Belnenor.Models;
using Belnenor.Services.Managers;
using MvvmCross.Navigation;

namespace Belnenor.Core.ViewModels
{
    public class UserGroupScreenViewModel : TranslatableViewModel
    {
        private readonly IMvxNavigationService navigationService;
        private readonly IConfigurationProvider configurationProvider;
        private readonly IUserState userState;
        /// <summary>
        /// Readonly, so unlike the login screen's service it is never swapped for the local one
        /// when offline mode starts.
        /// </summary>
        private readonly IUserService userService;

        public UserGroupScreenViewModel(IMvxNavigationService navigationService, IUserService userService, IUserState userState, IConfigurationProvider configurationProvider)
        {
            this.navigationService = navigationService;
            this.configurationProvider = configurationProvider;
            this.userService = userService;
            this.userState = userState;
        }

        /// <summary>
        /// Looks up a group by its code. On success it also stores the group id for the next login;
        /// otherwise it returns null and leaves the stored id unchanged.
        /// </summary>
        public async Task<UserGroupData> JoinGroup(string userGroupCode)
        {
            var resp = await userService.GetUserGroup(configurationProvider.ApplicationId , userGroupCode);

            if (resp != null && resp.Error == EUserGroupError.NoError)
            {
                UserGroupData data = new UserGroupData();
                data.UserGroupId = resp.UserGroupId;
                data.UserGroupName = resp.UserGroupName;

                // Overwrites any id stored earlier, including one set through SetUserGroupId on
                // the login screen.
                userState.UserGroupId = resp.UserGroupId;

                return data;
            }

            return null;
        }

        #region Navigation methods
        public void ShowLogin()
        {
            // Nothing is passed along; the login screen reads the group id from the shared state.
            navigationService.Navigate<LoginScreenViewModel>();
        }
        #endregion
    }
}
