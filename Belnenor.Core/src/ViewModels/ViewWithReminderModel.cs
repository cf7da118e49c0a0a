/*
 * Sends a reminder choice for the current lesson definition through the reminders service. Lesson
 * id and name are read from the user state on each access, not cached, and SetReminder reports
 * success only when the response error is 0.
 */
using MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using Belnenor.Services.Managers;
using System.Threading.Tasks;
using Belnenor.Common;
using System.Net.Http;
using Belnenor.DataApi.Services;
using Belnenor.Core.Data;
using Belnenor.Models;

namespace Belnenor.Core.ViewModels
{
    /// <summary>
    /// Sets a reminder for the current lesson. The reminder choices come from configuration and are
    /// read once at construction.
    /// </summary>
    public class ViewWithReminderModel : MvxViewModel
    {
        private readonly IRemindersService remindersService;
        private readonly IUserState userState;
        private List<ReminderDefinition> reminders;

        public ViewWithReminderModel(IUserState userState, IAppConfigurationData appConfigurationData, IRemindersService remindersService)
        {
            this.userState = userState;
            this.remindersService = remindersService;
            // Read once here, so Reminders keeps returning this same list reference even if
            // configuration later holds a different one.
            this.reminders = appConfigurationData.ReminderDefinitions;
        }

        public List<ReminderDefinition> Reminders
        {
            get
            {
                return reminders;
            }            
        }

        public string CurrentLessonVersionId
        {
            get
            {
                // Returns the lesson id; SetReminder sends the lesson definition id instead.
                return this.userState.CurrentLessonId;
            }
        }

        public string CurrentLessonName
        {
            get
            {
                // There is no null check, unlike UserQuestionViewModel.CurrentLessonName, so a
                // current lesson definition must exist when this is read.
                return this.userState.GetCurrentLessonDefinition().Name;
            }
        }

        public async Task<bool> SetReminder(int reminderId)
        {
            // The reminderId is passed as given and is not checked against the ids in Reminders.
            var response = await this.remindersService.SetReminder(this.userState.CurrentLessonDefinitionId, reminderId);

            // Any nonzero error gives false with nothing logged.
            return (response.Error == 0);
        }
    }
}
