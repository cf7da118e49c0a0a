/*
 * Builds a flat navigation list with one item per course. CreateBasedOnCourses keeps the input
 * order and leaves ItemId and ParentId empty. Each item shares its course's CourseKits list rather
 * than a copy. A null course list gives empty Items, while a null element in the list throws.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
	public class DefaultCourseNavigation
	{
		public IList<DefaultCourseNavigationItem> Items { get; set; }

		/// <summary>
		/// Starts Items empty, so the Add calls in CreateBasedOnCourses never meet a null list.
		/// </summary>
		public DefaultCourseNavigation()
		{
			Items = new List<DefaultCourseNavigationItem>();
		}

		public static DefaultCourseNavigation CreateBasedOnCourses(List<Course> courses)
		{
			var navigation = new DefaultCourseNavigation();

			if (courses != null)
			{
				foreach (var course in courses)
				{
					var menuItem = new DefaultCourseNavigationItem()
					{
						ItemId = string.Empty,
						ParentId = string.Empty,
						Title = course.Name,
						Subtitle = course.AlternativeSubtitle,
						AlternativeTitle = course.AlternativeName,
						Description = course.Description,
						Order = course.CourseOrder,
						Image = course.Image,
						CourseId = course.Id,
						CourseKits = course.CourseKits,
					};

					navigation.Items.Add(menuItem);
				}
			}

			return navigation;
		}
	}
}
