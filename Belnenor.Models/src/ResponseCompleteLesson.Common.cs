/*
 * Reply to completing a lesson: newly completed and newly current lesson definition ids, XP scores
 * keyed by string, and the course id.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
	public class ResponseCompleteLesson : ResponseBasic
	{
        public List<string> NewCompletedLessonDefinitions { get; set; }
		public Dictionary<string, UserXpScore> UpdatedXpGroupsPoints { get; set; }
		public List<string> NewCurrentLessonDefinitions { get; set; }
		public string CourseId { get; set; }
    }
}
