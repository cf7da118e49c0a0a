/*
 * Navigation parameters carrying a top navigation filter for the main courses screen.
 */
namespace Belnenor.Core.ViewModels
{
    public class MainCoursesViewModelParams
    {
        public string TopNavigationFilter { get; set; }
    }
}
