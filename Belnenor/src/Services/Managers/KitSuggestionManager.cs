/*
 * Returns the kit suggestion at three levels: current lesson, current course and app
 * configuration. Each method returns null when its source data is absent.
 */
namespace Belnenor.Services.Managers
{
    using Belnenor.Core.Data;
    using Belnenor.Models;
    public class KitSuggestionManager : IKitSuggestionManager
    {
        private IUserState userState;
        private readonly IAppConfigurationData appConfigurationData;

        public KitSuggestionManager(IUserState userState, IAppConfigurationData appConfigurationData)
        {
            this.userState = userState;
            this.appConfigurationData = appConfigurationData;
        }

        public KitSuggestion GetCurrentLessonKitSuggestion()
        {
            // GetCurrentLessonDefinition is called once for this check and again for the result,
            // so both calls must return the same definition for the null check to hold.
            if (userState.GetCurrentLessonDefinition() == null)
            {
                return null;
            }
            return userState.GetCurrentLessonDefinition().KitSuggestion;
        }

        public KitSuggestion GetAppKitSuggestion()
        {
            // Any exception while reading the configuration also yields null, so callers see a
            // failure the same way as a missing suggestion.
            try { 
                if (this.appConfigurationData == null || this.appConfigurationData.ApplicationConfiguration == null)
	            {
		            return null;
	            }
                return this.appConfigurationData.ApplicationConfiguration.KitSuggestion;
            }
            catch
            {
                return null;
            }
        }

        public KitSuggestion GetCourseKitSuggestion()
        {
            var courseData = this.userState.GetCurrentCourseData();
            if (courseData == null)
            {
                return null;
            }

            return courseData.KitSuggestion;
        }
    }
}
