/*
 * Builds a screen that walks a tree of course navigation entries. Load reads the course list and
 * the navigation tree from coursesData. It wraps each non-null entry in a NavigationItemViewModel,
 * joined to its course by id, and may add a shop banner. The current level is the static
 * navigationFilter, which holds the id of the parent whose children are shown. Items lists the
 * entries whose ParentId equals it. Filter moves down a level and FilterByTopLevel moves back up;
 * both refresh the bound properties and log an analytics event. Load falls back to the top filter
 * that Prepare stored.
 */
using MvvmCross.Navigation;
using Belnenor.Common;
using Belnenor.Services.Managers;
using Belnenor.Core.Data;
using Belnenor.Models;
using System.Linq;
using System.Collections.Generic;
using System;
using System.Threading.Tasks;

namespace Belnenor.Core.ViewModels
{
    public class MainCoursesViewModel : TranslatableViewModel<MainCoursesViewModelParams>
    {
        private readonly IMvxNavigationService navigationService;
        private readonly IConfigurationProvider configProvider;
        private readonly IAppConfigurationData appConfigurationData;
        private readonly ICourseManager courseManager;
        private readonly IDataModeManager dataModeManager;
        private readonly IKitSuggestionManager kitSuggestionManager;
        private readonly IUserSettingsProvider userSettings;
        private readonly IAnalyticsServices analyticsServices;
        private readonly ICoursesData coursesData;
        private readonly IUserData userData;
        private readonly IAppData appData;
        private readonly ILogger logger;
        private List<Course> courses;
        private DefaultCourseNavigation navigationItems;
        private List<NavigationItemViewModel> navigationViewModels;
        private ShopBannerViewModel shopBannerViewModel;
        /// <summary>
        /// Static, so every instance shares this value and it outlives the screen that set it. An
        /// empty string means the root level.
        /// </summary>
        private static string navigationFilter = string.Empty;
        /// <summary>
        /// Also static. Prepare compares it with the incoming parameter before overwriting it, so
        /// it always holds the top filter of the previous Prepare call.
        /// </summary>
        public static string TopNavigationFilter { get; set; }

        public MainCoursesViewModel(
            IMvxNavigationService navigationService,
            IAnalyticsServices analyticsServices,
            IAppConfigurationData appConfigurationData,
            ICoursesData coursesData,
            IUserSettingsProvider userSettings,
            IUserData userData,
            IAppData appData,
            ILogger logger,
            IConfigurationProvider configProvider,
            ICourseManager courseManager,
            IDataModeManager dataModeManager,
            IKitSuggestionManager kitSuggestionManager)
        {
            this.appConfigurationData = appConfigurationData;
            this.navigationService = navigationService;
            this.coursesData = coursesData;
            this.userSettings = userSettings;
            this.userData = userData;
            this.configProvider = configProvider;
            this.courseManager = courseManager;
            this.dataModeManager = dataModeManager;
            this.kitSuggestionManager = kitSuggestionManager;
            this.analyticsServices = analyticsServices;
            this.appData = appData;
            this.logger = logger;
            this.navigationViewModels = new List<NavigationItemViewModel>();
        }

        /// <summary>
        /// Stores the top filter; Load applies it when no filter is set. A top filter other than the
        /// last one clears the filter an earlier instance left, so the list opens at the new top.
        /// </summary>
        public override void Prepare(MainCoursesViewModelParams parameter)
        {
            // On the first call the stored value is null. A non-null parameter therefore clears
            // the filter, while a null parameter counts as equal and keeps whatever filter was
            // there.
            if (TopNavigationFilter != parameter.TopNavigationFilter)
            {
                navigationFilter = string.Empty;
            }
            TopNavigationFilter = parameter.TopNavigationFilter;
        }
        
