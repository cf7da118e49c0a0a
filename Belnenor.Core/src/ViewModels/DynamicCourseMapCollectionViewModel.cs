/*
 * Builds the lesson items of a dynamic course map from the current course data, giving each one
 * its position and width on the map image and a set of state flags. The flags come from the user's
 * progress and the data mode. UpdateData refreshes them later on the same items without rebuilding
 * the list. LoadCourseMapItems must run before CourseItems, MapImageUrl or MapHeight is read. The
 * two commands open the course kit page and log an analytics event, or close this view model.
 */
using MvvmCross;
using System.Windows.Input;
using System.Collections.Generic;
using System.Linq;
using Belnenor.Core.ViewModels.LessonsV2;
using Belnenor.Models;
using Belnenor.Services.Managers;
using Belnenor.Common;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using MvvmCross.Navigation;
using Belnenor.Core.Data;
using System;

namespace Belnenor.Core.ViewModels
{
    /// <summary>
    /// Lists the lessons of a dynamic course map, each placed by X, Y and width over a map image.
    /// </summary>
    public class DynamicCourseMapCollectionViewModel : TranslatableViewModel
    {
        private readonly IMvxNavigationService navigationService;
        private readonly IUserState userState;
        private readonly IUserProgressData userProgressData;
        private readonly IFileHelper fileHelper;
        private readonly ICoursesData coursesData;
        private readonly IKitSuggestionManager kitSuggestionManager;
        /// <summary>
        /// Offline mode changes the rules: nothing is locked, and an item opens only when its
        /// project is stored for offline use.
        /// </summary>
        private readonly IDataModeManager dataModeManager;

        /// <summary>
        /// The getter hands out a new list of base items on every read, so changes to the returned
        /// list never reach the stored items, and the setter ignores values.
        /// </summary>
        public List<DynamicCourseMapItemBaseViewModel> CourseItems
        {
            get
            {
                // Throws before LoadCourseMapItems has run, as the stored list is still null.
                return new List<DynamicCourseMapItemBaseViewModel>(courseMapItems);
            }
            set
            {

            }
        }

        /// <summary>
        /// The getter of CourseItems copies only this list; the item objects stay shared, so flag
        /// changes from UpdateData also show on items already handed out.
        /// </summary>
        private List<DynamicCourseMapItemViewModel> courseMapItems = null;
        
        /// <summary>
        /// Set on every load that gets past the early return, and read by MapImageUrl and
        /// MapHeight.
        /// </summary>
        private DynamicCourseMap courseMap = null;
        
        public DynamicCourseMapCollectionViewModel(IMvxNavigationService navigationService, IUserState userState, IUserProgressData userProgressData, IFileHelper fileHelper, ICoursesData coursesData, IKitSuggestionManager kitSuggestionManager, IDataModeManager dataModeManager)
        {
            this.userState = userState;
            this.fileHelper = fileHelper;
            this.coursesData = coursesData;
            this.userProgressData = userProgressData;
            this.kitSuggestionManager = kitSuggestionManager;
            this.navigationService = navigationService;
            this.dataModeManager = dataModeManager;
        }

