/*
 * Resolves a lesson for display and records it as the current lesson. The lesson definition and
 * its main version are looked up in local course data first. Whatever is missing is fetched from
 * the lessons service and mapped from its DTO. A fetched version has steps without resources
 * dropped and an empty final step added. Its image URLs are rewritten through the resources
 * manager, and web-page URLs get a platform name, before it is saved to the current course data.
 * On success the ids go into user state and the version into ICoursesData, where UserState looks
 * them up. IsIntroLessonCompleted checks the configured first lesson against user progress.
 */
using System;
using System.Linq;
using AutoMapper;
using Belnenor.Common;
using Belnenor.Core.Data;
using Belnenor.Core.Repository;
using Belnenor.Core.Services;
using Belnenor.DataApi.Services;
using Belnenor.Models;
using Belnenor.Models.DTO;

using Xamarin.Essentials;

namespace Belnenor.Services.Managers
{
    public class LessonManager : ILessonManager
    {
        /// <summary>
        /// All dependencies are injected through the constructor and never reassigned.
        /// </summary>
        private readonly IAppConfigurationData appConfigurationData;
        private readonly ILessonsService lessonService;
        private readonly IUserState userState;
        private readonly ICoursesData coursesData;
        private readonly ICourseManager coursesManager;
        private readonly ILogger logger;
        private readonly IFileHelper fileHelper;
        private readonly IUserProgressData userProgressData;
        private readonly IResourcesManager resourcesManager;

        public LessonManager(
            IAppConfigurationData appConfigurationData,
            ILessonsService lessonService,
            IUserState userState,
            ICoursesData coursesData,
            ICourseManager coursesManager,
            ILogger logger,
            IFileHelper fileHelper,
            IUserProgressData userProgressData,
            IResourcesManager resourcesManager
            )
        {
            this.appConfigurationData = appConfigurationData;
            this.lessonService = lessonService;
            this.userState = userState;
            this.coursesData = coursesData;
            this.logger = logger;
            this.coursesManager = coursesManager;
            this.fileHelper = fileHelper;
            this.userProgressData = userProgressData;
            this.resourcesManager = resourcesManager;
        }

