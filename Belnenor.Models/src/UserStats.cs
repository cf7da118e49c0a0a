/*
 * Per-user progress: string lists of completed, skipped and opened lessons, completed creative
 * lessons and completed courses, plus XP scores and next-lesson lists, both keyed by string.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
    public class UserStats
    {
        public List<string> CompletedLessonDefinitions { get; set; }
        public List<string> SkippedLessonDefinitions { get; set; }
        public List<string> CompletedLessonVersions { get; set; }
        public List<string> OpenedLessonDefinitions { get; set; }
        public List<string> CompletedCreativeLessons { get; set; }
        public List<string> CompletedCourses { get; set; }
        public Dictionary<string, UserXpScore> XpGroupPoints { get; set; }
        public Dictionary<string, List<string>> NextCoursesLesson { get; set; }
    }
}
