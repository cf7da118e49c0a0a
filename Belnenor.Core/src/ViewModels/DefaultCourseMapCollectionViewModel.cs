/*
 * Builds the lesson tiles for the current course's map and exposes course-level values and
 * commands to the view. LoadCourseMapItems walks the course's LessonsCourseMap once. It creates a
 * DefaultCourseMapItemViewModel for each map entry that has a matching lesson definition.
 * UpdateData later recomputes only the four per-item state flags in place. Both paths get those
 * flags from the same private checks, which look at the data mode, the course's closed-map
 * setting, its first lessons and the user's progress. The current course and lesson come from the
 * shared user state, so results reflect that state at the moment each member is read.
 */
using MvvmCross;
using System;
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

namespace Belnenor.Core.ViewModels
{
    public class DefaultCourseMapCollectionViewModel : TranslatableViewModel
    {
        /// <summary>
        /// Injected services; the navigation service and user state are also handed to every tile
        /// this class creates.
        /// </summary>
        private readonly IMvxNavigationService navigationService;
        private readonly IUserState userState;
        private readonly IUserProgressData userProgressData;
        private readonly IFileHelper fileHelper;
        private readonly ICoursesData coursesData;
        private readonly IKitSuggestionManager kitSuggestionManager;
        private readonly IDataModeManager dataModeManager;

        /// <summary>
        /// Null until LoadCourseMapItems runs. Once it holds a non-empty list, further loads return
        /// at once, so a rebuild needs this set back to null or an empty list first.
        /// </summary>
        public List<DefaultCourseMapItemViewModel> CourseItems { get; set; } = null;
        
        public DefaultCourseMapCollectionViewModel(IMvxNavigationService navigationService, ICoursesData coursesData, IUserState userState, IUserProgressData userProgressData, IFileHelper fileHelper, IKitSuggestionManager kitSuggestionManager, IDataModeManager dataModeManager)
        {
            this.navigationService = navigationService;
            this.coursesData = coursesData;
            this.userState = userState;
            this.fileHelper = fileHelper;
            this.userProgressData = userProgressData;
            this.kitSuggestionManager = kitSuggestionManager;
            this.dataModeManager = dataModeManager;
        }

        public EMapItemType CurrentMapItemType
        {
            get 
            {
                // Finds the first tile whose lesson definition id equals the user state's current
                // lesson id, so it needs CourseItems to be loaded.
                return CourseItems.FirstOrDefault(item => item.LessonDefinitionId == CurrentLessonDefinitionId).MapItemType;
            }
        }

        public bool IsIntroLesson
        {
            get 
            {
                // Read from user state on every access, so it follows whichever lesson is current
                // at that moment.
                return userState.GetCurrentLessonDefinition().Type == ELessonType.Intro;
            }
        }

        public bool IsSingleCourse
        {
            get 
            {
                // True only when the course list has exactly one entry; an empty list gives false.
                return coursesData.GetCoursesList().Count == 1;
            }
        }

        public string CurrentCourseId
        {
            get 
            {
                return userState.CurrentCourseId;
            }
        }