        public void Load()
        {
            // Records the last stage reached, from 0 to 5, so the error log shows where Load
            // failed.
            int state = 0;
            try
            {
                courses = coursesData.GetCoursesList();

                state = 1;
                navigationItems = coursesData.CoursesNavigation;

                // The list is rebuilt on every Load, so calling Load again replaces the entries
                // instead of adding duplicates.
                navigationViewModels = new List<NavigationItemViewModel>();

                if (navigationItems != null && navigationItems.Items != null)
                {
                    state = 2;
                    foreach (var navigationItem in navigationItems.Items)
                    {
                        // The course stays null when the entry has no CourseId or no course has
                        // that id, and the entry is still added.
                        Course course = null;
                        if (navigationItem != null)
                        {
                            if (!string.IsNullOrEmpty(navigationItem.CourseId))
                            {
                                course = courses.FirstOrDefault(p => p.Id == navigationItem.CourseId);
                            }

                            // Items matches ParentId with ==, and null never equals the empty root
                            // filter. Without this step, root entries with a null ParentId would
                            // never be listed.
                            if (navigationItem.ParentId == null)
                            {
                                navigationItem.ParentId = string.Empty;
                            }

                            navigationViewModels.Add(new NavigationItemViewModel(navigationItem, course, userData, userSettings, coursesData, dataModeManager));
                        }
                    }

                    // IsShopBannerEnabled counts navigationViewModels, so it has to run after the
                    // loop has filled the list.
                    state = 3;
                    if (IsShopBannerEnabled())
                    {
                        shopBannerViewModel = new ShopBannerViewModel(appConfigurationData);
                    }
                }

                // A filter left by an earlier instance with the same top filter is kept, because
                // navigationFilter is static.
                if (string.IsNullOrEmpty(NavigationFilter))
                {
                    // A null top filter falls back to the empty string, which opens the root
                    // level.
                    NavigationFilter = TopNavigationFilter ?? string.Empty;
                }

                state = 4;
                RaisePropertyChanged(() => ApplicationTitle);
                RaisePropertyChanged(() => Items);
                RaisePropertyChanged(() => IsSingleItem);
                RaisePropertyChanged(() => ItemsCount);

                state = 5;
                ReportAnalytics();
            }
            catch (Exception ex)
            {
                // The log line holds the stage, whether courses is null and whether the navigation
                // tree is null, followed by the exception. The exception is then passed on to the
                // caller.
                logger.Error(state + " - " + (courses == null) + " - " + (navigationItems == null) + " - " + ex);
                throw ex;
            }
        }

        public void Close()
        {
            // The close task is discarded rather than awaited, so Close returns before navigation
            // finishes.
            _ = navigationService.Close(this);
        }

        public bool IsMainMenuAvailable
        {
            get
            {
                return appData.IsMainMenuAvailable;
            }
        }

        public string NavigationFilter
        {
            get
            {
                return navigationFilter;
            }
            set
            {
                navigationFilter = value;
            }
        }

        public bool IsTopLevel
        {
            get
            {
                // Both the root and the top filter count as top level. For example, with top
                // filter "A" and current filter "A", this returns true even though A's children
                // are shown.
                return NavigationFilter == string.Empty || NavigationFilter == TopNavigationFilter;
            }
        }

        public string ApplicationTitle
        {
            get
            {
                // At the root the configured application title is shown. At any other level the
                // TopTitle of the entry whose Id equals the filter is shown. If neither exists,
                // the result is empty.
                if (navigationFilter == string.Empty)
                {
                    if (!string.IsNullOrEmpty(appConfigurationData.ApplicationConfiguration.ApplicationTitle))
                    {
                        return appConfigurationData.ApplicationConfiguration.ApplicationTitle;
                    }
                }
                else
                {
                    var item = CurrentNavigationItem;
                    if (item != null)
                    {
                        return item.TopTitle;
                    }
                }

                return string.Empty;
            }
        }

        public NavigationItemViewModel CurrentNavigationItem
        {
            get
            {
                return navigationViewModels.FirstOrDefault(p => p.Id == navigationFilter);
            }
        }

