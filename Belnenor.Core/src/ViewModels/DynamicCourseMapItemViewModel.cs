/*
 * A dynamic map tile that adds lesson display data, translated labels and an open-lesson command
 * to the base position and state flags. The navigation service and user state are public fields
 * the creator must assign before OpenLesson is executed.
 */
using System.Windows.Input;
using Belnenor.Core.ViewModels.LessonsV2;
using Belnenor.Models;
using Belnenor.Services.Managers;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Belnenor.Core.Data;

namespace Belnenor.Core.ViewModels
{
    public class DynamicCourseMapItemViewModel : DynamicCourseMapItemBaseViewModel
    {
        public IMvxNavigationService navigationService;
        public IUserState userState;

        public string LessonDefinitionId { get; set; }

        public bool IsEmptyTimeToMake { get; set; }

        public string LessonImageUrl { get; set; }

        public int LessonMapWidth { get; set; }

        public string LessonName { get; set; }

        public string TimeToMake { get; set; }

        public string KitId { get; set; }

        public string StartButtonText 
        {
            get => GetText("letsMakeIt");
        }

        public string NotAvailableOfflineText
        {
            get => GetText("offlineNotAvailalbe");
        }

        public string BuyKitText
        {
            get => GetText("buyKit");
        }

        /// <summary>
        /// Each read builds a new command that calls TryOpenLesson.
        /// </summary>
        public ICommand OpenLesson
        {
            get
            {
                return new MvxCommand(TryOpenLesson);
            }
        }

        /// <summary>
        /// Opens the lesson screen for this tile's lesson id only while the inherited isOpened flag
        /// is true; a closed tile ignores the request.
        /// </summary>
        public void TryOpenLesson()
        {            
            if(isOpened)
            {
                navigationService.Navigate<LessonViewModel, LessonViewModelParams>(new LessonViewModelParams
                { 
                    LessonDefinitionId = this.LessonDefinitionId
                });
            }
        }    
    }
}
