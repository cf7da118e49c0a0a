/*
 * Drives a lesson screen. Prepare stores the requested lesson definition id in the shared user
 * state. LoadLesson then picks the main lesson version, taken from the current course's stored
 * data or fetched from the lessons service, and builds the child view models for the intro,
 * materials, congratulations, step pages and project gallery. Most lesson properties read the
 * current lesson or definition from the user state on each access instead of keeping a copy, so
 * they only work after LoadLesson has set CurrentLessonId. The step pages, the camera step's group
 * and GetSectionName all use the group dictionary taken from the current lesson.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using AutoMapper;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using Belnenor.Common;
using Belnenor.Core.Data;
using Belnenor.Core.Repository;
using Belnenor.DataApi.Server;
using Belnenor.DataApi.Services;
using Belnenor.Models;
using Belnenor.Models.DTO;
using Belnenor.Services.Managers;

namespace Belnenor.Core.ViewModels.LessonsV2
{
	/// <summary>
	/// Navigation parameter for LessonViewModel; it carries only the id of the lesson definition to
	/// open.
	/// </summary>
	public class LessonViewModelParams
	{
		public string LessonDefinitionId { get; set; }
	}

    public class LessonViewModel : TranslatableViewModel<LessonViewModelParams>
    {
        private bool isLoading;
        /// <summary>
        /// Maps group ids to section names. InitStepsGroups assigns the current lesson's own
        /// dictionary here, so keys added by InitStepsViewModels also appear in the lesson.
        /// </summary>
        private Dictionary<int, string> lessonStepsGroups;
        private readonly IMvxNavigationService navigationService;
        private readonly IUserState userState;
        private readonly ILessonsService lessonService;
        private readonly ILogger logger;
        private readonly IFileHelper fileHelper;
        /// <summary>
        /// progressData goes to the intro view model, while userProgressData is used for skipping
        /// and for the congratulations screen. Both are injected separately.
        /// </summary>
        private readonly IUserProgressData progressData;
        private readonly IAppConfigurationData appConfigurationData;
        private readonly IUserData userData;
        private readonly ICoursesData coursesData;
        private readonly IUserProjectsService userProjectService;
        private readonly IThemesManager themeManager;
        private readonly IStatisticsManager statisticsManager;
        private readonly IUserProjectsData userProjectsData;
        private readonly IUserProgressData userProgressData;
        private readonly IDataModeManager dataModeManager;
        private readonly IUserQuestionsService userQuestionsService;
        private readonly ILocalRepository localRepository;
        private readonly ILessonManager lessonManager;

        public LessonIntroViewModel LessonIntroViewModel { get; set; }
        public ProjectsListViewModel ProjectsListViewModel { get; set; }
        public LessonMaterialsViewModel LessonMaterialsViewModel { get; set; }
        public List<LessonBaseStepViewModel> LessonStepsViewModels { get; set; }
        public CongratulationScreenViewModel CongratulationsViewModel { get; set; }
        public UserQuestionViewModel UserQuestionViewModel { get; set; }
        public OfflineManagerViewModel OfflineManagerViewModel { get; set; }
        public Dictionary<int, string> LessonStepsGroups => lessonStepsGroups;

        /// <summary>
        /// Keeps the services and builds the user question and offline manager child view models at
        /// once. serverContentService and analyticsServices are passed to OfflineManagerViewModel
        /// and not stored.
        /// </summary>
        public LessonViewModel(IMvxNavigationService navigationService,
                               IUserState userState,
                               IUserProjectsService userProjectService,
                               IUserData userData,
                               ICoursesData coursesData,
                               ILessonsService lessonService,
                               ILogger logger,
                               IFileHelper fileHelper,
                               IUserProgressData progressData,
                               IAppConfigurationData appConfigurationData,
                               IStatisticsManager statisticsManager,
                               IUserProjectsData userProjectsData,
                               IUserProgressData userProgressData,
                               IUserQuestionsService userQuestionsService,
                               IDataModeManager dataModeManager,
                               ILocalRepository localRepository,
                               IServerContentService serverContentService,
                               IAnalyticsServices analyticsServices,
                               ILessonManager lessonManager,
                               IThemesManager themeManager)
        {
            this.navigationService = navigationService;
            this.userState = userState;
            this.userProjectService = userProjectService;
            this.lessonService = lessonService;
            this.logger = logger;
            this.fileHelper = fileHelper;
            this.progressData = progressData;
            this.userData = userData;
            this.coursesData = coursesData;
            this.appConfigurationData = appConfigurationData;
            this.statisticsManager = statisticsManager;
            this.userProjectsData = userProjectsData;
            this.userProgressData = userProgressData;
            this.userQuestionsService = userQuestionsService;
            this.dataModeManager = dataModeManager;
            this.localRepository = localRepository;
            this.lessonManager = lessonManager;
            this.themeManager = themeManager;
            this.UserQuestionViewModel = new UserQuestionViewModel(logger, userData, userState, userQuestionsService);
            this.OfflineManagerViewModel = new OfflineManagerViewModel(logger, userState, userData,
                serverContentService, appConfigurationData, localRepository, dataModeManager, analyticsServices);
        }

        /// <summary>
        /// A null or empty id leaves the previous CurrentLessonDefinitionId in place, so the lesson
        /// opened before is loaded again. The parameter object itself must not be null.
        /// </summary>
        public override void Prepare(LessonViewModelParams parameter)
        {
            if (!string.IsNullOrEmpty(parameter.LessonDefinitionId))
                userState.CurrentLessonDefinitionId = parameter.LessonDefinitionId;
        }

        public string LessonDefinitionId => userState.CurrentLessonDefinitionId;
        public bool IsOfflineMode => dataModeManager.IsOfflineMode;

        /// <summary>
        /// Requires LessonStepsViewModels to be built by LoadLesson. The bar is hidden with zero or
        /// one step page, or with exactly two pages whose first is a video or YouTube step. For
        /// example, a video page followed by one more page hides the bar, while an image page
        /// followed by one more page shows it.
        /// </summary>
        public bool IsHideProgressBar
        {
            get
            {
                if (LessonStepsViewModels.Count <= 1 || (LessonStepsViewModels.Count == 2 && LessonStepsViewModels[0] is LessonStepViewModel &&
                    ((LessonStepsViewModels[0] as LessonStepViewModel).ResourceType == EResourceType.Video || (LessonStepsViewModels[0] as LessonStepViewModel).ResourceType == EResourceType.YouTube)))
                    return true;
                return false;
            }
        }

        public bool IsProgressBarThumbnailCrop
        {
            get
            {
                // A missing application configuration and a missing thumbnail section both mean no
                // cropping.
                var progressbarThumbnailConfig = appConfigurationData.ApplicationConfiguration?.ProgressbarThumbnailConfiguration;
                if (progressbarThumbnailConfig == null)
                    return false;
                return progressbarThumbnailConfig.IsCroppingEnabled;
            }
        }

        public string ThumbnailBorderColor => themeManager.LessonStyles.StepsProgressCellColor;

        /// <summary>
        /// Returns the URL of the definition's second resource, so at least two resources are
        /// needed. Unlike LessonName, this reads the definition without a null check, so a current
        /// definition must exist.
        /// </summary>
        public string LessonImageUrl
        {
            get
            {
                var lessonDefinition = userState.GetCurrentLessonDefinition();
                if (lessonDefinition.Resources != null && lessonDefinition.Resources.Count >= 2)
                    return lessonDefinition.Resources[1].Url;
                return string.Empty;
            }
        }
        /// <summary>
        /// Requires a current lesson definition, as Type is read directly.
        /// </summary>
        public ELessonType LessonType => userState.GetCurrentLessonDefinition().Type;

        /// <summary>
        /// Returns an empty string when there is no lesson, no settings or no font value.
        /// </summary>
        public string StepsFontColor
        {
            get
            {
                var lesson = userState.GetCurrentLesson();
                if (lesson != null && lesson.LessonSettings != null && !string.IsNullOrEmpty(lesson.LessonSettings.StepsFontText))
                    return lesson.LessonSettings.StepsFontText;
                return string.Empty;
            }
        }

        /// <summary>
        /// False when there is no current lesson or no settings.
        /// </summary>
        public bool StepsFontShadow
        {
            get
            {
                var lesson = userState.GetCurrentLesson();
                return (lesson != null && lesson.LessonSettings != null && lesson.LessonSettings.StepsFontShadow);
            }
        }

        /// <summary>
        /// False when there is no current lesson or no settings.
        /// </summary>
        public bool ShowSectionName
        {
            get
            {
                var lesson = userState.GetCurrentLesson();
                return (lesson != null && lesson.LessonSettings != null && lesson.LessonSettings.ShowSectionName);
            }
        }

        public string LessonName
        {
            get
            {
                var lessonDefinition = userState.GetCurrentLessonDefinition();
                if (lessonDefinition != null)
                    return lessonDefinition.Name;
                return string.Empty;
            }
        }

        public string CourseName
        {
            get
            {
                var course = userState.GetCurrentCourseData();
                if (course == null)
                {
                    return string.Empty;
                }

                return course.CourseName;
            }
        }

        /// <summary>
        /// Returns null when there is no current lesson. Otherwise the lesson collects the images
        /// around the given step index, using the two counts for how far to look back and ahead.
        /// </summary>
        public IList<string> GetLessonImagesAroundStep(int stepIdIndex, int backStepsIndex, int afterStepsIndex)
        {
            var lesson = userState.GetCurrentLesson();
            if (lesson != null)
            {
                return lesson.GetLessonImagesAroundStepIndex(stepIdIndex, backStepsIndex, afterStepsIndex);
            }
            return null;
        }

        /// <summary>
        /// Walks the lesson steps in order. While no camera page exists, a step with no texts or no
        /// resources becomes the camera page. Once one is made, cameraStep is non-null and every
        /// later step, even one without resources, becomes a normal step page. On the service path
        /// in LoadCurrentLessonVersion, steps without resources were already removed, so the
        /// appended blank step is the one left to become the camera page.
        /// </summary>
        private void InitStepsViewModels()
        {
            var lessonStepsViewModels = new List<LessonBaseStepViewModel>();
            var lessonDefinition = userState.GetCurrentLessonDefinition();
            var lesson = userState.GetCurrentLesson();
            var lessonSteps = lesson.LessonSteps;
            LessonCameraStepViewModel cameraStep = null;
            for (int i = 0; i < lessonSteps.Count; i++)
            {
                var lessonStep = lessonSteps[i];
                if (cameraStep == null)
                {
                    if (lessonStep.Texts == null || lessonStep.Resources == null || lessonStep.Resources.Count == 0)
                    {
                        // For Default-type definitions, and in offline mode, the resource-less step
                        // is dropped and no camera page is built.
                        if (userState.GetCurrentLessonDefinition().Type == ELessonType.Default || IsOfflineMode)
                            continue;
                        // The camera step joins the highest existing group key. If there are no
                        // groups, key 0 with an empty name is added first so that GetSectionName
                        // finds an entry. For example, keys {0, 3, 5} give group 5. Since groupId
                        // starts at 0, a negative key is never picked.
                        int groupId = 0;
                        if (lessonStepsGroups.Count == 0)
                        {
                            lessonStepsGroups.Add(groupId, string.Empty);
                        }
                        foreach (var key in lessonStepsGroups.Keys)
                        {
                            if (groupId < key)
                            {
                                groupId = key;
                            }
                        }
                        lessonStep.GroupId = groupId;
                        cameraStep = new LessonCameraStepViewModel(lessonStep, navigationService, appConfigurationData, userData, userState);
                        lessonStepsViewModels.Add(cameraStep);
                        continue;
                    }
                }
                // The loader appends an empty step at the end of the list, so the last content
                // step sits at Count - 2. For example, with 4 content steps plus the appended one,
                // index 3 is last. This flag is set only for non-Default types.
                bool isLastStep = (i == lessonSteps.Count - 2) && (lessonDefinition.Type != ELessonType.Default) ? true : false;
                // Only index 0 can be the first screen, and only when the lesson has no materials
                // step and the definition has no intro, as otherwise those screens come first.
                bool isFirstScreenStep = (i == 0 && !lesson.IsMaterialsStepExists && !lessonDefinition.IsIntroExists) ? true : false;
                // ApplicationConfiguration is read without a null check here, so it must be set
                // before steps are built.
                lessonStepsViewModels.Add(new LessonStepViewModel(lessonStep, isLastStep, IsOfflineMode, appConfigurationData.ApplicationConfiguration.FontSizeFactor, isFirstScreenStep));
            }
            // The list is assigned once, after the loop, and this auto-property raises no change
            // notification.
            LessonStepsViewModels = lessonStepsViewModels;
        }

        /// <summary>
        /// Builds the materials page only when the current lesson has an ingredients image with a
        /// non-empty URL.
        /// </summary>
        private void InitMaterialsViewModel()
        {
            if (HasMaterials)
            {
                this.LessonMaterialsViewModel = new LessonMaterialsViewModel(userState, appConfigurationData);
            }
        }

        private void InitIntroViewModel()
        {
            this.LessonIntroViewModel = new LessonIntroViewModel(logger, coursesData, userState, progressData, appConfigurationData, lessonService, fileHelper, dataModeManager, localRepository);
        }

        /// <summary>
        /// Only Project-type lessons get a projects list, and LoadLesson calls this only when the
        /// lesson's ShowGallery is set.
        /// </summary>
        private void InitProjectsListViewModel()
        {
            if (userState.GetCurrentLessonDefinition().Type == ELessonType.Project)
                this.ProjectsListViewModel = new ProjectsListViewModel(navigationService, logger, userProjectService, userState);
        }

        /// <summary>
        /// Uses the same condition under which InitStepsViewModels skips resource-less steps
        /// instead of making a camera page: Default lessons, or offline mode.
        /// </summary>
        private void InitCongratulationsViewModel()
        {
            if (userState.GetCurrentLessonDefinition().Type == ELessonType.Default || IsOfflineMode)
                this.CongratulationsViewModel = new CongratulationScreenViewModel(navigationService, logger, userState, userProjectService, userData, lessonService, statisticsManager, userProjectsData, appConfigurationData, userProgressData, dataModeManager);
        }

        /// <summary>
        /// Must run before InitStepsViewModels, which reads this dictionary and may add to it.
        /// </summary>
        private void InitStepsGroups()
        {
            this.lessonStepsGroups = userState.GetCurrentLesson().LessonStepsGroups;
        }

        /// <summary>
        /// IsLoading is true for the whole load and is reset in the finally block, even when
        /// LoadCurrentLessonVersion throws. That exception still reaches the caller. When the
        /// version can't be fetched, false is returned and no child view models are built.
        /// </summary>
        public async Task<bool> LoadLesson()
        {
            this.IsLoading = true;
            try
            {
                var loadSucceeded = await LoadCurrentLessonVersion();
                if (loadSucceeded)
                {
                    statisticsManager.InitLessonStatistics(userState.CurrentLessonDefinitionId);
                    var lessonDefinition = userState.GetCurrentLessonDefinition();
                    // The intro and materials are built for non-Default types, or for a lesson whose
                    // definition has exactly two images. Otherwise both stay null.
                    if (lessonDefinition.Type != ELessonType.Default || lessonDefinition.GetImages().Count == 2)
                    {
                        // When these are skipped, LessonIntroViewModel and
                        // LessonMaterialsViewModel keep their earlier values, which are null on a
                        // first load.
                        InitIntroViewModel();
                        InitMaterialsViewModel();
                    }

                    InitCongratulationsViewModel();


                    // The order matters: the groups must be set before the steps are built, and
                    // both need the CurrentLessonId chosen by LoadCurrentLessonVersion.
                    InitStepsGroups();
                    InitStepsViewModels();

                    if(userState.GetCurrentLesson().ShowGallery)
                        InitProjectsListViewModel();
                }
                return loadSucceeded;
            }
            finally
            {
                this.IsLoading = false;
            }
        }

        /// <summary>
        /// Throws when the current definition is missing, with a message giving the ids and whether
        /// the course and its full data exist. Otherwise it uses the definition's main version id.
        /// If the current course already holds that version, it only selects it. If not, it fetches
        /// the version, maps it, prepares it and stores it in the course. It returns false only
        /// when the service gives no version.
        /// </summary>
        public async Task<bool> LoadCurrentLessonVersion()
        {
            var lessonDefinitionId = userState.CurrentLessonDefinitionId;
            var lessonDefinition = userState.GetCurrentLessonDefinition();
            if (lessonDefinition == null)
            {
                userState.GetCurrentCourseData();
                var courseExists = coursesData.GetCourseById(userState.CurrentCourseId) != null;
                var courseDataExists = coursesData.GetCourseDataById(userState.CurrentCourseId) != null;
                throw new Exception("Current lesson definition was not found - " + lessonDefinitionId + " - " +
                                    userState.CurrentCourseId + " - Exists: " + courseExists + " - Full exists: " + courseDataExists);
            }

            var lessonVersionId = lessonDefinition.MainLessonVersionId;
            var currentCourse = userState.GetCurrentCourseData();
            if (currentCourse != null && currentCourse.GetLessonVersion(lessonVersionId) != null)
            {
                userState.CurrentLessonId = lessonVersionId;
                return true;
            }

            var response = await lessonService.GetLessonVersion(lessonVersionId, userState.Language, lessonDefinition.Type);
            if (response.LessonVersion != null)
            {
                var lessonVersion = AutoMapper.Mapper.Map<LessonVersionDto, LessonVersion>(response.LessonVersion);

                // ShowGallery comes from the response, not from the mapped version.
                lessonVersion.ShowGallery = response.ShowGallery;

                // Steps without resources are dropped and one blank step is appended. This is why
                // the last content step sits at Count - 2. For example, 5 fetched steps of which
                // one has no resources give 4 kept plus the blank step, a Count of 5.
                lessonVersion.LessonSteps = lessonVersion.LessonSteps.Where(p => p.Resources != null && p.Resources.Count > 0).ToList();
                lessonVersion.LessonSteps.Add(new LessonStep());

                // Runs on the final step list, which includes the appended blank step.
                lessonManager.PrepareResources(lessonVersion);

                // Without a current course the fetched version isn't stored, but CurrentLessonId
                // is still set.
                if (currentCourse != null)
                    currentCourse.SaveLesson(lessonVersion);

                userState.CurrentLessonId = lessonVersionId;
                return true;
            }
            else
            {
                logger.Error(
                    $"Load Current Lesson Version - GetLessonVersion failed - {lessonVersionId} - {response.Error}");
                return false;
            }
        }

        /// <summary>
        /// Raises a change notification on every set, even when the value doesn't change.
        /// </summary>
        public bool IsLoading
        {
            get => isLoading;
            set
            {
                isLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }

        /// <summary>
        /// Requires a current lesson. Returns false when the ingredients image or its URL is
        /// missing or empty.
        /// </summary>
        public bool HasMaterials
        {
            get
            {
                var lesson = userState.GetCurrentLesson();
                if (lesson.IngredientsImage == null  || string.IsNullOrEmpty(lesson.IngredientsImage.Url))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// stepId is an index into LessonStepsViewModels. Out-of-range or unloaded steps give an
        /// empty string. Any exception is caught and also gives an empty string, such as a missing
        /// group key or a negative index: with -1, Count &gt; -1 passes and the indexer throws.
        /// </summary>
        public string GetSectionName(int stepId)
        {
            try
            {
                if (LessonStepsViewModels != null && LessonStepsViewModels.Count > stepId)
                {
                    var groupId = LessonStepsViewModels[stepId].GroupId;
                    return this.lessonStepsGroups[groupId];
                }
                return string.Empty;
            }
            catch 
            {
                return string.Empty;
            }
        }

        public void Close()
        {
            navigationService.Close(this);
        }

        /// <summary>
        /// Success is Error == 0. The progress data then gets the new current definitions and
        /// course id, and HasCompletedLesson is set. A non-zero error is logged and gives false.
        /// Exceptions from the call are logged and also give false, so callers see only the bool.
        /// </summary>
        public async Task<bool> SkipLesson()
        {
            try
            {
                var lessonDefinitionId = userState.CurrentLessonDefinitionId;
                var response = await lessonService.SkipLesson(lessonDefinitionId);
                if (response.Error == 0)
                {
                    userProgressData.UpdateLessonSkipped(lessonDefinitionId, response.NewCurrentLessonDefinitions, response.CourseId);
                    userState.HasCompletedLesson = true;
                    return true;
                }
                else
                {
                    logger.Error(string.Format("SkipLesson failed - {0}", lessonDefinitionId));
                    return false;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }
    }
}
