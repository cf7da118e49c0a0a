/*
 * Base for course maps. Subclasses must list the first lessons, and the kit lookup returns an
 * empty string unless overridden.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
    public abstract class CourseMap
    {
        public abstract List<string> GetFirstLessons();

        public virtual string GetLessonByKitId(string kitId) { return string.Empty; }
    }
}
