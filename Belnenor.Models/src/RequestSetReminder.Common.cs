/*
 * Request that ties a reminder definition, by its int id, to a lesson definition.
 */
namespace Belnenor.Models
{
	public class RequestSetReminder
	{
		public int ReminderDefinitionId { get; set; }
		public string LessonDefinitionId { get; set; }
	}
}
