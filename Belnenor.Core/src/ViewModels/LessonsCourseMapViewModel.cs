/*
 * Course-map view model with a sections list that notifies bindings when set, and a pass-through
 * to the current course's lesson map items. The same file also holds a plain data class for one
 * positioned lesson item.
 */
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.ViewModels;
using System.Collections.Generic;
using Belnenor.Models;
using Belnenor.Common;
using Belnenor.Services.Managers;

namespace Belnenor.Core.ViewModels
{
    public class LessonsCourseMapViewModel : TranslatableViewModel
    {
        private readonly IUserState userState;
        private List<LessonMapSectionViewModel> sections = null;

        public LessonsCourseMapViewModel(IUserState userState)
        {
            this.userState = userState;
        }

        /// <summary>
        /// The setter raises a change notification so a bound view redraws when a new list is
        /// assigned. Changes made inside the existing list are not announced.
        /// </summary>
        public List<LessonMapSectionViewModel> Sections
        {
            get
            {
                return sections;
            }
            set
            {
                sections = value;
                RaisePropertyChanged(() => Sections);
            }

        }

        /// <summary>
        /// Returns null when there is no current course or its map is not a LessonsCourseMap. Each
        /// read calls GetCurrentCourseData again.
        /// </summary>
        public List<LessonsCourseMapItem> LessonMapItems
        {
            get
            {
                if (userState.GetCurrentCourseData() != null)
                {
                    var courseMap = userState.GetCurrentCourseData().CourseMap as LessonsCourseMap;
                    if (courseMap != null)
                    {
                        return courseMap.LessonMapItems;
                    }
                }
                return null;
            }
        }
    }

    /// <summary>
    /// Plain auto-properties with no change notification, so values set after binding don't update
    /// the view.
    /// </summary>
    public class LessonsMapItemViewModel : TranslatableViewModel
    {
        public int X { get; set; }

        public int Y { get; set; }

        public string LessonDefinitionId { get; set; }

        public bool IsEmptyTimeToMake { get; set; }

        public string LessonImageUrl { get; set; }

        public int LessonMapWidth { get; set; }

        public string LessonName { get; set; }

        public string TimeToMake { get; set; }
    }
}
