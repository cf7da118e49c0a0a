/*
 * Sets a lesson reminder on the server by POSTing the lesson and reminder definition ids as JSON
 * to the reminder endpoint.
 */
using System;
using Belnenor.Common;
using Belnenor.Models;
using System.Threading.Tasks;
using Belnenor.DataApi.Services;

namespace Belnenor.ServerApi
{
    public class RemindersService : IRemindersService
    {
        string baseHost;
        IServerRequest serverRequest;

        public RemindersService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }

        public async Task<ResponseSetReminder> SetReminder(string lessonDefinitionId, int reminderDefinitionId)
        {
            var request = new RequestSetReminder()
            {
                ReminderDefinitionId = reminderDefinitionId,
                LessonDefinitionId = lessonDefinitionId,
            };

            var response = await serverRequest.RequestPOST<RequestSetReminder, ResponseSetReminder>(baseHost + "Reminder/SetReminder", request);
            // Any nonzero Error makes the method return null instead of the response, so callers
            // must check for null and never see the error code. Only Error 0 yields the response.
            if (response.Error != 0)
            {
                return null;
            }
            return response;
        }
    }
}