        public string CourseTitle
        {
            get 
            {
                // The display title prefers a non-empty AlternativeName over Name. For example,
                // AlternativeName "" with Name "Robots" yields "Robots". An unknown course yields
                // an empty string.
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

        /// <summary>
        /// Builds the tile list from the current course's map in map order, then notifies bindings
        /// of the new list and title.
        /// </summary>
        public void LoadCourseMapItems()
        {
            // Makes the load one-shot while tiles exist; flag changes after the first load go
            // through UpdateData.
            if (CourseItems != null && CourseItems.Count > 0)
                return;

            var currentCourse = userState.GetCurrentCourseData();
            var lessonMapItems = new List<DefaultCourseMapItemViewModel>();

            // Running count of each map item type among the tiles already built. Each tile gets
            // its own copy, so later increments leave it unchanged. For example, for entries
            // Intro, Kit, Kit the third tile receives Intro=1, Kit=1, Video=0.
            var prevItemsTypesCount = new Dictionary<EMapItemType, int>();
            prevItemsTypesCount[EMapItemType.Intro] = 0;
            prevItemsTypesCount[EMapItemType.Kit] = 0;
            prevItemsTypesCount[EMapItemType.Video] = 0;
            
            // Starts at -1 so the first included entry gets index 0. Skipped entries don't advance
            // it, so indices run without gaps over the built tiles.
            var mapItemIndex = -1;

            // The first tile reports Intro as its previous type.
            EMapItemType prevItemType = EMapItemType.Intro;
            // The cast requires the current course map to be a LessonsCourseMap; any other map
            // type throws InvalidCastException here.
            foreach (LessonsCourseMapItem item in ((LessonsCourseMap)currentCourse.CourseMap).LessonMapItems)
            {                
                // Map entries with no matching lesson definition are skipped entirely: they get no
                // tile, no index and no count.
                if (currentCourse.LessonDefinitions.ContainsKey(item.LessonDefinitionId))
                {
                    mapItemIndex++;
                    var lessonDefinition = currentCourse.LessonDefinitions[item.LessonDefinitionId];

                    // TimeToMake is formatted with translated unit words and is also parsed with
                    // the invariant culture. A parsed span of zero seconds, such as "00:00:00",
                    // sets IsEmptyTimeToMake. A string TimeSpan.Parse can't read throws
                    // FormatException and stops the load.
                    var mapItemViewModel = new DefaultCourseMapItemViewModel
                    { 
                        navigationService = navigationService,
                        userState = userState,
                        LessonDefinitionId = lessonDefinition.Id,
                        KitId = item.KitId,
                        LessonName = lessonDefinition.Name,
                        MapItemType = item.MapItemType,
                        PrevItemType = prevItemType,
                        LessonImageUrl = fileHelper.PathResolverByName(item.ImageUrl),
                        PrevItemsTypesCount = new Dictionary<EMapItemType, int>(prevItemsTypesCount), 
                        MapItemIndex = mapItemIndex,
                        TimeToMake = lessonDefinition.TimeToMake.TransformTimeToHumanString(GetText("hour"), GetText("hours"), GetText("min"), GetText("sec")),
                        IsEmptyTimeToMake = TimeSpan.Parse(lessonDefinition.TimeToMake, System.Globalization.CultureInfo.InvariantCulture).TotalSeconds == 0,
                        IsOpened = IsItemOpened(currentCourse, lessonDefinition),
                        IsNotLocked = IsItemNotLocked(currentCourse,lessonDefinition),
                        NotCompleted = !IsItemCompleted(currentCourse,lessonDefinition),
                        IsNotNext = !IsItemNext(currentCourse,lessonDefinition),
                        IsOnlineMode = !dataModeManager.IsOfflineMode
                    };
                    
                    lessonMapItems.Add(mapItemViewModel);

                    // Counted after the tile is created, so each tile's counts and previous type
                    // describe only the entries before it.
                    prevItemsTypesCount[item.MapItemType]++;
                    prevItemType = item.MapItemType;
                }
            }

            // The list is assigned whole before notification, so bindings see the complete set at
            // once.
            CourseItems = lessonMapItems;
            RaisePropertyChanged(() => CourseItems);
            RaisePropertyChanged(()=>CourseTitle);
            return;
        }

        /// <summary>
        /// Refreshes the four state flags on existing tiles after progress or mode changes. It does
        /// nothing when tiles were never loaded. Tiles whose lesson definition has disappeared keep
        /// their old flags. Each tile's setters raise their own change notifications, so no
        /// list-level notification is needed.
        /// </summary>
        public void UpdateData()
        {
            var currentCourse = userState.GetCurrentCourseData();

            if(CourseItems != null)
            {
                foreach (var item in CourseItems)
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
        /// Event-handler signature that forwards to UpdateData.
        /// </summary>
        private void DataUpdated(object sender, EventArgs e)
        {
            UpdateData();
        }

        /// <summary>
        /// Checks run in order and the first match wins. Offline mode and open maps always unlock.
        /// On a closed map, a lesson is unlocked only if it is a first lesson, is done, or is the
        /// user's next lesson.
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
        /// Same rules as IsItemNotLocked except offline, where a tile opens only if its offline
        /// project is available. An offline tile can therefore be unlocked but not opened.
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
        /// Completion comes straight from user progress for the lesson id.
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
        /// Open maps never mark a next lesson; closed maps ask user progress. Unlike the lock and
        /// open checks, offline mode plays no part here.
        /// </summary>
        private bool IsItemNext(CourseData currentCourse,  LessonDefinition lessonDefinition)
        {
            if(!currentCourse.IsClosedMap)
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
        /// True only when the current course is found and has a non-empty PurchaseKitUrl.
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
        /// Passes through to the kit suggestion manager, which picks the suggestion for the current
        /// lesson.
        /// </summary>
        public KitSuggestion GetKitSuggestion()
        {
            return this.kitSuggestionManager.GetCurrentLessonKitSuggestion();
        }

        /// <summary>
        /// Stored in the shared user state, so the value is seen by every other holder of that
        /// state.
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
        /// Resolves the web browser task and analytics service from the IoC container at call time.
        /// It opens the current course's PurchaseCourseKitUrl, then records a "Shop Click" event
        /// with Type set to Kit.
        /// </summary>
        private void PurchaseKit()
        {
            Mvx.IoCProvider.Resolve<MvvmCross.Plugin.WebBrowser.IMvxWebBrowserTask>().ShowWebPage(userState.GetCurrentCourseData().PurchaseCourseKitUrl);
            var analyticsManager = Mvx.IoCProvider.Resolve<IAnalyticsServices>();
            var eventArguments = new Dictionary<object, object>
            {
                {"Type", EShopClickType.Kit.ToString()}
            };
            analyticsManager.TrackEvent("Shop Click", eventArguments);

        }

        /// <summary>
        /// Each read builds a new command instance.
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

        /// <summary>
        /// Closes this view model through the navigation service.
        /// </summary>
        public ICommand Back
        {
            get
            {
                return new MvxCommand(() =>
                {
                    navigationService.Close(this);
                });
            }
        }
    
    }
}
