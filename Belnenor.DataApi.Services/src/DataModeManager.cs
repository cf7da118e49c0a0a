using System.Linq;
using Belnenor.Common;
using Belnenor.Core.Repository;
using Belnenor.Models;
using Belnenor.Models.DTO;

namespace Belnenor.DataApi.Services
{
    /// <summary>
    /// Holds the current online/offline mode and checks what the local store holds for offline use.
    /// </summary>
    public class DataModeManager : IDataModeManager
    {
        public EDataMode Mode { get; private set; }

        public bool IsOfflineMode => Mode == EDataMode.Offline;

        private readonly ILocalRepository localRepository;
        
        public DataModeManager(ILocalRepository localRepository)
        {
            this.localRepository = localRepository;
            // Starts online; offline mode applies only after SetMode is called.
            Mode = EDataMode.Online;
        }

        public void SetMode(EDataMode mode)
        {
            Mode = mode;
        }

        /// <summary>
        /// Offline data counts as available when the local store holds at least one User, whatever
        /// its contents.
        /// </summary>
        public bool IsOfflineDataAvailable()
        {
            User user = localRepository.Get<User>().FirstOrDefault();
            return user != null;
        }

        /// <summary>
        /// A course is usable offline only when the course record and the map matching its MapType
        /// are both stored. An unknown or unstored course, or a MapType other than Lessons or
        /// Dynamic, gives false.
        /// </summary>
        public bool IsOfflineCourseAvailable(string courseId)
        {
            CourseDto course = localRepository.Get<CourseDto>(p => p.Id == courseId);
            if (course != null)
            {
                // Lessons-type maps are stored as LessonsCourseMapDto, keyed by course id.
                if (course.MapType == ECourseMapType.Lessons)
                {
                    var lessonMap = localRepository.Get<LessonsCourseMapDto>(p => p.CourseId == courseId);

                    return lessonMap != null;
                }
                // Dynamic maps are stored as DynamicCourseMapDto, so looking in the other map
                // table would give a wrong answer.
                if (course.MapType == ECourseMapType.Dynamic)
                {
                    var dynamicMap = localRepository.Get<DynamicCourseMapDto>(p => p.CourseId == courseId);
                    return dynamicMap != null;
                }
            }
            

            return false;
        }

        /// <summary>
        /// A project is usable offline only when its lesson definition and that definition's main
        /// lesson version are both stored.
        /// </summary>
        public bool IsOfflineProjectAvailable(string lessonDefinitionId)
        {
            LessonDefinitionDto lessonDefinition =
                localRepository.Get<LessonDefinitionDto>(p => p.Id == lessonDefinitionId);

            if (lessonDefinition != null)
            {
                LessonVersionDto lessonVersion =
                    localRepository.Get<LessonVersionDto>(p => p.Id == lessonDefinition.MainLessonVersionId);

                return lessonVersion != null;
            }

            return false;
        }
    }
}
