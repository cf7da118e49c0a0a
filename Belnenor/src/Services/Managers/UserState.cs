/*
 * Holds what the app currently has selected: language, user group, and the current course, lesson
 * definition and lesson version ids, plus completion flags. Other code sets these ids, for example
 * LessonManager.LoadLesson. The lookup methods turn them into objects through the course data in
 * ICoursesData. When that data lacks them, they fall back to the initially opened definition and
 * version stored there.
 */
using Belnenor.Common;
using Belnenor.Core.Data;
using Belnenor.Core.Repository;
using Belnenor.DataApi.Services;
using Belnenor.Models;
using Belnenor.Models.DTO;
using AutoMapper;
using System;

namespace Belnenor.Services.Managers
{
    /// <summary>
    /// The plugin that holds all the states that currently exists in the app (current page, course, lesson and more) and the state of the user in the app  
    /// </summary>
    public class UserState : IUserState
    {
        private readonly ICoursesData coursesData;

        public string Language { get; set; }
        public string UserGroupId { get; set; }
        public string CurrentLessonDefinitionId { get; set; }
        public string CurrentLessonId { get; set; }
        public string CurrentCourseId { get; set; }
        public bool HasCompletedLesson { get; set; }
        public bool HasSkippedLesson { get; set; }

        public UserState(ICoursesData coursesData)
        {
            this.coursesData = coursesData; 
            // Language and group start empty rather than null. The current ids start null until
            // something sets them.
            this.Language = String.Empty;
            this.UserGroupId = String.Empty;
        }

        public LessonDefinition GetCurrentLessonDefinition()
        {
            // Only null is rejected here, unlike GetCurrentLesson, which also rejects an empty id.
            if (CurrentLessonDefinitionId == null) { return null; }

            CourseData courseData = GetCurrentCourseData();
            if (courseData != null)
            {
                // The current course data is searched first. The initially opened definition is
                // used only when it does not have the id or no course data is found.
                if (courseData.LessonDefinitions.ContainsKey(CurrentLessonDefinitionId))
                    return courseData.LessonDefinitions[CurrentLessonDefinitionId];
            }

            // lesson was not imported to db - local json
            if (this.coursesData.InitialOpenedLessonDefinition != null && this.coursesData.InitialOpenedLessonDefinition.Id == this.CurrentLessonDefinitionId)
            {
                return this.coursesData.InitialOpenedLessonDefinition;
            }

            return null;

        }
        public string CurrentLessonVersionId
        {
            get
            {
                // Derived from GetCurrentLesson on every read, so it is empty whenever the lesson
                // cannot be resolved, even if CurrentLessonId is set.
                LessonVersion currentLesson = this.GetCurrentLesson();
                if (currentLesson != null)
                {
                    return currentLesson.Id;
                }

                return string.Empty;
            }
        }
        public LessonVersion GetCurrentLesson()
        {
            if (string.IsNullOrEmpty(this.CurrentLessonId)) { return null; }

            CourseData courseData = GetCurrentCourseData();
            if (courseData != null)
            {
                if (courseData.Lessons.ContainsKey(this.CurrentLessonId))
                    return courseData.Lessons[this.CurrentLessonId];
            }

            // lesson was not imported to db - local json
            if (this.coursesData.InitialOpenedLessonVersion != null && this.coursesData.InitialOpenedLessonVersion.Id == this.CurrentLessonId)
            {
                return this.coursesData.InitialOpenedLessonVersion;
            }

            return null;
        }

        public CourseData GetCurrentCourseData()
        {
            // Both lesson lookups go through this, so their course-data search depends on
            // CurrentCourseId naming the lesson's course.
            return this.coursesData.GetCourseDataById(this.CurrentCourseId);
        }
    }
}
