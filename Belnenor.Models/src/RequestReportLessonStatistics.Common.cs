/*
 * Statistics for one lesson. Three dictionaries with int keys hold step lengths, video statistics
 * and activity lists. QuitStep stays null unless it is set.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
	public class RequestReportLessonStatistics
	{
		public string LessonDefinitionId { get; set; }
		public Dictionary<int, int> StepsLength { get; set; }
        public Dictionary<int, VideoStepStatistics> VideoStepsStatistics { get; set; }
		public Dictionary<int, List<LessonStepActivity>> StepsActivities { get; set; }
		public int? QuitStep { get; set; }
    }
}
