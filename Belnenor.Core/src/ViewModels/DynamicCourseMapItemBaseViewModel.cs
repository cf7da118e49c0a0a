/*
 * Base for tiles placed on a dynamic course map. It holds an integer X/Y position, an
 * IsOnlinedMode flag and four state flags. The flag setters raise change notifications so bound
 * views update whenever a flag is reassigned. Subclasses add the lesson data and commands.
 */
using Belnenor.Core.ViewModels.LessonsV2;
using Belnenor.Models;
using Belnenor.Services.Managers;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Belnenor.Core.Data;

namespace Belnenor.Core.ViewModels
{
    public class DynamicCourseMapItemBaseViewModel : TranslatableViewModel
    {
        public int X { get; set; }
        
        public int Y { get; set; }
        
        public bool IsOnlinedMode { get; set; }

        /// <summary>
        /// Setters notify on every assignment, even when the value is unchanged. The protected
        /// fields let subclasses read a flag directly, as TryOpenLesson does with isOpened.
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
    }
}
