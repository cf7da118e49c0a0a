/*
 * Serves lesson versions, lesson definitions and course maps from the injected local repository,
 * and answers lesson progress calls without a server. Each repository-backed method runs its
 * lookup inside Task.Run. If the record exists, the response carries Error 0
 * (EGetCourseData.NoError for course data); if it does not, it carries UnknownError. On any
 * exception the method logs it and completes the task with a null result. The logger and
 * repository set in the constructor are the only state. SkipLesson and CompleteLesson only look
 * the definition up and make no call that writes to the repository.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Belnenor.Models;
using Belnenor.Common;
using Belnenor.Core.Repository;
using Belnenor.DataApi.Services;
using Belnenor.Models.DTO;

namespace Belnenor.DataApi.Local
{
    public class LocalLessonsService : Belnenor.DataApi.Local.ILocalLessonsService, Belnenor.DataApi.Services.ILessonsService
    {
        /// <summary>
        /// Used only in the catch blocks, where it records the exception under the method name
        /// before the task returns null.
        /// </summary>
        private readonly ILogger logger;
        /// <summary>
        /// Every lookup below treats a null result from Get as "not found" and turns it into an
        /// error response rather than an exception.
        /// </summary>
        private readonly ILocalRepository localRepository;

        public LocalLessonsService(ILogger logger, ILocalRepository localRepository)
        {
            this.logger = logger;
            this.localRepository = localRepository;
        }

        /// <summary>
        /// Only lessonVersionId is used. Language and lessonType do not affect the lookup, so the
        /// same stored version comes back for every language.
        /// </summary>
        public Task<ResponseGetLessonVersion> GetLessonVersion(string lessonVersionId, String language, ELessonType lessonType )
        {
            return Task.Run(() =>
            {
                try
                {
                    ResponseGetLessonVersion response = new ResponseGetLessonVersion();

                    // The gallery flag is false in every case, including when the version is
                    // found.
                    response.ShowGallery = false;

                    LessonVersionDto lessonVersion = localRepository.Get<LessonVersionDto>(p => p.Id == lessonVersionId);
                    if (lessonVersion != null)
                    {
                        response.LessonVersion = lessonVersion;
                        response.Error = 0;
                    }
                    else
                    {
                        response.LessonVersion = null;
                        response.Error = (int)EGeneralError.UnknownError;
                    }

                    return response;
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "GetLessonVersion");
                    // Returning null inside Task.Run completes the task normally with a null
                    // result, so callers see no exception and must test the result for null.
                    return null;
                }
            });
        }

        /// <summary>
        /// The language argument is ignored; the definition is matched on Id alone.
        /// </summary>
        public Task<ResponseGetLessonDefinition> GetLessonDefinition(string lessonDefinitionId, String language)
        {
            return Task.Run(() =>
            {
                try
                {
                    ResponseGetLessonDefinition response = new ResponseGetLessonDefinition();

                    LessonDefinitionDto lessonDefinition = localRepository.Get<LessonDefinitionDto>(p => p.Id == lessonDefinitionId);
                    if (lessonDefinition != null)
                    {
                        response.LessonDefinition = lessonDefinition;
                        response.Error = 0;
                    }
                    else
                    {
                        response.LessonDefinition = null;
                        response.Error = (int)EGeneralError.UnknownError;
                    }

                    return response;

                }
                catch (Exception ex)
                {
                    logger.Error(ex, "GetLessonDefinition");
                    return null;
                }
            });
        }

        /// <summary>
        /// Only checks that the definition exists. Either way NewCurrentLessonDefinitions stays
        /// null, and no skip is recorded anywhere.
        /// </summary>
        public Task<ResponseSkipLesson> SkipLesson(string lessonDefinitionId)
        {
            return Task.Run(() =>
            {
                try
                {
                    LessonDefinitionDto lessonDefinition = localRepository.Get<LessonDefinitionDto>(p => p.Id == lessonDefinitionId);
                    if (lessonDefinition != null)
                    {
                        var response = new ResponseSkipLesson { CourseId = lessonDefinition.CourseId, Error = 0, NewCurrentLessonDefinitions = null };
                        return response;
                    }
                    else
                    {
                        // A missing definition yields an empty CourseId instead of null, alongside
                        // UnknownError.
                        var response = new ResponseSkipLesson() { CourseId = String.Empty, Error = (int)EGeneralError.UnknownError, NewCurrentLessonDefinitions = null };
                        return response;
                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "SkipLesson");
                    return null;
                }
            });
        }

        /// <summary>
        /// For definition "L1" stored with CourseId "C1", the result is CourseId "C1",
        /// NewCompletedLessonDefinitions ["L1"], and empty current-lesson and XP collections.
        /// Nothing marks "L1" as completed in the store.
        /// </summary>
        public Task<ResponseCompleteLesson> CompleteLesson(string lessonDefinitionId)
        {
            return Task.Run(() =>
            {
                try
                {
                    LessonDefinitionDto lessonDefinition = localRepository.Get<LessonDefinitionDto>(p => p.Id == lessonDefinitionId);
                    if(lessonDefinition != null)
                    {
                        var response = new ResponseCompleteLesson() 
                        { 
                            CourseId = lessonDefinition.CourseId,
                            Error = 0,
                            NewCompletedLessonDefinitions = new List<string>{ lessonDefinitionId },
                            NewCurrentLessonDefinitions = new List<string>(),
                            UpdatedXpGroupsPoints = new Dictionary<string,UserXpScore>()
                        };

                        return response;
                    }
                    else
                    {
                        // Unlike SkipLesson's failure branch, this one returns empty collections
                        // rather than null ones, so callers can enumerate them without a null
                        // check.
                        var response = new ResponseCompleteLesson() 
                        { 
                            CourseId = String.Empty,
                            Error = (int)EGeneralError.UnknownError,
                            UpdatedXpGroupsPoints = new Dictionary<string, UserXpScore>(),
                            NewCurrentLessonDefinitions = new List<string>(),
                            NewCompletedLessonDefinitions = new List<string>()
                        };
                        return response;

                    }
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "CompleteLesson");
                    return null;
                }
            });
        }

        /// <summary>
        /// Only LessonsCourseMapDto and DynamicCourseMapDto are looked up. Any other T leaves
        /// courseMap null and returns UnknownError.
        /// </summary>
        public Task<ResponseGetCourseData<T>> GetCourseData<T>(string courseId, String language) where T : CourseMapDto
        {
            return Task.Run(() =>
            {
                try
                {
                    var response = new ResponseGetCourseData<T>();

                    CourseMapDto courseMap = null;
                    // The comparison is exact type equality, so a subclass of either map type
                    // falls through both branches and ends as UnknownError.
                    if(typeof(T) == typeof(LessonsCourseMapDto))
                    {
                        courseMap = localRepository.Get<LessonsCourseMapDto>(p => p.CourseId == courseId);
                    }
                    else if (typeof(T) == typeof(DynamicCourseMapDto))
                    {
                        courseMap = localRepository.Get<DynamicCourseMapDto>(p => p.CourseId == courseId);
                    }
                    

                    if (courseMap != null)
                    {
                        // Lesson definitions are loaded only once a map exists. An empty list
                        // still counts as NoError.
                        List<LessonDefinitionDto> lessonDefinitions = localRepository.GetList<LessonDefinitionDto>(p => p.CourseId == courseId);

                        // The cast to T matches because the branch fetched the repository type
                        // equal to T.
                        response = new ResponseGetCourseData<T>()
                        {
                            CourseMap = (T)courseMap,
                            LessonDefinitions = lessonDefinitions,
                            Error = EGetCourseData.NoError
                        };
                    }
                    else
                    {
                        // On failure both CourseMap and LessonDefinitions are null, and the error
                        // is the EGetCourseData enum rather than an int code.
                        response = new ResponseGetCourseData<T>()
                        {
                            CourseMap = null,
                            LessonDefinitions = null,
                            Error = EGetCourseData.UnknownError
                        };
                    }

                    return response;
                }
                catch (Exception ex)
                {
                    logger.Error(ex, "GetCourseData");
                    return null;
                }
            });
        }

        public Task<ResponseBasic> OpenCourseWithAccessCode(string courseId, string accessCode)
        {
            // Access codes need the server, so offline the answer is a failed response.
            return Task.FromResult(new ResponseBasic() { Error = (int)EGeneralError.UnknownError });
        }
    }
}
