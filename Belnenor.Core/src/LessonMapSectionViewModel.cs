/*
 * Holds a settable list of lesson map item view models, which stays null until a caller assigns
 * it.
 */
using Belnenor.Common;
using Belnenor.Core.ViewModels;
using System.Collections.Generic;

namespace Belnenor.Core
{
    public class LessonMapSectionViewModel
    {
        public List<LessonsMapItemViewModel> LessonMapItems { get; set; }


        public LessonMapSectionViewModel()
        {

        }

        public void LoadMapItems(int sectionId)
        {

        }
    }
}
