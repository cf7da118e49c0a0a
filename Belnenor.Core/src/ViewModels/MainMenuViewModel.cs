/*
 * Runs the main menu screen. The constructor builds a user question view model and the menu item
 * list, and the item list works out each item's availability at that point. OpenItem sends a
 * tapped item to the right action by its type: the course tree, one course, one project, or a web
 * page. Each action records an analytics event. Course and project loads catch their exceptions
 * and log them. They return false so the caller can tell a failed open from a successful one.
 */
using MvvmCross.Navigation;
using Belnenor.Common;
using Belnenor.Services.Managers;
using Belnenor.Core.Data;
using System;
using System.Threading.Tasks;
using MvvmCross.Plugin.WebBrowser;
using Belnenor.Models;
using Belnenor.DataApi.Services;

namespace Belnenor.Core.ViewModels
{
    public class MainMenuViewModel : TranslatableViewModel
    {
        private readonly ILogger logger;
        private readonly IUserData userData;
        private readonly IUserState userState;
        private readonly ICoursesData coursesData;
        private readonly ILessonManager lessonManager;
        private readonly ICourseManager coursesManager;
        private readonly IMvxWebBrowserTask webBrowserTask;
        private readonly IMvxNavigationService navigationService;
        private readonly IAppConfigurationData appConfigurationData;
        private readonly IUserQuestionsService userQuestionsService;
        private readonly IAnalyticsServices analyticsServices;
        public UserQuestionViewModel UserQuestionViewModel { get; set; }

        public MainMenuItemsViewModel ItemsViewModel { get; set; }

        public MainMenuViewModel(
            ILogger logger,
            IUserData userData,
            IUserQuestionsService userQuestionsService,
            IUserState userState,
            IAppConfigurationData appConfigurationData,
            IAnalyticsServices analyticsServices,
            IAppData appData,
            IMvxNavigationService navigationService,
            ILessonManager lessonManager,
            ICoursesData coursesData,
            ICourseManager coursesManager,
            IMvxWebBrowserTask webBrowserTask,
            IDataModeManager dataModeManager)
        {
            this.logger = logger;
            this.userData = userData;
            this.userState = userState;
            this.coursesData = coursesData;
            this.lessonManager = lessonManager;
            this.coursesManager = coursesManager;
            this.webBrowserTask = webBrowserTask;
            this.navigationService = navigationService;
            this.appConfigurationData = appConfigurationData;
            this.userQuestionsService = userQuestionsService;
            this.analyticsServices = analyticsServices;

            // Both child view models are built eagerly, so menu availability reflects the data
            // mode at the moment this view model is created.
            UserQuestionViewModel = new UserQuestionViewModel(logger, userData, userState, userQuestionsService);
            ItemsViewModel = new MainMenuItemsViewModel(appData, dataModeManager);
        }

        public int ItemsCount
        {
            get
            {
                return ItemsViewModel.ItemsCount;
            }
        }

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

        public async Task<bool> OpenItem(MainMenuItemViewModel viewModel)
        {
            // Shop items and any other unlisted types do nothing and return true. Courses and Url
            // items also return true straight away. Only Course and Project items return the
            // result of their load.
            switch (viewModel.Type)
            {
                case EMainMenuItemType.Courses:
                    ShowMainCourses(viewModel.Data);
                    break;
                case EMainMenuItemType.Course:
                    return await ShowCourse(viewModel.Data);
                case EMainMenuItemType.Project:
                    return await ShowProject(viewModel.Data);
                case EMainMenuItemType.Url:
                    ShowUrl(viewModel.Data);
                    break;
            }

            return true;
        }

        private void ShowMainCourses(string topLevel)
        {
            analyticsServices.TrackEvent("Main Screen - Open courses");
            // The item's Data becomes the top filter. MainCoursesViewModel.Prepare clears the
            // shared level filter when this differs from the last top filter. The navigation task
            // is not awaited.
            _ = navigationService.Navigate<MainCoursesViewModel, MainCoursesViewModelParams>(new MainCoursesViewModelParams { TopNavigationFilter = topLevel });
        }

        private async Task<bool> ShowProject(string lessonDefinitionId)
        {
            try
            {
                analyticsServices.TrackEvent("Main Screen - Open Project");
                // The lesson must load before the lesson screen opens. A failed load returns false
                // and does not navigate.
                if (await lessonManager.LoadLesson(false, lessonDefinitionId))
                {
                    await navigationService.Navigate<LessonsV2.LessonViewModel, LessonsV2.LessonViewModelParams>(new LessonsV2.LessonViewModelParams { LessonDefinitionId = lessonDefinitionId });
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                // The error is logged and false is returned, which gives the caller the same
                // result as a failed load.
                logger.Error(ex);
                return false;
            }
        }

        private async Task<bool> ShowCourse(string courseId)
        {
            try
            {
                analyticsServices.TrackEvent("Main Screen - Open Course");
                // This follows the same load-then-choose-map-type path as
                // MainCoursesViewModel.OpenCourse and adds exception handling.
                if (await coursesManager.LoadCourse(courseId))
                {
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
            catch (Exception ex)
            {
                logger.Error(ex);
                return false;
            }
        }

        private void ShowUrl(string url)
        {
            analyticsServices.TrackEvent("Main Screen - Open Url");
            // Data is passed to the browser unchanged as the page address.
            webBrowserTask.ShowWebPage(url);
        }
    }
}
