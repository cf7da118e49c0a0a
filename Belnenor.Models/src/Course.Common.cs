/*
 * A course record with settable properties and no logic of its own.
 * DefaultCourseNavigation.CreateBasedOnCourses reads Id, Name, AlternativeName,
 * AlternativeSubtitle, Description, CourseOrder, Image and CourseKits from it. Access rules sit in
 * AccessData and kit advice in KitSuggestion.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
	public class Course
	{
		public string Id { get; set; }
		public string Name { get; set; }
		public string AlternativeName { get; set; }
		public string Description { get; set; }
		public string AlternativeSubtitle { get; set; }
		public List<Resource> Resources { get; set; }
		public bool IsClosedMap { get; set; }
		/// <summary>
		/// Copied into the navigation item's Order. CreateBasedOnCourses keeps the input list order
		/// and does not sort by this value.
		/// </summary>
		public int CourseOrder { get; set; }
		public Resource Image { get; set; }
		public int LessonsNumber { get; set; }
		public string PurchaseKitUrl { get; set; }
	    public bool IsPurchaseKitEnabled { get; set; }
		public ECourseMapType MapType { get; set; }
		public int HoursNumber { get; set; }
		public IList<string> CourseKits { get; set; }
		public KitSuggestion KitSuggestion { get; set; }
		public CourseAccessData AccessData { get; set; }
    }
}
