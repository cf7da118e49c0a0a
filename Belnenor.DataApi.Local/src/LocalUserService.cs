/*
 * Assembles the default login response from the local repository and answers every server-only
 * account call with a failure. Login reads the first stored application configuration, navigation,
 * main menu and user, plus all stored courses. It converts the user and configuration through
 * their DTO Create methods and leaves server-only parts null or zero. All other methods finish at
 * once through Task.FromResult without reading the repository. The logger and repository come from
 * the constructor and are only read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Belnenor.Models;
using Belnenor.DataApi.Services;
using Belnenor.Common;
using Belnenor.Core.Repository;
using Belnenor.Models.DTO;

namespace Belnenor.DataApi.Local
{
    /// <summary>
    /// Builds the login bundle from the local store. Account features such as registration,
    /// password reset and token login answer failure.
    /// </summary>
    public class LocalUserService : Belnenor.DataApi.Local.ILocalUserService, Belnenor.DataApi.Services.IUserService

    {
        /// <summary>
        /// Written to only when Login throws, just before the task completes with null.
        /// </summary>
        private readonly ILogger logger;
        /// <summary>
        /// Queried without a predicate in Login, where every returned record set is read in full or
        /// trimmed to its first element.
        /// </summary>
        private readonly ILocalRepository localRepository;

        public LocalUserService(ILogger logger, ILocalRepository localRepository)
        {
            this.logger = logger;
            this.localRepository = localRepository;
        }

        public Task<ResponseLoginDefault> Login(String userGroupId, String countryCode, EClientType clientType, String language)
        {
            return Task.Run(() =>
            {
                try
                {
                    ResponseLoginDefault response = new ResponseLoginDefault();

                    // FirstOrDefault keeps only the first stored record of each type. When none is
                    // stored, the value is null and is passed on as is.
                    ApplicationConfiguration application = localRepository.Get<ApplicationConfiguration>().FirstOrDefault();
                    DefaultCourseNavigationDto navigation = localRepository.Get<DefaultCourseNavigationDto>().FirstOrDefault();
                    MainMenuDto menu = localRepository.Get<MainMenuDto>().FirstOrDefault();
                    User user = localRepository.Get<User>().FirstOrDefault();

                    // The course list goes into the response as returned, with no filtering by
                    // country, client type or language; those arguments are unused.
                    List<CourseDto> courses = localRepository.Get<CourseDto>();

                    response.Courses = courses;
                    response.DefaultNavigation = navigation;
                    response.MainMenu = menu;
                    // User and application may be null when the store holds none; the conversion
                    // of that case is left to the Create methods.
                    response.User = UserDto.Create(user);
                    response.Configuration = ApplicationConfigurationDto.Create(application);
                    // XP groups, peers, reminders, kits and the first lesson have no local source,
                    // so they are null and callers must handle null for them.
                    response.XpGroups = null;
                    response.Peers = null;
                    response.ReminderDefinitions = null;
                    response.Kits = null;
                    response.FirstLesson = null;
                    response.NewProjectsNumber = 0;
                    // NoError is reported whether or not any record was found.
                    response.Error = ELoginError.NoError;
                    return response;
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "Login");
                    // An exception in any lookup or conversion yields a null result instead of a
                    // response carrying ELoginError.
                    return null;
                }
            });
        }
        
        public Task<Boolean> LoginExternalToken(String applicationId, String token, String provider)
        {
            // External and email logins need the server, so offline they answer false.
            return Task.FromResult(false);
        }
        
        public Task<Boolean> LoginEmail(String applicationId, String email, String hashedPassword)
        {
            return Task.FromResult(false);
        }
        
        public Task<ResponseCheckVersionUpdate> CheckVersionUpdate(String applicationId, EClientType clientType)
        {
            // No newer version is known offline.
            return Task.FromResult(new ResponseCheckVersionUpdate());
        }
        
        /// <summary>
        /// Registration, password reset and group lookup each fail with UnknownError from their own
        /// error enum, whatever the arguments.
        /// </summary>
        public Task<ResponseRegister> Register(String applicationId, String name, String username, String password, EUserType userType)
        {
            return Task.FromResult(new ResponseRegister() { Error = ELoginError.UnknownError });
        }
        
        public Task<ResponseResetPassword> ResetPassword(String applicationId, String email)
        {
            return Task.FromResult(new ResponseResetPassword() { Error = EResetPasswordError.UnknownError });
        }

        public Task<ResponseGetUserGroupData> GetUserGroup(String applicationId, String userGroupCode)
        {
            return Task.FromResult(new ResponseGetUserGroupData() { Error = EUserGroupError.UnknownError });
        }

        public Task<ResponseDeleteUserProfile> DeleteUserProfile()
        {
            // Profile deletion fails with the general error code cast to int, since this response
            // carries an int Error.
            return Task.FromResult(new ResponseDeleteUserProfile() { Error = (int)EGeneralError.UnknownError });
        }
    }
}
