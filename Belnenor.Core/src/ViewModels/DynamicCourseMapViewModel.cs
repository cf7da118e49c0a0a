/*
 * Event arguments carrying a lesson definition id, and a view model exposing a dynamic course
 * map's image, height, course name and id. LoadCourseMap must run before MapImageUrl or MapHeight
 * are read, because both read the stored map.
 */
using MvvmCross.ViewModels;
using System;
using Belnenor.Core.Data;
using Belnenor.Models;
using Belnenor.Services.Managers;

namespace Belnenor.Core.ViewModels
{
    public class OpenLessonEventArgs : EventArgs
    {
        public string LessonDefinitionId { get; set; }

        public OpenLessonEventArgs(string lessonDefinitionId)
        {
            LessonDefinitionId = lessonDefinitionId;
        }
    }

    public class DynamicCourseMapViewModel : MvxViewModel
    {
        private readonly IUserState userState;
        /// <summary>
        /// Null until LoadCourseMap runs, and stays null if the current course's map is not a
        /// DynamicCourseMap.
        /// </summary>
        private DynamicCourseMap courseMap = null;

        public DynamicCourseMapViewModel(IUserState userState)
        {
            this.userState = userState;
        }

        public void LoadCourseMap()
        {
            var currentCourse = userState.GetCurrentCourseData();
            
            // The "as" cast leaves courseMap null for any other map type, so later reads of
            // MapImageUrl or MapHeight throw NullReferenceException.
            courseMap = currentCourse.CourseMap as DynamicCourseMap;
        }

        public string MapImageUrl 
        {
            get => courseMap.MapImageUrl; 
        }

        public int MapHeight 
        {
            get => courseMap.MapHeight; 
        }

        /// <summary>
        /// Uses the course data's CourseName directly, or an empty string when there is no current
        /// course.
        /// </summary>
        public string CurrentCourseName
        {
            get 
            {
                var courseData = userState.GetCurrentCourseData();
                if(courseData != null)
                {
                    return courseData.CourseName;
                } 
                return string.Empty;
            }
        }

        /// <summary>
        /// Read fresh from user state on each access, so it can differ from the course that
        /// LoadCourseMap stored.
        /// </summary>
        public string CurrentCourseId
        {
            get 
            {
                var courseData = userState.GetCurrentCourseData();
                if(courseData != null)
                {
                    return courseData.CourseId;
                } 
                return string.Empty;
            }
        }
    }
}
