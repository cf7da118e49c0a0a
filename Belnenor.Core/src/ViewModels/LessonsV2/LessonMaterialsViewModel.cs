/*
 * Builds the state for the lesson materials screen: a materials list view model made from the user
 * state and configuration, and the URL of the current lesson's ingredients image.
 */
using Belnenor.Core.Data;
using Belnenor.Services.Managers;

namespace Belnenor.Core.ViewModels.LessonsV2
{
    public class LessonMaterialsViewModel : TranslatableViewModel
    {
        public LessonMaterialsListViewModel MaterialsListViewModel { get; set; }
        public string MaterialsImageUrl { get; private set; }

        public LessonMaterialsViewModel(IUserState userState, IAppConfigurationData configurationData)
        {
            MaterialsListViewModel = new LessonMaterialsListViewModel(userState, configurationData);
            var lesson = userState.GetCurrentLesson();
            if (lesson != null)
            {
                // MaterialsImageUrl stays null when there is no current lesson or the lesson has
                // no ingredients image.
                if (lesson.IngredientsImage != null)
                {
                    MaterialsImageUrl = lesson.IngredientsImage.Url;
                }
            }
        }
    }
}
