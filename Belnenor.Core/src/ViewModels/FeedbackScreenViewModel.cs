/*
 * Supplies a feedback screen with ids and names for the current lesson and the signed-in user.
 * Nothing is cached: each getter queries the user state or user data service again on every read,
 * so bindings see whatever those services hold at that moment.
 */
using MvvmCross.ViewModels;
using Belnenor.Services.Managers;
using Belnenor.Core.Data;

namespace Belnenor.Core.ViewModels
{
    public class FeedbackScreenViewModel : TranslatableViewModel
    {
        private readonly IUserData userData;
        private readonly IUserState userState;

        public FeedbackScreenViewModel(IUserState userState, IUserData userData)
        {
            this.userState = userState;
            this.userData = userData;
        }

        public string CurrentLessonDefinitionId
        {
            get
            {
                return this.userState.CurrentLessonDefinitionId;
            }
        }

        public string CurrentLessonName
        {
            get
            {
                return this.userState.GetCurrentLessonDefinition().Name;
            }
        }

        /// <summary>
        /// Named as the version id but backed by the state's CurrentLessonId, while
        /// CurrentLessonDefinitionId above returns the definition id.
        /// </summary>
        public string CurrentLessonVersionId
        {
            get
            {
                return this.userState.CurrentLessonId;
            }
        }

        public string UserId
        {
            get
            {
                return this.userData.GetUser().Id;
            }
        }

        public string UserEmail
        {
            get
            {
                return this.userData.GetUser().Email;
            }
        }

        public string UserName
        {
            get
            {
                return this.userData.GetUser().Name;
            }
        }
    }
}
