using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.Core.Data;
using Belnenor.DataApi.Services;
using Belnenor.Models;
using Belnenor.Services.Managers;

namespace Belnenor.Core.ViewModels
{
    /// <summary>
    /// The lesson definition and version are captured once in the constructor; later changes to
    /// userState are not seen here.
    /// </summary>
    public class LessonStepScreenViewModel : TranslatableViewModel
    {
        private readonly ILogger logger;
        private readonly IUserState userState;
        private readonly IUserProgressData userProgressData;
        private readonly ILessonsService lessonService;
        private readonly IDataModeManager dataModeManager;
        private readonly IAppConfigurationData appConfigurationData;

        private LessonDefinition currLessonDefinition;
        private LessonVersion currLessonVersion;

        public LessonStepScreenViewModel(
            ILogger logger, IDataModeManager dataModeManager,
            IUserState userState,
            IUserProgressData userProgressData,
            ILessonsService lessonService, IAppConfigurationData appConfigurationData)
        {
            this.logger = logger;
            this.userState = userState;
            this.dataModeManager = dataModeManager;
            this.userProgressData = userProgressData;
            this.lessonService = lessonService;
            this.appConfigurationData = appConfigurationData;
            currLessonDefinition = userState.GetCurrentLessonDefinition();
            currLessonVersion = userState.GetCurrentLesson();
        }

        /// <summary>
        /// A null lesson version marks a lesson without regular steps. CurrentLessonVersionId, the
        /// step lists and the font settings all dereference it without a null check.
        /// </summary>
        public bool IsRegularLesson => currLessonVersion != null;
        
        public bool IsCurrentLessonSkipped => userProgressData.IsLessonSkipped(CurrentLessonDefinitionId);

        public string CurrentLessonDefinitionId => currLessonDefinition.Id;

        public string CurrentLessonVersionId => currLessonVersion.Id;

        public bool IsOfflineMode => dataModeManager.IsOfflineMode;

        public string CourseName => userState.GetCurrentCourseData()?.CourseName ?? string.Empty;

        public string LessonName => currLessonDefinition.Name;

        /// <summary>
        /// Unlike LessonSteps, this returns 0 when the version or its steps are missing.
        /// </summary>
        public int LessonStepsNumber => currLessonVersion?.LessonSteps?.Count ?? 0;

        public string StepsFontColor => !String.IsNullOrEmpty(currLessonVersion.LessonSettings?.StepsFontText) ? currLessonVersion.LessonSettings.StepsFontText : string.Empty;

        public bool StepsFontShadow => currLessonVersion.LessonSettings?.StepsFontShadow == true;

        public bool ShowSectionName => currLessonVersion.LessonSettings?.ShowSectionName == true;

        /// <summary>
        /// Returns a copy, so changes to the returned list do not touch the lesson.
        /// </summary>
        public List<LessonStep> LessonSteps => currLessonVersion.LessonSteps.ToList();

        public Dictionary<int, string> LessonStepGroups => currLessonVersion.LessonStepsGroups;

        public IList<string> GetLessonImagesAroundStep(int stepIdIndex, int backStepsIndex, int afterStepsIndex)
        {
            return currLessonVersion.GetLessonImagesAroundStepIndex(stepIdIndex, backStepsIndex, afterStepsIndex);
        }

        /// <summary>
        /// All three conditions are needed: resources configured, resizing enabled, and a thumbnail
        /// configuration present and enabled.
        /// </summary>
        public bool ThumbnailsProgressBarEnabled
        {
            get
            {
                if (appConfigurationData.ResourcesConfiguration == null)
                    return false;

                if (!appConfigurationData.ResourcesConfiguration.ResizeEnabled)
                    return false;

                if (appConfigurationData.ApplicationConfiguration.ProgressbarThumbnailConfiguration == null)
                {
                    return false;
                }

                return appConfigurationData.ApplicationConfiguration.ProgressbarThumbnailConfiguration.IsEnabled;
            }
        }

        public ProgressbarThumbnailConfiguration ThumbnailConfiguration => appConfigurationData.ApplicationConfiguration.ProgressbarThumbnailConfiguration;

        /// <summary>
        /// Success here means any non-null result; the error code is not checked, unlike the intro
        /// screen. IsLoading is not set.
        /// </summary>
        public async Task<bool> SkipLesson()
        {
            try
            {
                string lessonDefinitionId = currLessonDefinition.Id;
                var result = await lessonService.SkipLesson(lessonDefinitionId);
                if (result != null)
                {
                    userProgressData.UpdateLessonSkipped(lessonDefinitionId, result.NewCurrentLessonDefinitions,
                        result.CourseId);
                    userState.HasCompletedLesson = true;

                    return true;
                }
                else
                {
                    logger.Error($"SkipLesson failed - {lessonDefinitionId}");
                    return false;
                }
            }
            catch (Exception e)
            {
                logger.Error(e);
                return false;
            }
        }
    }
}
