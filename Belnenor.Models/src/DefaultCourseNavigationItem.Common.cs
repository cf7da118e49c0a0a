/*
 * One entry in DefaultCourseNavigation. CreateBasedOnCourses fills it from a Course, mapping Name
 * to Title, AlternativeSubtitle to Subtitle, AlternativeName to AlternativeTitle and CourseOrder
 * to Order.
 */
using System.Collections.Generic;
using Belnenor.Models;

namespace Belnenor.Models
{
	public class DefaultCourseNavigationItem
	{
		public string ItemId { get; set; }
		public string ParentId { get; set; }
		public string Title { get; set; }
		public string Subtitle { get; set; }
		public string AlternativeTitle { get; set; }
		public string Description { get; set; }
		public int Order { get; set; }
		public Resource Image { get; set; }
		public string CourseId { get; set; }
		public IList<string> CourseKits { get; set; }
	}
}
