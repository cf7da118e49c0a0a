/*
 * Supplies the current course's display name and id for the default course map screen, reading the
 * user state and the course list on every access.
 */
using MvvmCross.ViewModels;
using Belnenor.Core.Data;
using Belnenor.Models;
using Belnenor.Services.Managers;

namespace Belnenor.Core.ViewModels
{
    public class DefaultCourseMapViewModel : MvxViewModel
    {
        private readonly IUserState userState;
        private readonly ICoursesData coursesData;

        public DefaultCourseMapViewModel(IUserState userState, ICoursesData coursesData)
        {
            this.userState = userState;
            this.coursesData = coursesData;
        }

        /// <summary>
        /// Prefers a non-empty AlternativeName and falls back to Name. It gives an empty string
        /// when GetCourseById returns null.
        /// </summary>
        public string CurrentCourseName
        {
            get 
            {
                var course = coursesData.GetCourseById(CurrentCourseId);
                if(course != null)
                {
                    if(!string.IsNullOrEmpty(course.AlternativeName))
                    {
                        return course.AlternativeName;
                    } 
                    else
                    {
                        return course.Name;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Taken from the current course data, or an empty string when there is no current course.
        /// </summary>
        public string CurrentCourseId
        {
            get
            {
                var courseData = userState.GetCurrentCourseData();
                if (courseData != null)
                {
                    return courseData.CourseId;
                }
                return string.Empty;
            }
        }


    }
}
