/*
 * A linear course map whose single first lesson is the first item's definition id. GetFirstLessons
 * throws when the item list is null or empty.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
	public class LessonsCourseMap : CourseMap
    {
        public List<LessonsCourseMapItem> LessonMapItems { get; set; }

        public override List<string> GetFirstLessons()
        {
            return new List<string> { LessonMapItems[0].LessonDefinitionId };
        }
    }
}
