/*
 * Declares reminder setup; RemindersService posts both ids in a JSON body to Reminder/SetReminder.
 */
using System.Threading.Tasks;
using Belnenor.Models;

namespace Belnenor.DataApi.Services
{
    /// <summary>
    /// Lesson reminder setup.
    /// </summary>
    public interface IRemindersService
    {
        Task<ResponseSetReminder> SetReminder(string lessonDefinitionId, int reminderDefinitionId);
    }
}
