using System;
using System.Threading.Tasks;
using Belnenor.Models;
using Belnenor.DataApi.Services;

namespace Belnenor.DataApi.Local
{
    /// <summary>
    /// Reminders are kept and sent by the server, so none can be set offline: the answer is an
    /// error response.
    /// </summary>
    public class LocalRemindersService : Belnenor.DataApi.Local.ILocalRemindersService, Belnenor.DataApi.Services.IRemindersService
    {
        public Task<ResponseSetReminder> SetReminder(String lessonDefinitionId, int reminderDefinitionId)
        {
            return Task.FromResult(new ResponseSetReminder() { Error = (int)EGeneralError.UnknownError });
        }
    }
}
