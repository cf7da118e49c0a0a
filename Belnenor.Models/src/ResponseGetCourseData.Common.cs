/*
 * Course data reply that is generic over the map DTO type, so one class serves any map DTO derived
 * from CourseMapDto. Its Error uses EGetCourseData.
 */
using System.Collections.Generic;
using Belnenor.Models.DTO;

namespace Belnenor.Models
{
	public class ResponseGetCourseData<T> where T : CourseMapDto
    {
        public T CourseMap { get; set; }
        public List<LessonDefinitionDto> LessonDefinitions { get; set; }
		public EGetCourseData Error { get; set; }
    }
}
