using System.Collections.Generic;
using MvvmCross.ViewModels;
using Belnenor.Models;
using Belnenor.Services.Managers;

namespace Belnenor.Core.ViewModels
{
    /// <summary>
    /// Holds the current lesson's steps. Assigning Steps raises a change notification.
    /// </summary>
    public class LessonTemplateModel : MvxViewModel
	{
		private List<LessonStep> steps;

		public LessonTemplateModel(IUserState userState)
		{
		    // Throws if there is no current lesson.
		    steps = userState.GetCurrentLesson().LessonSteps;
        }

	    public List<LessonStep> Steps
        {
            get => steps;
			set 
			{
                steps = value;
                RaisePropertyChanged(()=>Steps);
			}
		}
	}
}
