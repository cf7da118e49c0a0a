/*
 * Exposes the current lesson's type, name, course, images and flags for the lesson screen, and
 * loads the definition's main lesson version. LoadCurrentLessonVersion uses the version already
 * cached in the current course when there is one. Otherwise it fetches the version from the lesson
 * service, trims and extends its steps, prepares its resources and caches it in the course. Only
 * then does it record the version as the current lesson id in the user state.
 */
using MvvmCross.ViewModels;
using System.Collections.Generic;
using MvvmCross;
using System.Linq;
using System.Threading.Tasks;

using Belnenor.Models;
using System;
using Belnenor.Models.DTO;
using AutoMapper;
using Belnenor.DataApi.Services;
using Belnenor.Common;
using Belnenor.Services.Managers;

namespace Belnenor.Core.ViewModels
{
    public class LessonControllerViewModel : TranslatableViewModel
    {
        private readonly IUserState userState;
        private readonly ILessonsService lessonService;
        private readonly IDataModeManager dataModeManager;
        private readonly ILessonManager lessonManager;
        private readonly IFileHelper fileHelper;
        private readonly ILogger logger;

        public LessonControllerViewModel(IUserState userState,
                                        IFileHelper fileHelper,
                                        ILessonManager lessonManager,
                                        ILessonsService lessonService,
                                        IDataModeManager dataModeManager,
                                        ILogger logger)
        {
            this.logger = logger;
            this.userState = userState;
            this.fileHelper = fileHelper;
            this.lessonManager = lessonManager;
            this.dataModeManager = dataModeManager;
            this.lessonService = lessonService;
        }

        public bool IsOfflineMode
        {
            get
            {
                return dataModeManager.IsOfflineMode;
            }
        }

        public ELessonType LessonType
        {
            get
            {
                return userState.GetCurrentLessonDefinition().Type;
            }
        }

        public bool ContainsMaterials
        {
            get
            {
                LessonVersion currentLesson = userState.GetCurrentLesson();
                // True only when a current lesson version exists and its ingredients image has a
                // non-empty url.
                if (currentLesson == null || currentLesson.IngredientsImage == null || string.IsNullOrEmpty(currentLesson.IngredientsImage.Url))
                    return false;
                else
                    return true;
            }
        }

        public bool ContainsGallery
        {
            get
            {
                LessonVersion currentLesson = userState.GetCurrentLesson();
                if (currentLesson != null && currentLesson.ShowGallery)
                    return true;
                else
                    return false;
            }
        }

        public string LessonImageUrl
        {
            get
            {
                LessonDefinition lessonDefinition = userState.GetCurrentLessonDefinition();
                // Returns the second resource of the definition; at least two resources are
                // needed, otherwise it is empty. The definition itself is not null-checked.
                if (lessonDefinition.Resources != null && lessonDefinition.Resources.Count >= 2)
                {
                    return lessonDefinition.Resources[1].Url;
                }

                return string.Empty;
            }
        }

        public string CurrentLessonDefinitionId
        {
            get
            {
                return userState.GetCurrentLessonDefinition().Id;
            }
        }

        public string LessonName
        {
            get
            {
                return userState.GetCurrentLessonDefinition().Name;
            }
        }

        public string CourseName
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

        public IList<string> GetFirstLessonImages()
        {
            // GetCurrentLesson is used without a null check, so a current lesson version must
            // already be available.
            return userState.GetCurrentLesson().GetLessonImagesAroundStepIndex(0, 0, 4);
        }

        /// <summary>
        /// Resolves the definition's main version id and returns true once the user state's current
        /// lesson id points at it. It returns false only when the service response has no lesson
        /// version, after logging the id and the error.
        /// </summary>
        public async Task<bool> LoadCurrentLessonVersion()
        {
            LessonDefinition lessonDefinition = userState.GetCurrentLessonDefinition();
            string lessonVersionId = lessonDefinition.MainLessonVersionId;

            CourseData currentCourse = userState.GetCurrentCourseData();
            // Cache hit: the course already holds this version, so only the current id is updated
            // and no request is made.
            if (currentCourse != null && currentCourse.GetLessonVersion(lessonVersionId) != null)
            {
                userState.CurrentLessonId = lessonVersionId;
                return true;
            }
            else
            {
                // The version is requested in the user's language and for the definition's lesson
                // type.
                ResponseGetLessonVersion response = await lessonService.GetLessonVersion(lessonVersionId, userState.Language, lessonDefinition.Type);
                if (response.LessonVersion != null)
                {
                    LessonVersion currentLessonVersion =
                        Mapper.Map<LessonVersionDto, LessonVersion>(response.LessonVersion);

                    // ShowGallery is taken from the response, not from the mapped DTO, and
                    // ContainsGallery reads it later.
                    currentLessonVersion.ShowGallery = response.ShowGallery;


                    // Steps without resources are dropped before the extra step is appended, so
                    // the appended step never passes through this filter.
                    currentLessonVersion.LessonSteps = currentLessonVersion.LessonSteps
                                                                           .Where(p => p.Resources != null && p.Resources.Count > 0)
                                                                           .ToList();

                    // Every type except Tutorial gets one extra empty LessonStep at the end. A
                    // tutorial and another lesson with the same resourced steps therefore differ
                    // by one in step count.
                    if (lessonDefinition.Type != ELessonType.Tutorial)
                    {
                        LessonStep finishScreenLessonStep = new LessonStep();
                        currentLessonVersion.LessonSteps.Add(finishScreenLessonStep);
                    }

                    // Resources are prepared after the step list is final, so the appended step is
                    // included.
                    lessonManager.PrepareResources(currentLessonVersion);

                    // With no current course, the version is not cached, yet the current id is
                    // still set and true is returned; the next call fetches the version again.
                    if (currentCourse != null)
                    {
                        currentCourse.SaveLesson(currentLessonVersion);
                    }

                    userState.CurrentLessonId = lessonVersionId;
                    return true;
                }
                else
                {
                    logger.Error(string.Format("Load Current Lesson Version - GetLessonVersion failed - {0} - {1}", lessonVersionId, response.Error));
                }
            }

            return false;
        }
    }
}
