using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using AutoMapper;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Plugin.WebBrowser;
using Belnenor.Common;
using Belnenor.Core.Data;
using Belnenor.Core.Repository;
using Belnenor.Core.ViewModels.LessonsV2;
using Belnenor.DataApi.Services;
using Belnenor.Models;
using Belnenor.Models.DTO;
using Belnenor.Services.Managers;

namespace Belnenor.Core.ViewModels
{
    /// <summary>
    /// View model for a lesson's intro screen. Nearly every property reads the current lesson from
    /// userState on each get, so the values follow whatever lesson userState points to at the time
    /// of binding.
    /// </summary>
    public class LessonIntroViewModel : TranslatableViewModel
    {
        private List<LessonXPViewModel> earnXps;
        private readonly ILogger logger;
        private readonly IAppConfigurationData appConfigurationData;
        private readonly IUserProgressData userProgressData;
        private readonly IUserState userState;
        private readonly ILessonsService lessonService;
        private readonly ICoursesData coursesData;
        private readonly IFileHelper fileHelper;
        private readonly IDataModeManager dataModeManager;
        private readonly ILocalRepository localRepository;

        public bool IsLoading { get; set; }

        public LessonIntroViewModel(ILogger logger, ICoursesData coursesData,
            IUserState userState, IUserProgressData userProgressData,
            IAppConfigurationData appConfigurationData, ILessonsService lessonService,
            IFileHelper fileHelper, IDataModeManager dataModeManager, ILocalRepository localRepository)
        {
            this.logger = logger;
            this.appConfigurationData = appConfigurationData;
            this.userProgressData = userProgressData;
            this.lessonService = lessonService;
            this.userState = userState;
            this.coursesData = coursesData;
            this.fileHelper = fileHelper;
            this.dataModeManager = dataModeManager;
            this.localRepository = localRepository;

            // XP is built once here, so a later change of the current lesson leaves the list stale
            // until a new instance is created.
            LoadLessonXP();
        }

        /// <summary>
        /// A new ShopKitViewModel is created on every read of this property.
        /// </summary>
        public ShopKitViewModel CourseKitViewModel => new ShopKitViewModel(coursesData, userState);

        public bool IsOfflineMode => dataModeManager.IsOfflineMode;

        public string CurrentCourseName => userState.GetCurrentCourseData()?.CourseName ?? string.Empty;

        public string CurrentLessonDefinitionId => userState.CurrentLessonDefinitionId;

        public int GuideTimes => appConfigurationData.ApplicationConfiguration.GuideTimes;

        public bool IsCreativeModeAllowed => userState.GetCurrentLessonDefinition().IsCreativeModeAllowed;

        public bool IsCurrentLessonCompleted => userProgressData.IsLessonCompleted(userState.CurrentLessonDefinitionId);
        
        public string LessonDescription => userState.GetCurrentLesson().Description;

        public string RelatedKitId => userState.GetCurrentLessonDefinition().RelatedKitId;
        
        public string LessonSubTitle => userState.GetCurrentLesson().SubTitle;

        public EColorMode ColorMode => userState.GetCurrentLesson().LessonSettings?.InfoColorMode ?? EColorMode.Default;

        /// <summary>
        /// The alternative title wins when it is set; a null or empty value falls back to the
        /// definition name.
        /// </summary>
        public string LessonName
        {
            get
            {
                string alternativeTitle = userState.GetCurrentLesson().AlternativeTitle;
                if (string.IsNullOrEmpty(alternativeTitle))
                {
                    return userState.GetCurrentLessonDefinition().Name;
                }
                else
                {
                    return alternativeTitle;
                }
                
            }
        }

        public bool IsCreativeLesson
        {
            get
            {
                var lessonDefinition = userState.GetCurrentLessonDefinition();
                // Only video and document lessons count as creative; a null definition gives
                // false.
                if (lessonDefinition != null && (lessonDefinition.Type == ELessonType.Video || lessonDefinition.Type == ELessonType.Document))
                {
                    return true;
                }
                return false;
            }
        }

        public bool HideChallengeGuidelines
        {
            get
            {
                var lessonVersion = userState.GetCurrentLesson();
                if (lessonVersion != null && lessonVersion.LessonSettings != null && lessonVersion.LessonSettings.HideChallengeGuidelines)
                {
                    return true;
                }
                return false;
            }
        }

        public int DescriptionGroupWidth => userState.GetCurrentLesson().LessonInfoPosition?.DescriptionGroupWidth ?? 0;

        public Models.Point ButtonsGroupPos => userState.GetCurrentLesson().LessonInfoPosition?.ButtonsGroupPos;

        public Models.Point DefinitionGroupPos => userState.GetCurrentLesson().LessonInfoPosition?.DefinitionGroupPos;

        public Models.Point OptionalSubtitleGroupPos => userState.GetCurrentLesson().LessonInfoPosition?.SubtitleGroupPos;

        public Models.Point OptionalXpGroupPos => userState.GetCurrentLesson().LessonInfoPosition?.XpGroupPos;