        /// <summary>
        /// Returns true only when both a definition and a version are resolved and the user state
        /// points at them. Every failure, including an exception, is logged where the code logs it
        /// and returns false.
        /// </summary>
        public async System.Threading.Tasks.Task<bool> LoadLesson(bool isIntroLesson = true, string lessonDefinitionId = "")
        {
            try
            {
                // An explicit id always wins. With no id and isIntroLesson true, the configured
                // first lesson is used, and the load stops if none is configured. With
                // isIntroLesson false, an empty id goes on to the lookup as it is.
                if (isIntroLesson && string.IsNullOrEmpty(lessonDefinitionId))
                {
                    lessonDefinitionId = this.appConfigurationData.ApplicationConfiguration.FirstLessonDefinitionId;

                    if (string.IsNullOrEmpty(lessonDefinitionId))
                    {
                        return false;
                    }
                }

                LessonDefinition currentLessonDefinition = this.coursesData.GetLessonDefinition(lessonDefinitionId);

                LessonVersion currentLessonVersion = null;
                if (currentLessonDefinition != null)
                {
                    // A version is looked up only for a locally known definition. Otherwise it
                    // stays null and is fetched further down.
                    currentLessonVersion = this.coursesData.GetLessonVersion(currentLessonDefinition.MainLessonVersionId);
                }

                // Lesson definition not found
                if (currentLessonDefinition == null)
                {
                    // A fetched definition is kept as InitialOpenedLessonDefinition.
                    // UserState.GetCurrentLessonDefinition falls back to it when course data does
                    // not contain the id.
                    ResponseGetLessonDefinition lessonDefinitionResponse = await this.lessonService.GetLessonDefinition(lessonDefinitionId, this.userState.Language);

                    if (lessonDefinitionResponse.LessonDefinition != null)
                    {
                        currentLessonDefinition = Mapper.Map<LessonDefinitionDto, LessonDefinition>(lessonDefinitionResponse.LessonDefinition);
                        this.coursesData.InitialOpenedLessonDefinition = currentLessonDefinition;

                        this.userState.CurrentLessonDefinitionId = currentLessonDefinition.Id;
                    }
                    else
                    {
                        this.logger.Error(string.Format("GetLessonDefinition failed - id: {0} - code: {1}", lessonDefinitionId, lessonDefinitionResponse.Error), "LoadLesson");
                        return false;
                    }

                    if (currentLessonDefinition == null)
                    {
                        this.logger.Error(string.Format("GetLessonDefinition failed - id: {0}", lessonDefinitionId), "LoadLesson");
                        return false;
                    }
                }

                // Lesson version not found
                if (currentLessonVersion == null)
                {
                    // The course is loaded before the version request, and a failed course load
                    // ends the whole load with false.
                    if (!await this.coursesManager.LoadCourse(currentLessonDefinition.CourseId))
                        return false;

                    string lessonVersionId = currentLessonDefinition.MainLessonVersionId;
                    ResponseGetLessonVersion lessonVersionResponse = await this.lessonService.GetLessonVersion(lessonVersionId, this.userState.Language, ELessonType.Default);

                    if (lessonVersionResponse.LessonVersion != null)
                    {
                        currentLessonVersion = Mapper.Map<LessonVersionDto, LessonVersion>(lessonVersionResponse.LessonVersion);
                        currentLessonVersion.ShowGallery = lessonVersionResponse.ShowGallery;

                        // Remove steps without resources (unsupported types)
                        currentLessonVersion.LessonSteps = currentLessonVersion.LessonSteps.Where(p => p.Resources != null && p.Resources.Count > 0).ToList();

                        // Add empty last step
                        LessonStep lessonStep = new LessonStep();
                        // This appended step has no resources, so the first-resource checks in
                        // PrepareResources and ResizeResources pass over it.
                        lessonStep.Title = string.Empty;
                        currentLessonVersion.LessonSteps.Add(lessonStep);

                        // Runs after the filtering and the appended step. It rewrites URLs in
                        // place on the version before that version is saved.
                        this.PrepareResources(currentLessonVersion);
                        CourseData courseData = this.userState.GetCurrentCourseData();

                        // With no current course data, the version is not saved there, but it
                        // still becomes InitialOpenedLessonVersion below.
                        if (courseData != null)
                            courseData.SaveLesson(currentLessonVersion);
                    }
                    else
                    {
                        this.logger.Error(string.Format("GetLessonVersion failed - id: {0} - code: {1}", lessonVersionId, lessonVersionResponse.Error), "LoadLesson");
                        return false;
                    }
                }

                // State is written only after both parts resolve. A failed load therefore leaves
                // the earlier lesson selected, except for CurrentLessonDefinitionId, which a
                // fetched definition has already set.
                this.userState.CurrentLessonDefinitionId = lessonDefinitionId;
                this.userState.CurrentLessonId = currentLessonVersion.Id;
                this.userState.CurrentCourseId = currentLessonDefinition.CourseId;

                // Set on every successful load, so UserState.GetCurrentLesson can find a version
                // that course data does not hold.
                this.coursesData.InitialOpenedLessonVersion = currentLessonVersion;

                return true;
            }
            catch (Exception ex)
            {
                this.logger.Error(ex, "LoadLesson");
            }

            return false;
        }

        public void PrepareResources(LessonVersion lessonVersion)
        {
            if (lessonVersion == null) { return; }

            this.ResizeResources(lessonVersion);

            foreach (var step in lessonVersion.LessonSteps)
            {
                // Only a step's first resource is considered, and only web pages get the client
                // placeholder replaced.
                if (step.Resources != null && step.Resources.Count > 0 && step.Resources[0].Type == EResourceType.WebPage)
                {
                    step.Resources[0].Url = this.PrepareWebUrl(step.Resources[0].Url);
                }
            }
        }

