/*
 * Home screen view model whose properties are computed on every read from user data, user state,
 * course data and app configuration; only the transition image path is stored in the view model
 * itself. The setter methods write the current course, lesson and lesson definition ids into the
 * shared user state, and later reads such as CurrentCourseName, IsAllowPurchaseButton and
 * GetActiveLessonType depend on those values. Opening a course, project or intro lesson first
 * loads it through the course or lesson manager and navigates only when that load reports success.
 * Two purchase helpers map a course id to its product code and a product code back to a course,
 * recording the purchase.
 */
using MvvmCross.Navigation;
using Belnenor.Common;
using Belnenor.Services.Managers;
using Belnenor.Core.Data;
using Belnenor.Models;
using System;
using System.Threading.Tasks;
using Belnenor.Core.ViewModels.LessonsV2;

namespace Belnenor.Core.ViewModels
{
    /// <summary>
    /// Has no members; only its type is used.
    /// </summary>
    public class RecordViewModel : TranslatableViewModel { }

    /// <summary>
    /// Home screen state: current course and lesson, purchase details, kit suggestions and
    /// navigation to the other screens.
    /// </summary>
    public class MainScreenViewModel : TranslatableViewModel
    {
        /// <summary>
        /// Readonly, so each field keeps the instance injected by the constructor for the life of
        /// the view model.
        /// </summary>
        private readonly IMvxNavigationService navigationService;
        private readonly IConfigurationProvider configProvider;
        private readonly IAppConfigurationData appConfigurationData;
        private readonly IUserState userState;
        private readonly IUserProjectsData userProjectsData;
        private readonly ICoursesData coursesData;
        private readonly IUserData userData;
        private readonly IFileHelper fileHelper;
        private readonly IKitSuggestionManager kitSuggestionManager;
        private readonly ICourseManager courseManager;
        private readonly ILessonManager lessonManager;
        private readonly IAppData appData;
        private readonly ILogger logger;
        /// <summary>
        /// Holds the path resolved by the TransitionImageUrl setter; it stays null until that
        /// setter first runs.
        /// </summary>
        private string transitionImageUrl;

        /// <summary>
        /// Only stores its arguments and reads no data, so every property below queries its source
        /// at the moment it is read.
        /// </summary>
        public MainScreenViewModel(
            IMvxNavigationService navigationService,
            IConfigurationProvider configProvider,
            IUserState userState,
            ICoursesData coursesData,
            IUserData userData,
            IFileHelper fileHelper,
            IUserProjectsData userProjectsData,
            IAppData appData,
            IAppConfigurationData appConfigurationData,
            IKitSuggestionManager kitSuggestionManager,
            ICourseManager courseManager,
            ILessonManager lessonManager,
            ILogger logger)
        {
            
            this.userData = userData;
            this.userState = userState;
            this.fileHelper = fileHelper;
            this.appData = appData;
            this.coursesData = coursesData;
            this.navigationService = navigationService;
            this.userProjectsData = userProjectsData;
            this.configProvider = configProvider;
            this.appConfigurationData = appConfigurationData;
            this.kitSuggestionManager = kitSuggestionManager;
            this.courseManager = courseManager;
            this.lessonManager = lessonManager;
            this.logger = logger;
        }

        /// <summary>
        /// The user is fetched from user data on every access; nothing is cached between reads.
        /// </summary>
        public string UserImageUrl
        {
            get
            {
                var user = userData.GetUser();
                // Throws if no user is stored; no null check is made here.
                return user.Image;
            }
        }

        /// <summary>
        /// Like UserImageUrl, this dereferences the stored user without a null check.
        /// </summary>
        public bool AllowPushNotifications
        {
            get
            {
                var user = userData.GetUser();
                // Push notifications are offered only to administrators.
                return user.UserType == EUserType.Administrator;
            }
        }

        /// <summary>
        /// Reads straight from the shared user state, so values written by SetCurrentCourse or
        /// ClearCurrentCourse show up on the next read.
        /// </summary>
        public string CurrentCourseId
        {
            get { return userState.CurrentCourseId; }
        }

