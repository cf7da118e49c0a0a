/*
 * Bundles application content as DTO lists: default navigation, courses, dynamic course maps,
 * lesson definitions and versions. DefaultCourseMaps holds LessonsCourseMapDto items.
 */
using System.Collections.Generic;
using Belnenor.Models.DTO;

namespace Belnenor.Models
{
	public class ResponseGetApplicationContent : ResponseBasic
	{
		public DefaultCourseNavigationDto DefaultNavigation { get; set; }
		public List<CourseDto> Courses { get; set; }
		public List<DynamicCourseMapDto> DynamicCourseMaps { get; set; }
		public List<LessonsCourseMapDto> DefaultCourseMaps { get; set; }
		public List<LessonDefinitionDto> LessonDefinitions { get; set; }
		public List<LessonVersionDto> LessonVersions { get; set; }
	}
}
