/*
 * Drives the screen shown after a lesson ends. It reads the current lesson, lesson definition and
 * course from the user state to pick a title and images, publishes the learner's photo or video
 * project, and reports completion to the server and to local progress. It also builds the
 * earned-XP list and navigates away. CongratulationViewModel is the model that is navigated to: it
 * builds the screen model from its own injected services and, in Prepare, hands the navigation
 * parameters to Init. Most getters query the user state on every read, and several assume that a
 * current lesson definition exists.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.Commands;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Belnenor.Models;
using Belnenor.Common;
using System;
using Belnenor.Services.Managers;
using Belnenor.Core.ViewModels.LessonsV2;
using AutoMapper;
using Belnenor.Core.Data;
using Belnenor.DataApi.Services;
using Belnenor.Models.DTO;


namespace Belnenor.Core.ViewModels
{
    public class CongratulationScreenViewModel : TranslatableViewModel
    {
        readonly IMvxNavigationService navigationService;
        /// <summary>
        /// Backing list for EarnXP; it stays null until LoadSkills assigns it.
        /// </summary>
        List<XpData> earnXp;
        /// <summary>
        /// Backing list for CongratulationsXPViewModelList, filled from the same items as earnXp.
        /// </summary>
        List<CongratulationsXPViewModel> congratulationsXPViewModels;
        private readonly ILogger logger;
        private readonly IUserData userData;
        private readonly IUserState userState;
        private readonly IUserProjectsData userProjectsData;
        private readonly IUserProgressData userProgressData;
        private readonly IAppConfigurationData appConfigurationData;
        private readonly IStatisticsManager statisticsManager;
        private readonly IUserProjectsService userProjectService;
        private readonly ILessonsService lessonService;
        private readonly IDataModeManager dataModeManager;

        public CongratulationScreenViewModel(IMvxNavigationService navigationService,
                                             ILogger logger,
                                             IUserState userState,
                                             IUserProjectsService userProjectService,
                                             IUserData userData,
                                             ILessonsService lessonService,
                                             IStatisticsManager statisticsManager,
                                             IUserProjectsData userProjectsData,
                                             IAppConfigurationData appConfigurationData,
                                             IUserProgressData userProgressData,
                                             IDataModeManager dataModeManager)
        {
            this.logger = logger;
            this.userData = userData;
            this.userState = userState;
            this.userProjectsData = userProjectsData;
            this.userProgressData = userProgressData;
            this.userProjectService = userProjectService;
            this.appConfigurationData = appConfigurationData;
            this.statisticsManager = statisticsManager;
            this.lessonService = lessonService;
            this.navigationService = navigationService;
            this.dataModeManager = dataModeManager;
        }

        public string Description { get; set; }

        /// <summary>
        /// Continue copies this into the user state as HasSkippedLesson.
        /// </summary>
        public bool PublishProjectSkip { get; set; }

        public string PhotoPath { get; set; }

        public string VideoPath { get; set; }

        public EResourceType ResourceType { get; set; }

        public ICommand CloseCongratulationsScreen
        {
            get
            {
                // Each read creates a new command, and every instance runs Continue.
                return new MvxCommand(Continue);
            }
        }

        public bool IsOfflineMode
        {
            get
            {
                return dataModeManager.Mode == EDataMode.Offline;
            }
        }

        public string Title
        {
            get
            {
                // The order of choice is non-empty custom finish text from the current lesson
                // version first, then a text chosen by lesson type. NextProject gets
                // congratsDefaultText, Creative or Empty get congratsCreativeText, and all other
                // types get congratsFirstText.
                string customFinishText = CustomFinishText;
                if (!string.IsNullOrEmpty(customFinishText))
                    return customFinishText;

                if (CurrentLessonType == ELessonType.NextProject)
                {
                    return GetText("congratsDefaultText");
                }
                else if (CurrentLessonType == ELessonType.Creative || CurrentLessonType == ELessonType.Empty)
                {
                    return GetText("congratsCreativeText");
                }
                else
                {
                    return GetText("congratsFirstText");
                }
            }
        }

        public string CurrentCourseName
        {
            get
            {
                CourseData currentCourse = userState.GetCurrentCourseData();
                if (currentCourse != null)
                {
                    return currentCourse.CourseName;
                }

                return string.Empty;
            }
        }

        public string FinishImageUrl
        {
            get
            {
                LessonDefinition lessonDefinition = userState.GetCurrentLessonDefinition();
                // Returns the first resource of the current lesson definition, or empty when there
                // is no definition or it has no resources.
                if (lessonDefinition != null && lessonDefinition.Resources != null && lessonDefinition.Resources.Count > 0)
                {
                    return lessonDefinition.Resources[0].Url;
                }

                return string.Empty;
            }
        }

        public string NoProjectImageUrl
        {
            get
            {
                LessonDefinition lessonDefinition = userState.GetCurrentLessonDefinition();
                // Returns the second resource, so at least two resources are needed; with exactly
                // one, this is empty while FinishImageUrl still has a value.
                if (lessonDefinition != null && lessonDefinition.Resources != null && lessonDefinition.Resources.Count > 1)
                {
                    return lessonDefinition.Resources[1].Url;
                }
                return string.Empty;
            }
        }

        public string UserImageUrl
        {
            get
            {
                return userData.GetUser().Image;
            }
        }

        public string CurrentLessonDefinitionId
        {
            get
            {
                return userState.CurrentLessonDefinitionId;
            }
        }

        public string CurrentLessonVersionId
        {
            get
            {
                return userState.CurrentLessonId;
            }
        }

        public ELessonType CurrentLessonType
        {
            get
            {
                // Type is read without a null check, so a current lesson definition must exist;
                // Title, IsCreativeAllowed and Continue rely on this getter.
                return userState.GetCurrentLessonDefinition().Type;
            }
        }

        public List<XpData> EarnXP
        {
            get
            {
                return earnXp;
            }
            set
            {
                earnXp = value;
                // The setter raises a property change so bound views refresh when LoadSkills
                // assigns a new list.
                RaisePropertyChanged(() => EarnXP);
            }
        }

        public List<CongratulationsXPViewModel> CongratulationsXPViewModelList
        {
            get
            {
                return congratulationsXPViewModels;
            }
            set
            {
                congratulationsXPViewModels = value;
                RaisePropertyChanged(() => CongratulationsXPViewModelList);
            }
        }

        public bool IsCreativeAllowed
        {
            get
            {
                LessonDefinition currentLessonDefinition = userState.GetCurrentLessonDefinition();
                // True only when the definition allows creative mode and progress data does not
                // yet record the creative lesson for that definition id as completed.
                if (currentLessonDefinition.IsCreativeModeAllowed &&
                    !userProgressData.IsCreativeLessonCompleted(currentLessonDefinition.Id))
                {
                    return true;
                }

                return false;
            }
        }

        public string LessonName
        {
            get
            {
                LessonDefinition lessonDefinition = userState.GetCurrentLessonDefinition();
                if (lessonDefinition != null)
                {
                    return lessonDefinition.Name;
                }

                return string.Empty;
            }
        }

        public string ShareText
        {
            get
            {
                // Lower-cased lesson name plus an exclamation mark, so Paper Boat becomes paper
                // boat!; it assumes a current definition with a non-null name.
                return userState.GetCurrentLessonDefinition().Name.ToLower() + "!";
            }
        }

        public string ShareUrl
        {
            get
            {
                // A null or empty configured app url is returned as an empty string.
                if (!string.IsNullOrEmpty(appConfigurationData.ApplicationConfiguration.AppUrl))
                {
                    return appConfigurationData.ApplicationConfiguration.AppUrl;
                }
                return string.Empty;
            }
        }

        public string CustomFinishText
        {
            get
            {
                // Title checks this first; when there is no current lesson version this returns
                // empty, which Title treats as having no custom text.
                var lesson = userState.GetCurrentLesson();
                if (lesson != null)
                {
                    return lesson.CustomFinishText;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// CongratulationViewModel.Prepare calls this with the navigation parameters; it only
        /// stores them.
        /// </summary>
        public void Init(string photoPath, string videoPath, EResourceType resourceType, string description)
        {
            PhotoPath = photoPath;
            VideoPath = videoPath;
            ResourceType = resourceType;
            Description = description;
        }

        public async Task<UserProject> PublishUserProject(byte[] imageData, string description)
        {
            // Sends the image data and description for the current user group, lesson definition
            // and lesson version. Only an Error of 0 counts as success: the DTO is mapped to a
            // UserProject through the static AutoMapper Mapper and returned. Any other error code
            // is logged, and null is returned.
            ResponsePublishUserProject response = await userProjectService.PublishUserProject(userState.UserGroupId, userState.CurrentLessonDefinitionId, userState.CurrentLessonId,
                                                       imageData, description);

            if (response.Error == 0)
            {
                UserProject userProject =
                    Mapper.Map<UserProjectDto, UserProject>(
                        response.UserProject);

                // Without image data, the mapped project is still returned but is not added to the
                // local project data.
                if (imageData != null)
                {
                    userProjectsData.AddUserProject(userProject);
                }

                return userProject;
            }
            else
            {
                logger.Error(string.Format("PublishUserProject error - lesosn definition id: {0}, error: {1}", userState.CurrentLessonDefinitionId, response.Error));
            }

            return null;
        }

        public async Task<UserProject> PublishUserProjectVideo(byte[] thumbData, byte[] videoData, string description)
        {
            // Video counterpart of PublishUserProject: it sends thumbnail and video data and
            // treats Error 0 as success. It stores the mapped project locally only when video data
            // is present, and it logs the error and returns null for any other code.
            ResponsePublishUserProject response = await userProjectService.PublishUserProjectVideo(userState.UserGroupId, userState.CurrentLessonDefinitionId,
                                                       userState.CurrentLessonId, thumbData, videoData, description);

            if (response.Error == 0)
            {
                UserProject userProject = Mapper.Map<UserProjectDto, UserProject>(response.UserProject);
                if (videoData != null)
                {
                    userProjectsData.AddUserProject(userProject);
                }

                return userProject;
            }
            else
            {
                logger.Error(string.Format("PublishUserProjectVideo error - lesosn definition id: {0}, error: {1}", userState.CurrentLessonDefinitionId, response.Error));
            }

            return null;
        }

        public async Task<bool> CompleteLesson()
        {
            // Offline mode returns true at once, with no statistics report, server call or
            // progress update.
            if (dataModeManager.IsOfflineMode)
                return true;

            ResponseCompleteLesson response = null;
            LessonDefinition lessonDefinition = userState.GetCurrentLessonDefinition();
            string lessonVersionId = userState.CurrentLessonId;

            // The statistics report runs on a thread-pool task and is awaited, so completion is
            // sent to the lesson service only after it finishes.
            await Task.Run(() => { return statisticsManager.ReportCompleteLesson(); });

            response = await lessonService.CompleteLesson(lessonDefinition.Id);

            // Unlike the publish methods, only -1 counts as failure; any other code updates
            // progress and returns true.
            if (response.Error != -1)
            {
                // XP points are applied first; then the lesson is marked completed, together with
                // the server's new current lesson definitions and course id.
                userProgressData.UpdateXpPoints(response.UpdatedXpGroupsPoints);
                userProgressData.UpdateLessonCompleted(lessonDefinition.Id, response.NewCurrentLessonDefinitions, response.CourseId);

                return true;
            }
            else
            {
                logger.Error(String.Format("CompleteLesson failed - Id: {0}, Error: {1}",
                                           lessonDefinition.Id,
                                           response.Error));
            }

            return false;
        }

        public void LoadSkills()
        {
            // Builds the XP items for the current lesson from its XpPoints dictionary, then
            // mirrors them into CongratulationsXPViewModel items. If progress data already records
            // the lesson as completed, both lists are set to empty. The output therefore depends
            // on the completion state at the moment of the call.
            List<XpData> xpDataList = new List<XpData>();
            List<CongratulationsXPViewModel> congratulationsXPs = new List<CongratulationsXPViewModel>();
            LessonDefinition lessonDefinition = userState.GetCurrentLessonDefinition();
            // With no definition or no XpPoints, the method returns early and leaves both lists
            // and their bindings as they were.
            if (lessonDefinition == null || lessonDefinition.XpPoints == null)
                return;

            if(!userProgressData.IsLessonCompleted(lessonDefinition.Id))
            {
                // For example, XpPoints of a: 2, b: 0 and c: 5, where only a has a configured
                // XpGroup, gives one item a with Total X2. b is skipped because its value is not
                // positive, and c because no group matches it.
                foreach (KeyValuePair<string, int> keyValuePair in lessonDefinition.XpPoints)
                {
                    XpData xpItem = new XpData();
                    xpItem.Id = keyValuePair.Key;
                    xpItem.Total = "X" + keyValuePair.Value.ToString();
                    if (keyValuePair.Value > 0)
                    {
                        // Groups are looked up by id among the configured XP groups, and the first
                        // match wins.
                        XpGroup xpGroup = appConfigurationData.XpGroups.FirstOrDefault(p => p.Id == xpItem.Id);
                        if (xpGroup != null)
                        {
                            xpItem.Name = xpGroup.Name;
                            xpItem.Image = xpGroup.Image;
                            xpItem.Color = xpGroup.Color;
                            xpItem.Image.Url = xpItem.Image.Url;
                            xpDataList.Add(xpItem);
                        }
                    }
                }
            }

            EarnXP = xpDataList;
            foreach (var item in xpDataList)
            {
                // Only Total, Color and Image are carried over; Name and Id stay on the XpData
                // items in EarnXP.
                congratulationsXPs.Add(new CongratulationsXPViewModel()
                {
                    Total = item.Total,
                    Color = item.Color,
                    Image = item.Image
                });
            }


            CongratulationsXPViewModelList = congratulationsXPs;
        }

        public void Continue()
        {
            // Both user-state flags are set before navigating. Empty lessons go to the projects
            // list, and every other type goes to the main screen.
            userState.HasCompletedLesson = true;
            userState.HasSkippedLesson = PublishProjectSkip;

            if (CurrentLessonType == ELessonType.Empty)
            {
                navigationService.Navigate<ProjectsListScreenViewModel>();
            }
            else
            {
                navigationService.Navigate<MainScreenViewModel>();
            }
        }
    }

    /// <summary>
    /// Navigation parameter that carries the photo or video paths, resource type and description
    /// into CongratulationViewModel.Prepare.
    /// </summary>
    public class CongratulationViewModelParams
    {
        public string PhotoPath { get; set; }

        public string VideoPath { get; set; }

        public EResourceType ResourceType { get; set; }

        public string Description { get; set; }
    }

    /// <summary>
    /// Wraps a CongratulationScreenViewModel built directly with new from this model's injected
    /// services. The inner model is therefore not resolved from the container, and it gets the same
    /// service instances as this model.
    /// </summary>
    public class CongratulationViewModel : TranslatableViewModel<CongratulationViewModelParams>
    {
        public CongratulationScreenViewModel CongratulationsViewModel { get; set; }

        public CongratulationViewModel(ILogger logger,
                                       IMvxNavigationService navigationService,
                                       IUserState userState,
                                       IUserProjectsService userProjectService,
                                       IUserData userData,
                                       ILessonsService lessonService,
                                       IStatisticsManager statisticsManager,
                                       IUserProjectsData userProjectsData,
                                       IAppConfigurationData appConfigurationData,
                                       IUserProgressData userProgressData,
                                       IDataModeManager dataModeManager)
        {
            CongratulationsViewModel = new CongratulationScreenViewModel(navigationService,
                                                                         logger,
                                                                         userState,
                                                                         userProjectService,
                                                                         userData,
                                                                         lessonService,
                                                                         statisticsManager,
                                                                         userProjectsData,
                                                                         appConfigurationData,
                                                                         userProgressData,
                                                                         dataModeManager);
        }

        public override void Prepare(CongratulationViewModelParams parameter)
        {
            // MvvmCross passes the navigation parameter to Prepare during navigation, and the
            // values go straight to the inner model's Init.
            CongratulationsViewModel.Init(parameter.PhotoPath, parameter.VideoPath, parameter.ResourceType, parameter.Description);
        }
    }
}
//end of namespace
