/*
 * Holds a total and an image URL as strings for an XP display.
 */
using MvvmCross.ViewModels;

namespace Belnenor.Core.ViewModels.LessonsV2
{
    public class LessonXPViewModel : MvxViewModel
    {
        public string Total { get; set; }
        public string ImageUrl { get; set; }
    }
}