        public bool IsSingleItem
        {
            get
            {
                // Counts the entries of every level, not only those visible at the current filter;
                // ItemsCount below does the same.
                return navigationViewModels.Count == 1;
            }
        }

        public List<Object> Items
        {
            get
            {
                // The entries are cast to object so the shop banner, which is a different type,
                // can go into the same list.
                var list = navigationViewModels.Where(p => p.ParentId == navigationFilter).Cast<Object>().ToList();

                // The banner goes only into the root list and only when it holds more than one
                // entry. BannerOrder is an index into that list: with 3 items and order 1, the
                // banner becomes the second entry. An order above the count puts it last.
                if (string.IsNullOrEmpty(navigationFilter) && list != null && list.Count > 1 && IsShopBannerEnabled())
                {
                    list.Insert(Math.Min(appConfigurationData.ApplicationConfiguration.ShopConfiguration.BannerOrder, list.Count), shopBannerViewModel);
                }

                return list;
            }
        }

        public int ItemsCount { get => navigationViewModels.Count; }

        public Course FirstCourse
        {
            get
            {
                // Expects Load to have produced a non-empty course list.
                return courses[0];
            }
        }

        public async Task<bool> OpenCourse(string courseId)
        {
            // Navigation happens only when LoadCourse succeeds. The course's map type then chooses
            // between the lesson map and the dynamic map. A failed load returns false and does not
            // navigate.
            if (await courseManager.LoadCourse(courseId))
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

        public void Filter(string filter)
        {
            // Every filter value is stored as given. Refreshing Items and ApplicationTitle after
            // the change updates the list and the header together.
            navigationFilter = filter;

            RaisePropertyChanged(() => Items);
            RaisePropertyChanged(() => ApplicationTitle);

            ReportAnalytics();
        }

        private void ReportAnalytics()
        {
            // The root level, or a filter that matches no entry, is reported as "Top" with an
            // empty Id.
            if (navigationFilter == string.Empty || CurrentNavigationItem == null)
            {
                var topPars = new Dictionary<object, object>
                {
                    { "Name", "Top" },
                    { "Id", string.Empty },
                };
                analyticsServices.TrackEvent("Courses - Navigation", topPars);
                return;
            }

            var itemPars = new Dictionary<object, object>
            {
                { "Name", CurrentNavigationItem.TopTitle },
                { "Id", CurrentNavigationItem.Id },
            };
            analyticsServices.TrackEvent("Courses - Navigation", itemPars);
        }

        public bool FilterByTopLevel()
        {
            // Returns true when the caller is already at the top and can leave the screen.
            // Otherwise it steps up one level. For example, with the chain root, A, B and the
            // filter at B, the first call filters to A and returns false, and the next call
            // filters to "" and returns true. With top filter "A", the second call returns true at
            // A without moving.
            if (string.IsNullOrEmpty(navigationFilter) || navigationFilter == TopNavigationFilter)
            {
                return true;
            }

            var currentItem = navigationViewModels.FirstOrDefault(n => n.Id == navigationFilter);
            if (currentItem == null)
            {
                // A filter that matches no entry is treated as top level.
                return true;
            }

            Filter(currentItem.ParentId);

            return string.IsNullOrEmpty(navigationFilter);
        }

        public KitSuggestion GetCourseKitSuggestion()
        {
            return kitSuggestionManager.GetCourseKitSuggestion();
        }

        public async Task<bool> OpenCourseWithAccessCode(string courseId, string code)
        {
            return await courseManager.OpenCourseWithAccessCode(courseId, code);
        }

        private bool IsShopBannerEnabled()
        {
            if (appConfigurationData.ApplicationConfiguration.ShopConfiguration == null)
            {
                return false;
            }

            // The banner needs more than one navigation entry in total and a non-empty banner URL.
            // Any shop configuration without a URL turns it off.
            return navigationViewModels.Count > 1 && !string.IsNullOrEmpty(appConfigurationData.ApplicationConfiguration.ShopConfiguration.BannerUrl);
        }
    }
}