        /// <summary>
        /// Runs once while the stored list has items; if a load kept no items (every entry Daisy or
        /// unmatched), the next call builds the list again.
        /// </summary>
        public void LoadCourseMapItems()
        {
            if (courseMapItems != null && courseMapItems.Count > 0)
                return;

            var currentCourse = userState.GetCurrentCourseData();
            // Stays null if the map is not a DynamicCourseMap, which makes MapImageUrl and
            // MapHeight throw.
            courseMap = currentCourse.CourseMap as DynamicCourseMap;
            
            var currentCourseData = userState.GetCurrentCourseData();
            var lessonMapItems = new List<DynamicCourseMapItemViewModel>();
            // A cast is used here, so a map of any other type throws InvalidCastException instead
            // of giving an empty list.
            foreach (var item in ((DynamicCourseMap)currentCourseData.CourseMap).LessonMapItems)
            {
                // Daisy entries and entries with no matching lesson definition are left off the
                // list.
                if(item.MapItemType != EDynamicMapItemType.Daisy && currentCourseData.LessonDefinitions.ContainsKey(item.GetLessonDefinitionId()))
                {
                    // The entry's lesson definition id is the key into the course's definitions;
                    // the check above makes this lookup safe.
                    var lessonDefinition = currentCourseData.LessonDefinitions[item.GetLessonDefinitionId()];

                    // Position and width are copied from the map entry, and the image name becomes
                    // a path through the file helper. TimeToMake is parsed with the invariant
                    // culture, so "00:00:00" sets IsEmptyTimeToMake to true, "00:15:00" sets it to
                    // false, and text that is not a time span throws.
                    var mapItemViewModel = new DynamicCourseMapItemViewModel
                    { 
                        navigationService = navigationService,
                        userState = userState,
                        LessonDefinitionId = lessonDefinition.Id,
                        LessonName = lessonDefinition.Name,
                        LessonMapWidth = item.Width,
                        LessonImageUrl =  fileHelper.PathResolverByName(item.ImageUrl),
                        X = item.X,
                        Y = item.Y,
                        KitId = item.GetKitId(),
                        TimeToMake = lessonDefinition.TimeToMake.TransformTimeToHumanString(GetText("hour"), GetText("hours"), GetText("min"), GetText("sec")),
                        IsEmptyTimeToMake = TimeSpan.Parse(lessonDefinition.TimeToMake, System.Globalization.CultureInfo.InvariantCulture).TotalSeconds == 0,
                        IsOpened = IsItemOpened(currentCourseData, lessonDefinition),
                        IsNotLocked = IsItemNotLocked(currentCourseData, lessonDefinition),
                        NotCompleted = !IsItemCompleted(currentCourseData, lessonDefinition),
                        IsNotNext = !IsItemNext(currentCourseData, lessonDefinition),
                        IsOnlinedMode = !dataModeManager.IsOfflineMode
                    };
                    
                    // Items keep the order of the map entries, with skipped entries simply
                    // missing.
                    lessonMapItems.Add(mapItemViewModel);
                }
            }

            // No change notice is raised here, so a bound view must read CourseItems after this
            // call.
            this.courseMapItems = lessonMapItems;
        }

        /// <summary>
        /// Only the four state flags are recomputed. Position, name, time and the online flag keep
        /// their load-time values, and items whose lesson definition is no longer in the current
        /// course keep their old flags.
        /// </summary>
        public void UpdateData()
        {
            var currentCourse = userState.GetCurrentCourseData();

            if(courseMapItems != null)
            {
                foreach (var item in courseMapItems)
                {
                    if(currentCourse.LessonDefinitions.ContainsKey(item.LessonDefinitionId))
                    {
                        var lessonDefinition = currentCourse.LessonDefinitions[item.LessonDefinitionId];
                        item.IsOpened = IsItemOpened(currentCourse, lessonDefinition);
                        item.IsNotLocked = IsItemNotLocked(currentCourse, lessonDefinition);
                        item.NotCompleted = !IsItemCompleted(currentCourse, lessonDefinition);
                        item.IsNotNext = !IsItemNext(currentCourse, lessonDefinition);
                    }
                }
            }
        }

        /// <summary>
        /// Has the EventHandler signature, so it can be attached to an event to refresh the flags.
        /// </summary>
        private void DataUpdated(object sender, EventArgs e)
        {
            UpdateData();
        }

