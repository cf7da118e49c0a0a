/*
 * Loads one course into the shared course data and records access-code purchases. LoadCourse first
 * sets the current course on the user state and asks it for existing course data. Only when none
 * is found does it fetch the map and lesson definitions for the course's map type, map the DTOs to
 * models, resize resource URLs, store the DTOs locally, preload the map images and resolve
 * resource paths into a lookup keyed by lesson id. Both ResizeResources overloads change URLs only
 * while resizing is switched on in the resources manager.
 */
namespace Belnenor.Services.Managers
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    using AutoMapper;

    using Belnenor.Common;
    using Belnenor.Core.Data;
    using Belnenor.Core.Repository;
    using Belnenor.Core.Services;
    using Belnenor.DataApi.Services;
    using Belnenor.Models;
    using Belnenor.Models.DTO;

    /// <summary>
    /// Loads course maps and lesson definitions, caches them locally and registers the result with
    /// the course data.
    /// </summary>
    public class CourseManager : ICourseManager
    {
        /// <summary>
        /// Receives the raw DTOs from each fetch, so the stored rows keep the service's URLs rather
        /// than the resized or resolved ones.
        /// </summary>
        private readonly ILocalRepository localRepository;
        private readonly IImagesDownloadHelper imagesDownloadHelper;

        private readonly ICoursesData coursesData;
        private readonly IUserState userState;
        private readonly ILessonsService lessonService;
        private readonly ILogger logger;
        private readonly IFileHelper fileHelper;
        private readonly IUserData userData;
        /// <summary>
        /// Supplies the resize switch and the resized URLs used by both ResizeResources overloads.
        /// </summary>
        private IResourcesManager resourcesManager;

        public CourseManager(
            ICoursesData coursesData,
            IUserState userState,
            IUserData userData,
            ILessonsService lessonService,
            ILogger logger,
            IFileHelper fileHelper,
            ILocalRepository localRepository,
            IImagesDownloadHelper imagesDownloadHelper,
            IResourcesManager resourcesManager)
        {
            this.imagesDownloadHelper = imagesDownloadHelper;
            this.localRepository = localRepository;
            this.coursesData = coursesData;
            this.userState = userState;
            this.lessonService = lessonService;
            this.logger = logger;
            this.fileHelper = fileHelper;
            this.userData = userData;
            this.resourcesManager = resourcesManager;
        }

        public async Task<bool> LoadCourse(string courseId)
        {
            // The basic entry decides which fetch branch runs, and supplies the name, kit and
            // purchase fields copied into the new CourseData.
            var courseBasicData = this.coursesData.GetCourseById(courseId);
            // Setting the current course must come first, since GetCurrentCourseData reads that
            // id.
            this.userState.CurrentCourseId = courseId;
            var courseData = this.userState.GetCurrentCourseData();
            // When course data already exists for this course, no fetch or save happens and that
            // existing object is passed straight to AddCourseData.
            if (courseData == null)
            {
                CourseMap courseMap = null;
                List<LessonDefinition> lessonDefinitions = null;

                if (courseBasicData.MapType == ECourseMapType.Lessons)
                {
                    // The type argument picks the DTO shape of the returned map; the result
                    // carries an error code, the map and the lesson definition DTOs.
                    var result = await this.lessonService.GetCourseData<LessonsCourseMapDto>(courseId, this.userState.Language);
                    if (result.Error != EGetCourseData.NoError)
                    {
                        this.logger.Error(string.Format("GetCourseData failed - Course: {0}, Error: {1}", courseId, result.Error), nameof(this.LoadCourse));
                        // Returning here leaves CurrentCourseId pointing at the requested course
                        // even though no data was added.
                        return false;
                    }

                    // The model is a separate mapped object, so the resizing and path resolution
                    // below never alter the DTO that gets saved.
                    courseMap = Mapper.Map<LessonsCourseMapDto, LessonsCourseMap>(result.CourseMap);

                    lessonDefinitions = Mapper.Map<List<LessonDefinitionDto>, List<LessonDefinition>>(result.LessonDefinitions);
                    // Resizing runs on mapped models only; the DTOs saved below keep their
                    // original URLs.
                    this.ResizeResources(lessonDefinitions);

                    // Save to local db
                    if (result.CourseMap != null)
                    {
                        // The course id is stamped on the DTO before storing so that the Remove
                        // filter on the next load finds this row.
                        result.CourseMap.CourseId = courseId;

                        // The old map for this course is removed before inserting, so only one map
                        // per course is stored.
                        this.localRepository.Remove<LessonsCourseMapDto>(p => p.CourseId == courseId);
                        this.localRepository.Insert(result.CourseMap);

                        // Lesson definitions are inserted without removing earlier rows for this
                        // course.
                        this.localRepository.Insert<LessonDefinitionDto>(result.LessonDefinitions);

                        // With no map items, nothing is preloaded and the method continues
                        // straight to building the lesson lookup.
                        if (result.CourseMap.LessonMapItems != null)
                        {
                            // Null or non-http image URLs in this list are dropped by the download
                            // helper before counting, so they add nothing to the progress total.
                            List<string> images = result.CourseMap.LessonMapItems.Select(p => p.ImageUrl).ToList();
                            // The map images are preloaded before returning, which cancels any
                            // image run already in progress.
                            await Task.Run(() => this.imagesDownloadHelper.DownloadImagesAsync(images));
                        }
                    }
                }
                else if (courseBasicData.MapType == ECourseMapType.Dynamic)
                {
                    // Same flow as the Lessons branch, but with the dynamic map DTO and model
                    // types.
                    var result = await this.lessonService.GetCourseData<DynamicCourseMapDto>(courseId, this.userState.Language);
                    if (result.Error != EGetCourseData.NoError)
                    {
                        this.logger.Error(string.Format("GetCourseData failed - Course: {0}, Error: {1}", courseId, result.Error), nameof(this.LoadCourse));
                        return false;
                    }

                    // The mapped model is resized below; the DTO saved later keeps its original
                    // item image URLs.
                    courseMap = Mapper.Map<DynamicCourseMapDto, DynamicCourseMap>(result.CourseMap);                    
                    lessonDefinitions = Mapper.Map<List<LessonDefinitionDto>, List<LessonDefinition>>(result.LessonDefinitions);
                    this.ResizeResources(lessonDefinitions);                    
                    // Only dynamic maps have their item images resized.
                    this.ResizeResources(courseMap as DynamicCourseMap);

                    // Save to local db
                    if (result.CourseMap != null)
                    {
                        result.CourseMap.CourseId = courseId;

                        // As in the Lessons branch, only the dynamic map type is cleared for this
                        // course, so exactly one stored map of this type remains.
                        this.localRepository.Remove<DynamicCourseMapDto>(p => p.CourseId == courseId);
                        this.localRepository.Insert(result.CourseMap);

                        // As in the Lessons branch, earlier lesson definition rows for this course
                        // are not removed first.
                        this.localRepository.Insert<LessonDefinitionDto>(result.LessonDefinitions);

                        if (result.CourseMap.LessonMapItems != null)
                        {
                            List<string> images = result.CourseMap.LessonMapItems.Select(p => p.ImageUrl).ToList();
                            // The images come from the DTO, so they are preloaded at their
                            // original URLs, not the resized ones set on the model.
                            await Task.Run(() => this.imagesDownloadHelper.DownloadImagesAsync(images));
                        }
                    }
                }

                // Keyed by lesson id so lessons can be found directly; for example, two
                // definitions with ids "a" and "b" give two entries.
                var lessonDefinitionsDict = new Dictionary<string, LessonDefinition>();
                // lessonDefinitions stays null for any map type other than Lessons and Dynamic.
                foreach (var item in lessonDefinitions)
                {
                    // Lessons with no resource list are still added to the lookup, just without
                    // any path resolution.
                    if (item.Resources != null)
                    {
                        foreach (var resource in item.Resources)
                        {
                            if (resource == null)
                            {
                                continue;
                            }
                            // Runs after resizing, so already-resized URLs are also passed through
                            // the path resolver.
                            resource.Url = fileHelper.PathResolverByName(resource.Url);
                            // Thumbnails are never resized, so this is the only rewrite their URLs
                            // get.
                            resource.ThumbUrl = fileHelper.PathResolverByName(resource.ThumbUrl);
                        }
                    }

                    // A duplicate id replaces the earlier definition.
                    lessonDefinitionsDict[item.Id] = item;
                }

                // Basic course fields come from the course list, while the map and the lesson
                // lookup come from the fetch above.
                courseData = new CourseData
                {
                    PurchaseCourseKitUrl = courseBasicData.PurchaseKitUrl,
                    KitSuggestion = courseBasicData.KitSuggestion,
                    IsClosedMap = courseBasicData.IsClosedMap,
                    CourseId = courseId,
                    CourseName = courseBasicData.Name,
                    CourseMap = courseMap,
                    LessonDefinitions = lessonDefinitionsDict
                };
            }

            if (courseData != null)
            {
                // Adds the data whether it was built just now or came from the user state.
                this.coursesData.AddCourseData(courseData);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Rewrites each lesson resource URL to a resized CDN URL; thumbnails are left unchanged.
        /// </summary>
        public void ResizeResources(List<LessonDefinition> lessonDefinitions)
        {
            // With resizing switched off or no list given, every URL stays exactly as the service
            // returned it.
            if (!this.resourcesManager.IsContentResizeEnabled || lessonDefinitions == null)
            {
                return;
            }

            foreach (var lesson in lessonDefinitions)
            {
                if (lesson.Resources == null)
                {
                    continue;
                }

                // Null entries in a resource list are skipped, and every other resource gets the
                // Lesson resize type.
                foreach (var resource in lesson.Resources)
                {
                    if (resource == null)
                    {
                        continue;
                    }

                    // replace with size
                    resource.Url = this.resourcesManager.GetResizeImageUrl(resource.Url, EResizeResourceType.Lesson);
                }
            }
        }

        public void ResizeResources(DynamicCourseMap courseMap)
        {
            // Guards the flag, a null map (for example when the cast from a non-dynamic map gives
            // null) and a missing item list.
            if (!this.resourcesManager.IsContentResizeEnabled || courseMap == null || courseMap.LessonMapItems == null)
            {
                return;
            }

            // Map items use the Map resize type, unlike lesson resources, which use Lesson.
            foreach (var lesson in courseMap.LessonMapItems)
            {
                // replace with size
                lesson.ImageUrl = this.resourcesManager.GetResizeImageUrl(lesson.ImageUrl, EResizeResourceType.Map);
            }
        }

        /// <summary>
        /// On success the course is recorded locally as purchased; any other result leaves the user
        /// data untouched.
        /// </summary>
        public async Task<bool> OpenCourseWithAccessCode(string courseId, string code)
        {
            // The access code is checked by the lesson service; this method only reads the error
            // code it returns.
            var result = await this.lessonService.OpenCourseWithAccessCode(courseId, code);
            // The service returns a numeric error, so it is compared with the integer value of the
            // Ok member.
            if (result.Error != (int)DataApi.Common.EOpenCourseWithAccessCode.Ok)
            {
                return false;
            }

            // This runs only after an Ok result, so a rejected code never marks the course as
            // purchased.
            this.userData.AddPurchasedCourse(courseId);

            return true;
        }
    }
}
