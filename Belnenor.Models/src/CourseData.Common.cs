/*
 * Holds one course's map, kits and lesson lookups, keyed by lesson id, for callers to query. The
 * constructor creates empty dictionaries and an empty kit list, so lookups on a new instance
 * return null instead of throwing.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
	public class CourseData
	{
		public string CourseId { get; set; }
		public string CourseName { get; set; }
		public string PurchaseCourseKitUrl { get; set; }
		public bool IsClosedMap { get; set; }
		public CourseMap CourseMap { get; set; }
		public List<Kit> Kits { get; set; }
		public KitSuggestion KitSuggestion { get; set; }
		public Dictionary<string, LessonDefinition> LessonDefinitions { get; set; }
        public Dictionary<string, LessonVersion> Lessons { get; set; }

		public CourseData() 
		{ 
            LessonDefinitions = new Dictionary<string, LessonDefinition>();
            Lessons = new Dictionary<string, LessonVersion>();
            Kits  = new List<Kit>();
        }

        /// <summary>
        /// Stores or replaces the entry under lesson.Id, so saving a second version with the same
        /// Id overwrites the first. It does nothing if Lessons was set to null, and a null lesson
        /// throws.
        /// </summary>
        public void SaveLesson(LessonVersion lesson)
        {
            if (Lessons != null)
            {
                Lessons[lesson.Id] = lesson;
            }
        }

        /// <summary>
        /// Returns null for an unknown id. A null id throws ArgumentNullException from the
        /// dictionary.
        /// </summary>
        public LessonVersion GetLessonVersion(string lessonId)
        {
            if (Lessons.ContainsKey(lessonId))
            {
                return Lessons[lessonId];
            }

            return null;
        }

        /// <summary>
        /// Same lookup rules as GetLessonVersion, but it reads from LessonDefinitions.
        /// </summary>
        public LessonDefinition GetLessonDefinition(string lessonId)
        {
             if (LessonDefinitions.ContainsKey(lessonId))
             {
                 return LessonDefinitions[lessonId];
             }

            return null;
		}

        public List<string> GetFirstLessons()
        {
            // Throws NullReferenceException until CourseMap is assigned, because the constructor
            // does not create one.
            return CourseMap.GetFirstLessons();
        } 
    }
}