        /// <summary>
        /// Checks run in order and the first match unlocks the item. For example, online on a
        /// closed map, a lesson that is not a first lesson, not done and not next stays locked.
        /// </summary>
        private bool IsItemNotLocked(CourseData currentCourse, LessonDefinition lessonDefinition)
        {
            if(dataModeManager.IsOfflineMode)
            {
                return true;
            }
                        
            if(!currentCourse.IsClosedMap)
            {
                return true;
            }

            if(currentCourse.CourseMap.GetFirstLessons().Contains(lessonDefinition.Id))
            {
                return true;
            }

            if(userProgressData.IsLessonDone(lessonDefinition.Id))
            {
                return true;
            }

            if(userProgressData.IsLessonNext(currentCourse.CourseId, lessonDefinition.Id))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Online this gives the same answer as IsItemNotLocked. Offline an item can be unlocked
        /// yet closed when its project is not available.
        /// </summary>
        private bool IsItemOpened(CourseData currentCourse, LessonDefinition lessonDefinition)
        {
            if(dataModeManager.IsOfflineMode)
            {
                return dataModeManager.IsOfflineProjectAvailable(lessonDefinition.Id);
            }

            if(!currentCourse.IsClosedMap) 
            {
                return true;
            }

            if(currentCourse.CourseMap.GetFirstLessons().Contains(lessonDefinition.Id))
            {
                return true;
            }

            if(userProgressData.IsLessonDone(lessonDefinition.Id))
            {
                return true;
            }

            if(userProgressData.IsLessonNext(currentCourse.CourseId, lessonDefinition.Id))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Completion comes from IsLessonCompleted, a different query from the IsLessonDone used by
        /// the lock and open checks.
        /// </summary>
        private bool IsItemCompleted(CourseData currentCourse, LessonDefinition lessonDefinition)
        {            
            if(userProgressData.IsLessonCompleted(lessonDefinition.Id))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unlike the default map, first lessons are never marked next here, even when progress
        /// names one.
        /// </summary>
        private bool IsItemNext(CourseData currentCourse,  LessonDefinition lessonDefinition)
        {
            // Open maps have no next lesson, so every item gets IsNotNext set to true.
            if(!currentCourse.IsClosedMap)
            {
                return false;
            }

            if(currentCourse.CourseMap.GetFirstLessons().Contains(lessonDefinition.Id))
            {
                return false;
            }

            if(userProgressData.IsLessonNext(currentCourse.CourseId, lessonDefinition.Id))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The button depends on PurchaseKitUrl of the course from the course list, while
        /// PurchaseKit opens PurchaseCourseKitUrl of the current course data.
        /// </summary>
        public bool IsAllowPurchaseButton
        {
            get 
            {
                var course = coursesData.GetCourseById(userState.CurrentCourseId);
                return course != null && !string.IsNullOrEmpty(course.PurchaseKitUrl);
            }
        }

        /// <summary>
        /// The suggestion is for the current lesson in the user state, not for any item on this
        /// map.
        /// </summary>
        public KitSuggestion GetKitSuggestion()
        {
            return this.kitSuggestionManager.GetCurrentLessonKitSuggestion();
        }

        /// <summary>
        /// Writes go straight to the user state, so any other reader of that state sees the change.
        /// </summary>
        public bool HasCompletedLesson 
        { 
            get => userState.HasCompletedLesson;
            set => userState.HasCompletedLesson = value; 
        }

        public bool HasSkippedLesson 
        { 
            get => userState.HasSkippedLesson;
            set => userState.HasSkippedLesson = value; 
        }

        public string CurrentLessonDefinitionId
        { 
            get => userState.CurrentLessonDefinitionId;
        }

        /// <summary>
        /// A null current lesson definition throws here.
        /// </summary>
        public bool IsIntroLesson
        {
            get 
            {
                return userState.GetCurrentLessonDefinition().Type == ELessonType.Intro;
            }
        }

        /// <summary>
        /// True only for exactly one course; zero or several give false.
        /// </summary>
        public bool IsSingleCourse
        {
            get 
            {
                return coursesData.GetCoursesList().Count == 1;
            }
        }

        /// <summary>
        /// The browser task and the analytics service are looked up in the IoC container on each
        /// call, not injected.
        /// </summary>
        private void PurchaseKit()
        {
            // Nothing happens and no event is sent when there is no current course.
            if(userState.GetCurrentCourseData() != null)
            {
                Mvx.IoCProvider.Resolve<MvvmCross.Plugin.WebBrowser.IMvxWebBrowserTask>().ShowWebPage(userState.GetCurrentCourseData().PurchaseCourseKitUrl);
                var analyticsManager = Mvx.IoCProvider.Resolve<IAnalyticsServices>();
                var eventArguments = new Dictionary<object, object>
                {
                    {"Type", EShopClickType.Kit.ToString()}
                };
                analyticsManager.TrackEvent("Shop Click", eventArguments);
            }
        }

        /// <summary>
        /// Each read builds a new command object.
        /// </summary>
        public ICommand PurchaseCourseKit
        {
            get
            {
                return new MvxCommand(() =>
                {
                    PurchaseKit();
                });
            }
        }

        public ICommand Back
        {
            get
            {
                return new MvxCommand(() =>
                {
                    // Closes this view model through the navigation service.
                    navigationService.Close(this);
                });
            }
        }

        /// <summary>
        /// Both map values need LoadCourseMapItems to have run first.
        /// </summary>
        public string MapImageUrl 
        {
            get => courseMap.MapImageUrl; 
        }

        /// <summary>
        /// Throws when the map did not load as a dynamic map, because courseMap is still null then.
        /// </summary>
        public int MapHeight 
        {
            get => courseMap.MapHeight; 
        }

        /// <summary>
        /// A non-empty AlternativeName wins over Name. For example, AlternativeName "" with Name
        /// "Robots" gives "Robots", and an unknown course id gives an empty string.
        /// </summary>
        public string CourseTitle
        {
            get 
            {
                var course = coursesData.GetCourseById(CurrentCourseId);
                if(course != null)
                {
                    if(!string.IsNullOrEmpty(course.AlternativeName))
                    {
                        return course.AlternativeName;
                    } 
                    else
                    {
                        return course.Name;
                    }
                }
                return string.Empty;
            }
        }

        public string CurrentCourseId
        {
            get 
            {
                return userState.CurrentCourseId;
            }
        }
    }
}
