/*
 * One lesson tile on the default course map. The collection view model fills in its display data,
 * and its four state flags notify bindings whenever they are set. It also supplies translated
 * button labels and a command that opens the lesson. The navigation service and user state are
 * public fields that the creator assigns, and TryOpenLesson needs the navigation service set.
 */
using System.Windows.Input;
using System.Collections.Generic;
using Belnenor.Core.ViewModels.LessonsV2;
using Belnenor.Models;
using Belnenor.Services.Managers;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Belnenor.Core.Data;

namespace Belnenor.Core.ViewModels
{
    public class DefaultCourseMapItemViewModel : TranslatableViewModel
    {
        public IMvxNavigationService navigationService;

        public IUserState userState;

        /// <summary>
        /// Zero-based position among the tiles actually built, with skipped map entries not
        /// counted.
        /// </summary>
        public int MapItemIndex { get; set; }

        /// <summary>
        /// How many tiles of each type came before this one; this tile holds its own copy of the
        /// counts.
        /// </summary>
        public Dictionary<EMapItemType,int> PrevItemsTypesCount { get; set; }

        /// <summary>
        /// Together with PrevItemType, describes this tile's type and the type of the tile before
        /// it, which is Intro for the first tile.
        /// </summary>
        public EMapItemType MapItemType { get; set; }

        public EMapItemType PrevItemType { get; set; }

        public string LessonDefinitionId { get; set; }

        public bool IsEmptyTimeToMake { get; set; }

        public string LessonImageUrl { get; set; }

        public string LessonName { get; set; }

        public string TimeToMake { get; set; }

        public string KitId { get; set; }

        public string CourseName { get; set; }

        public bool IsOnlineMode { get; set; }

        /// <summary>
        /// Each flag setter raises a change notification on every assignment, even when the value
        /// is unchanged. The protected fields let code read a flag without going through the
        /// property.
        /// </summary>
        protected bool isOpened;
        public bool IsOpened
        {
            get 
            {
                return isOpened;
            } 
            set
            {
                isOpened = value;
                RaisePropertyChanged(() => IsOpened);
            }
        }

        protected bool isNotLocked;
        public bool IsNotLocked
        {
            get 
            {
                return isNotLocked;
            } 
            set
            {
                isNotLocked = value;
                RaisePropertyChanged(() => IsNotLocked);
            }
        }

        protected bool notCompleted;
        public bool NotCompleted
        {
            get 
            {
                return notCompleted;
            } 
            set
            {
                notCompleted = value;
                RaisePropertyChanged(() => NotCompleted);
            }
        }

        protected bool isNotNext;
        public bool IsNotNext
        {
            get 
            {
                return isNotNext;
            } 
            set
            {
                isNotNext = value;
                RaisePropertyChanged(() => IsNotNext);
            }
        }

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
        /// Navigates to the lesson screen with this tile's lesson id only while isOpened is true;
        /// otherwise it does nothing.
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
