/*
 * Backs a screen where the user sends a question about the current lesson step, optionally with an
 * image. Lesson details come from the user state on each read, a reply address is prefilled only
 * for adult users, and PostUserQuestion sends the question with the user group and lesson ids,
 * returning whether the service reported success.
 */
using MvvmCross.ViewModels;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.Core.Data;
using Belnenor.DataApi.Services;
using Belnenor.Services.Managers;
using Belnenor.Models;

namespace Belnenor.Core.ViewModels
{
    public class UserQuestionViewModel : TranslatableViewModel
    {
        private readonly ILogger logger;
        private readonly IUserData userData;
        private readonly IUserState userState;
        private readonly IUserQuestionsService userQuestionsService;

        public int ActiveStepId { get; set; }

        public UserQuestionViewModel(
            ILogger logger, 
            IUserData userData, 
            IUserState userState, 
            IUserQuestionsService userQuestionsService)
        {
            this.logger = logger;
            this.userData = userData;
            this.userState = userState;
            this.userQuestionsService = userQuestionsService;
        }

        public string UserEmail
        {
            get
            {
                // Every user type other than Adult gets an empty address, not only
                // guests.
                if (this.userData.GetUser().UserType != EUserType.Adult)
                {
                    return string.Empty; //for guest user we ask to reply with the user's email
                }

                return this.userData.GetUser().Email;
            }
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
                // Returns an empty string when no lesson definition is current, instead of failing
                // on the name.
                var currentLessonDefinition = this.userState.GetCurrentLessonDefinition();
                if (currentLessonDefinition == null)
                {
                    return string.Empty;
                }

                return currentLessonDefinition.Name;
            }
        }

        /// <summary>
        /// The email and step id come from the caller rather than from UserEmail or ActiveStepId,
        /// so the screen decides which values to send.
        /// </summary>
        public async Task<bool> PostUserQuestion(int stepId, string email, string text, byte[] imageData)
        {
            // Missing lesson ids are sent as empty strings so the service always receives non-null
            // values.
            var lessonDefinitionId = this.userState.CurrentLessonDefinitionId ?? string.Empty;
            var lessonVersionId = this.userState.CurrentLessonId ?? string.Empty;

            var response = await userQuestionsService.PostUserQuestion(
                this.userState.UserGroupId, lessonDefinitionId, lessonVersionId, stepId, email, text, imageData);

            // Any non-zero error code is logged and reported as false; zero means the question was
            // accepted.
            if (response.Error != 0)
            {
                this.logger.Error($"PostUserQuestion error - error: {response.Error}");
                return false;
            }

            return true;
        }        
    }
}
