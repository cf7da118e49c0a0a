/*
 * Forwards setting a reminder for a lesson definition, given an integer reminder definition id, to
 * the IRemindersService implementation picked by IDataServicesProxy when the service is
 * constructed.
 */
using System;
using System.Threading.Tasks;
using Belnenor.DataApi.Server;
using Belnenor.Models;

namespace Belnenor.DataApi.Services
{
    public class RemindersService : IRemindersService
    {
        private IRemindersService proxy;

        public RemindersService(IDataServicesProxy servicesProxy)
        {
            proxy = servicesProxy.GetService<IRemindersService>();
        }

        public async Task<ResponseSetReminder> SetReminder(string lessonDefinitionId, int reminderDefinitionId)
        {
            return await proxy.SetReminder(lessonDefinitionId, reminderDefinitionId);
        }
    }
}
