/*
 * Sends a request to set a reminder for a lesson: it builds a request object and posts it to the
 * configured API base URL through the injected request sender.
 */
using System;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.DataApi.Services;
using Belnenor.Models;
using Belnenor.Models.DTO;

namespace Belnenor.DataApi.Server
{
    public class ServerRemindersService : IServerRemindersService, IRemindersService
    {
        string baseHost;

        IServerRequest serverRequest;

        public ServerRemindersService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            // The base URL is read once here, so later configuration changes are not seen.
            // Endpoint paths are appended directly, so the base URL must end with a slash.
            this.baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }

        public async Task<ResponseSetReminder> SetReminder(
            string lessonDefinitionId, 
            int reminderDefinitionId)
        {
            // Both IDs are passed through unchecked, so the server decides what happens with a
            // null or unknown ID.
            RequestSetReminder requestSetReminder = new RequestSetReminder();
            requestSetReminder.ReminderDefinitionId = reminderDefinitionId;
            requestSetReminder.LessonDefinitionId = lessonDefinitionId;

            ResponseSetReminder responseSetReminder = await serverRequest.RequestPOST<RequestSetReminder, ResponseSetReminder>(baseHost + "Reminder/SetReminder", requestSetReminder);

            // A nonzero Error is handed back with the response, so the caller can tell the failure.
            return responseSetReminder;
        }
    }
}
