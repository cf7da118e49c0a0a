/*
 * Per-user progress kept as lists of string ids for courses and lessons, plus XP scores and
 * next-lesson lists keyed by string; no member is initialized, so each starts null.
 */
using System.Collections.Generic;

namespace Belnenor.Models.DTO
{
    public class UserStatsDto
    {
        public IList<string> CompletedCourses { get; set; }

        public IList<string> CompletedLessonDefinitions { get; set; }

        public IList<string> SkippedLessonDefinitions { get; set; }

        public IList<string> CompletedLessonVersions { get; set; }

        public IList<string> OpenedLessonDefinitions { get; set; }

        public IList<string> CompletedCreativeLessons { get; set; }

        public IDictionary<string, UserXpScore> XpGroupPoints { get; set; }

        public IDictionary<string, IList<string>> NextCoursesLesson { get; set; }
    }
}