        public string CurrentCourseName
        {
            get
            {
                // A non-empty alternative name wins: a course with AlternativeName "" and Name
                // "Math" yields "Math". When the lookup returns null, for example after
                // ClearCurrentCourse, the result is empty.
                var course = coursesData.GetCourseById(CurrentCourseId);
                if (course != null)
                {
                    if (!string.IsNullOrEmpty(course.AlternativeName))
                    {
                        return course.AlternativeName;
                    }
                    return course.Name;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// An empty or null configured title gives an empty string. Unlike IsSideMenuAvailable,
        /// this assumes ApplicationConfiguration is set.
        /// </summary>
        public string ApplicationTitle
        {
            get
            {
                if (!string.IsNullOrEmpty(appConfigurationData.ApplicationConfiguration.ApplicationTitle))
                {
                    return appConfigurationData.ApplicationConfiguration.ApplicationTitle;
                }

                return string.Empty;
            }
        }

        /// <summary>
        /// A null data source or a null list is logged as a warning and reported as not single.
        /// Exactly one course gives true; zero or several give false.
        /// </summary>
        public bool IsSingleCourse
        {
            get
            {
                if (coursesData == null)
                {
                    logger.Warn("coursesData is null");
                    return false;
                }

                var courses = coursesData.GetCoursesList();
                if (courses == null)
                {
                    logger.Warn("courses is null");
                    return false;
                }

                return courses.Count == 1;
            }
        }

        public bool IsSideMenuAvailable
        {
            get
            {
                // With no configuration, the side menu stays shown.
                if (appConfigurationData.ApplicationConfiguration == null)
                {
                    return true;
                }

                return appConfigurationData.ApplicationConfiguration.IsGalleryMenuAvailable;
            }
        }

        public bool IsMainMenuAvailable
        {
            get
            {
                return appData.IsMainMenuAvailable;
            }
        }

        public bool IsAllowPurchaseButton
        {
            get
            {
                var course = coursesData.GetCourseById(userState.CurrentCourseId);
                // Uses the same course lookup as PurchaseCourseKitUrl, so both properties agree on
                // whether a purchase URL exists.
                return course != null && !string.IsNullOrEmpty(course.PurchaseKitUrl);
            }
        }

        public string PurchaseCourseKitUrl
        {
            get
            {
                // Only a course that cannot be found gives empty; a found course with no URL
                // returns its PurchaseKitUrl as it is, null included.
                var course = coursesData.GetCourseById(userState.CurrentCourseId);
                if (course != null)
                {
                    return course.PurchaseKitUrl;
                }

                return string.Empty;
            }
        }

        public ELessonType CurrentLessonDefinitionType
        {
            get
            {
                var lessonDefinition = userState.GetCurrentLessonDefinition();
                // Throws when there is no current lesson definition.
                return lessonDefinition.Type;
            }
        }

        /// <summary>
        /// Unlike CurrentLessonDefinitionType, this returns a missing definition as null instead of
        /// dereferencing it.
        /// </summary>
        public LessonDefinition CurrentLessonDefinition
        {
            get
            {
                return userState.GetCurrentLessonDefinition();
            }
        }

        public string TransitionImageUrl
        {
            get { return transitionImageUrl; }
            set
            {
                // The value stored is the resolved path, not the name passed in, so reading the
                // property back returns the path.
                transitionImageUrl = fileHelper.PathResolverByName(value);
                // Raised after the resolved path is stored, so listeners read the path rather than
                // the name.
                RaisePropertyChanged(() => TransitionImageUrl);
            }
        }

        public int NewProjectsNumber
        {
            get { return userProjectsData.NewProjectsNumber; }
        }

        public string FirstCourseId
        {
            get
            {
                // A null list and an empty list are handled the same way.
                var courses = coursesData.GetCoursesList();
                if (courses != null && courses.Count > 0)
                {
                    // The first course in list order, or empty when there are none.
                    return courses[0].Id;
                }

                return string.Empty;
            }
        }


        /// <summary>
        /// A null course data or a null map throws here rather than returning a type.
        /// </summary>
        public Type GetCurrentCourseMapType()
        {
            // The map's runtime type tells the caller which map screen to show.
            return userState.GetCurrentCourseData().CourseMap.GetType();
        }

        public EActiveLessonType GetActiveLessonType()
        {
            // This check runs first so that CurrentLessonDefinitionType, which dereferences the
            // definition, is read only when an id is set.
            if (userState.CurrentLessonDefinitionId == null)
            {
                // not knowing how is this posible
                return EActiveLessonType.None;
            }

            // Practice lessons are split into the configured first project and all others; every
            // other lesson type counts as a tutorial.
            if (CurrentLessonDefinitionType == ELessonType.Practice)
            {
                // The current id is compared with the configured one: with both equal to "p1" the
                // result is PracticeFirstProject, and any other practice id gives
                // PracticeOtherProject.
                if (userState.CurrentLessonDefinitionId == appConfigurationData.ApplicationConfiguration.FirstLessonDefinitionId)
                {
                    return EActiveLessonType.PracticeFirstProject;
                }
                else
                {
                    return EActiveLessonType.PracticeOtherProject;
                }
            }
            else
            {
                return EActiveLessonType.Tutorial;
            }
        }

        public Course GetCourseById(string courseId)
        {
            return coursesData.GetCourseById(courseId);
        }

        public void SetCurrentCourse(string courseId)
        {
            // Stored without validation; the current-course properties above resolve it on their
            // next read.
            userState.CurrentCourseId = courseId;
        }

        public void ClearCurrentCourse()
        {
            // The empty string, not null, is what clears the course.
            userState.CurrentCourseId = string.Empty;
        }

        /// <summary>
        /// Only the lesson id is cleared; CurrentLessonDefinitionId stays, so GetActiveLessonType
        /// still reports the same kind of lesson.
        /// </summary>
        public void ClearCurrentLessonVersion()
        {
            userState.CurrentLessonId = string.Empty;
        }

        public void SetCurrentLessonDefinitionId(string lessonDefinitionId)
        {
            // Stored as given; a null id makes GetActiveLessonType return None.
            userState.CurrentLessonDefinitionId = lessonDefinitionId;
        }

        public KitSuggestion GetCurrentLessonKitSuggestion()
        {
            return kitSuggestionManager.GetCurrentLessonKitSuggestion();
        }

        public KitSuggestion GetAppKitSuggestion()
        {
            return kitSuggestionManager.GetAppKitSuggestion();
        }

        public KitSuggestion GetCourseKitSuggestion()
        {
            return kitSuggestionManager.GetCourseKitSuggestion();
        }

        public bool IsIntroLessonCompleted()
        {
            return lessonManager.IsIntroLessonCompleted();
        }

        public void ShowMainCourses()
        {
            // The returned task is discarded, so a navigation failure is not observed by this
            // method.
            _ = navigationService.Navigate<MainCoursesViewModel>();
        }

        public void ShowMainMenu()
        {
            _ = navigationService.Navigate<MainMenuViewModel>();
        }

        public void ShowUserProject(string userProjectId)
        {
            // The id is passed through in the parameters without any check here.
            _ = navigationService.Navigate<UserProjectViewModel, UserProjectViewModelParams>(new UserProjectViewModelParams { UserProjectId = userProjectId });
        }

        public void ShowProject(string projectToOpen)
        {
            // Blocks the calling thread until the load finishes; Task.Run keeps the load's
            // continuations off that thread, so waiting here does not deadlock on it.
            bool success = Task.Run(() => LoadInitialLesson(false, projectToOpen)).Result;
            // On a failed load nothing happens and, since the method returns void, the caller is
            // not told.
            if (success)
            {
                _ = navigationService.Navigate<LessonViewModel, LessonViewModelParams>(new LessonViewModelParams { LessonDefinitionId = projectToOpen });
            }
        }

        public async Task<bool> OpenLesson(string courseId)
        {
            // A failed load returns false without navigating. On success the course's MapType
            // picks the screen: Lessons opens the default map collection and any other value opens
            // the dynamic one.
            if (await courseManager.LoadCourse(courseId))
            {
                // Relies on the course existing after a successful load; a null course throws
                // here.
                if (coursesData.GetCourseById(courseId).MapType == ECourseMapType.Lessons)
                {
                    await navigationService.Navigate<DefaultCourseMapCollectionViewModel>(null);
                }
                else
                {
                    await navigationService.Navigate<DynamicCourseMapCollectionViewModel>(null);
                }
                return true;
            }

            return false;
        }

        public async Task OpenIntroLesson()
        {
            // True loads the intro lesson, whose id is then taken from the user state for
            // navigation.
            bool success = await lessonManager.LoadLesson(true);
            // A failed load leaves the current screen in place, and the method gives no result to
            // report it.
            if (success)
            {
                await navigationService.Navigate<LessonViewModel, LessonViewModelParams>(new LessonViewModelParams { LessonDefinitionId = userState.CurrentLessonDefinitionId });
            }
        }

        /// <summary>
        /// The empty id default applies to the intro lesson, where no specific definition is
        /// chosen.
        /// </summary>
        public async Task<bool> LoadInitialLesson(bool isIntroLesson = true, string lessonDefinitionId = "")
        {
            // Passes both arguments straight to the lesson manager; ShowProject calls this with
            // false and a project id.
            return await lessonManager.LoadLesson(isIntroLesson, lessonDefinitionId);
        }

        public async Task<bool> LoadCourse(string courseId)
        {
            // Only loads the course; unlike OpenLesson, it does not navigate afterwards.
            return await courseManager.LoadCourse(courseId);
        }

        public async Task<bool> OpenCourseWithAccessCode(string courseId, string code)
        {
            return await courseManager.OpenCourseWithAccessCode(courseId, code);
        }

        public string GetCourseProductId(string courseId)
        {
            var course = coursesData.GetCourseById(courseId);
            // A missing course or missing access data gives an empty product code instead of
            // throwing.
            if (course != null && course.AccessData != null)
            {
                return course.AccessData.ProductCode;
            }

            return string.Empty;
        }

        public string PurchaseCourseByProductId(string productId)
        {
            // Records the purchase locally and returns the course id; an unknown product id
            // records nothing and returns empty.
            var course = coursesData.GetCourseByProductId(productId);
            if (course != null)
            {
                // The purchase is added to user data before the course id is returned, so the
                // caller gets the id only after it has been recorded.
                userData.AddPurchasedCourse(course.Id);
                return course.Id;
            }

            return string.Empty;
        }
    }
}