        public Models.Point DescriptionGroupPos => userState.GetCurrentLesson().LessonInfoPosition?.DescriptionGroupPos;

        public Models.Point KitGroupPos => userState.GetCurrentLesson().LessonInfoPosition?.KitGroupPos;

        public string LessonImageUrl
        {
            get
            {
                var lessonDefinition = userState.GetCurrentLessonDefinition();
                // The image is the second resource, so fewer than two resources or a null list
                // yields an empty string.
                return lessonDefinition.Resources?.Count >= 2 ? lessonDefinition.Resources[1].Url : string.Empty;
            }
        }

        public string LogoImageUrl
        {
            get
            {
                var lesson = userState.GetCurrentLesson();
                return lesson.LogoImage != null ? lesson.LogoImage.Url : string.Empty;
            }
        }

        public List<LessonXPViewModel> XP
        {
            get => earnXps;
            set
            {
                earnXps = value;
                RaisePropertyChanged(() => XP);
            }
        }

        public string TimeToMakeText
        {
            get
            {
                var lessonDefinition = userState.GetCurrentLessonDefinition();
                if (!string.IsNullOrEmpty(lessonDefinition.TimeToMake))
                    return lessonDefinition.TimeToMake.TransformTimeToHumanString(GetText("hour"),GetText("hours"),GetText("min"),GetText("sec"));
                return string.Empty;
            }
        }

        public string OrderKitText => GetText("orderKit");

        private void LoadLessonXP()
        {
            var xps = new List<LessonXPViewModel>();
            var lessonDefinition = userState.GetCurrentLessonDefinition();
            var xpGroups = appConfigurationData.XpGroups;
            // Each entry maps an XP group id to an amount, shown with an "X" prefix, e.g. 5
            // becomes "X5". Entries whose id has no matching group in the configuration are
            // dropped without notice.
            foreach (var xpPoint in lessonDefinition.XpPoints)
            {
                var xpData = new XpData()
                {
                    Id = xpPoint.Key,
                    Total = "X" + xpPoint.Value.ToString()
                };
                var xpGroup = xpGroups.FirstOrDefault(p => p.Id == xpData.Id);
                if (xpGroup != null)
                {
                    xps.Add(new LessonXPViewModel()
                    {
                        Total = xpData.Total,
                        ImageUrl = fileHelper.PathResolverByName(xpGroup.Image.Url)
                    });
                }
            }
            XP = xps;
        }

        /// <summary>
        /// Returns true only when the service reports error 0. IsLoading is reset in finally, so it
        /// clears even when the call throws.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> SkipLesson()
        {
            try
            {
                IsLoading = true;
                string lessonDefinitionId = userState.CurrentLessonDefinitionId;
                var result = await lessonService.SkipLesson(lessonDefinitionId);
                if (result.Error == 0)
                {
                    // Local progress is updated only after the server accepts the skip, so both
                    // stay in step.
                    userProgressData.UpdateLessonSkipped(lessonDefinitionId, result.NewCurrentLessonDefinitions, result.CourseId);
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
            finally
            {
                IsLoading = false;
            }
        }

        /// <summary>
        /// Compares the stored copy with the current lesson. No stored copy gives None, and a
        /// different ContentVersion gives UpdateAvailable.
        /// </summary>
        public ELessonDownloadStatus DownloadStatus
        {
            get
            {
                var currentLessonVersion = userState.GetCurrentLesson();
                if (currentLessonVersion == null)
                    return ELessonDownloadStatus.None;

                var lessonVersionDto = localRepository.Get<LessonVersionDto>(p => p.Id == currentLessonVersion.Id);
                if (lessonVersionDto == null)
                    return ELessonDownloadStatus.None;

                if (lessonVersionDto.ContentVersion != currentLessonVersion.ContentVersion)
                    return ELessonDownloadStatus.UpdateAvailable;

                return ELessonDownloadStatus.Downloaded;
            }
        }

        public bool HasKit
        {
            get { return !string.IsNullOrEmpty(RelatedKitId); }
        }

        /// <summary>
        /// A null course counts as a closed map. A null ButtonsGroupPos hides the button, and so
        /// does a negative X.
        /// </summary>
        public bool IsSkipVisible => (userState.GetCurrentCourseData()?.IsClosedMap != false) && ButtonsGroupPos?.X >= 0;

        public bool HasSubtitle => LessonSubTitle != null && !string.Empty.Equals(LessonSubTitle);

        public bool HasXP => XP != null && XP.Count > 0;

        public bool HasTimeToMake => TimeToMakeText != null && !string.Empty.Equals(TimeToMakeText);

        /// <summary>
        /// A new command is built on every read. It is null when no kit matches RelatedKitId.
        /// </summary>
        public ICommand OrderKit
        {
            get
            {
                var kit = coursesData.GetKitById(RelatedKitId);
                if (kit != null)
                {
                    return new MvxCommand(
                        () => MvvmCross.Mvx.IoCProvider.Resolve<IMvxWebBrowserTask>().ShowWebPage(kit.PurchaseUrl));
                }
                return null;
                
            }
        }
    }
}
