/*
 * Error code, the lesson definition ids that are current after the skip, and the course id.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
	public class ResponseSkipLesson : ResponseBasic
	{
	    public List<string> NewCurrentLessonDefinitions { get; set; }
        public string CourseId { get; set; }
    }
}