        public void ResizeResources(LessonVersion lessonVersion)
        {
            // When the resources manager reports resizing off, nothing is changed, not even
            // thumbnails.
            if (lessonVersion == null || !this.resourcesManager.IsResizeEnabled)
            {
                return;
            }

            // progress bar thumbnail resize
            if (this.appConfigurationData.ApplicationConfiguration.ProgressbarThumbnailConfiguration != null
                && this.appConfigurationData.ApplicationConfiguration.ProgressbarThumbnailConfiguration.IsEnabled)
            {
                // Thumbnails are built from the original Url and stored in ThumbUrl. Running this
                // before the content resize below keeps the thumbnail source from being an already
                // resized URL.
                var stepsWithImages = lessonVersion.LessonSteps.Where(step => step.Resources != null && step.Resources.Count > 0 && step.Resources[0].Type == EResourceType.Image);
                foreach (LessonStep step in stepsWithImages)
                {
                    step.Resources[0].ThumbUrl = this.resourcesManager.GetResizeImageUrl(step.Resources[0].Url, EResizeResourceType.ProgressbarThumbnail);
                }
            }

            // Thumbnails need only the general switch. All content resizing below also needs
            // IsContentResizeEnabled.
            if (!this.resourcesManager.IsContentResizeEnabled)
            {
                return;
            }

            // lesson version resources resize
            if (lessonVersion.InfoImage != null)
            {
                lessonVersion.InfoImage.Url = this.resourcesManager.GetResizeImageUrl(lessonVersion.InfoImage.Url, EResizeResourceType.Lesson);
            }

            if (lessonVersion.IngredientsImage != null)
            {
                lessonVersion.IngredientsImage.Url = this.resourcesManager.GetResizeImageUrl(lessonVersion.IngredientsImage.Url, EResizeResourceType.Lesson);
            }

            // lesson version steps resources resize
            if (lessonVersion.LessonSteps != null)
            {
                foreach (LessonStep step in lessonVersion.LessonSteps)
                {
                    if (step.Resources != null && step.Resources.Count > 0)
                    {
                        if (step.Resources[0].Type == EResourceType.Image)
                        {
                            // Only an image first resource is resized. Other resource types keep
                            // their Url.
                            step.Resources[0].Url = this.resourcesManager.GetResizeImageUrl(step.Resources[0].Url, EResizeResourceType.Lesson);
                        }

                        // tips resize
                        if (step.Tips != null && step.Tips.Count > 0)
                        {
                            foreach (PositionTip tip in step.Tips)
                            {
                                if (tip.TipData != null)
                                {
                                    foreach (TipData tipData in tip.TipData)
                                    {
                                        // Tips are reached only inside steps that have at least
                                        // one resource, and only image tips with a non-empty Url
                                        // are resized.
                                        if(tipData.TipResource != null && tipData.TipResource.Type == EResourceType.Image && !string.IsNullOrEmpty(tipData.TipResource.Url))
                                        {
                                            tipData.TipResource.Url = this.resourcesManager.GetResizeImageUrl(tipData.TipResource.Url, EResizeResourceType.Lesson);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private string PrepareWebUrl(string url)
        {
            // Example: on Android a URL ending in "client=[client]" becomes "client=android". On
            // platforms other than Android and iOS the placeholder stays.
            if (DeviceInfo.Platform == DevicePlatform.Android)
            {
                return url.Replace("[client]", "android");
            }
            else if (DeviceInfo.Platform == DevicePlatform.iOS)
            {
                return url.Replace("[client]", "ios");
            }

            return url;
        }

        public bool IsIntroLessonCompleted()
        {
            try
            {
                // Returns true, meaning completed, when progress data, configuration or its
                // ApplicationConfiguration is missing.
                if (this.userProgressData == null || this.appConfigurationData == null || this.appConfigurationData.ApplicationConfiguration == null)
                    return true;

                // new users
                if (!string.IsNullOrEmpty(this.appConfigurationData.ApplicationConfiguration.FirstLessonDefinitionId)
                    && this.userProgressData.IsLessonDone(this.appConfigurationData.ApplicationConfiguration.FirstLessonDefinitionId))
                    return true;

                // Also reached when no first lesson is configured, so a missing intro lesson id
                // reports the intro as not completed.
                return false;
            }
            catch (Exception ex)
            {
                this.logger.Error(ex, "IsIntroLessonCompleted");
                // An exception is logged and reports not completed, unlike the
                // missing-configuration case above.
                return false;
            }
        }
    }
}
