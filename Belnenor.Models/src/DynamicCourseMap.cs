/*
 * A course map built from positioned items over a map image. Both lookups scan LessonMapItems in
 * list order and read ids through DynamicCourseMapItem's getters, which give an empty string
 * instead of null. A null LessonMapItems list makes either call throw.
 */
using System.Collections.Generic;
using System.Linq;

namespace Belnenor.Models
{
	public class DynamicCourseMap : CourseMap
	{
        public string MapImageUrl { get; set; }
		public int MapHeight { get; set; }
        public List<DynamicCourseMapItem> LessonMapItems { get; set; }

        /// <summary>
        /// Unlike LessonsCourseMap, this returns every Lesson- or Kit-typed item, not just the
        /// first. For example, items [Lesson "a", another type, Kit "b"] give ["a", "b"].
        /// </summary>
        public override List<string> GetFirstLessons()
        {
            var firstIds = new List<string>();
            firstIds.AddRange(LessonMapItems.Where(p => p.MapItemType == EDynamicMapItemType.Lesson || p.MapItemType == EDynamicMapItemType.Kit).Select(p=>p.GetLessonDefinitionId()));
            return firstIds;
        }

		/// <summary>
		/// Returns the lesson id of the first item whose kit id equals kitId, or string.Empty when
		/// no item matches.
		/// </summary>
		public override string GetLessonByKitId(string kitId)
		{
			var kitItem =  LessonMapItems.FirstOrDefault(p => p.GetKitId() == kitId);
			return kitItem == null ? string.Empty : kitItem.GetLessonDefinitionId();
		}
	}
}
