/*
 * Declares the lesson progress store: loading a user's stats, asking whether a lesson is done,
 * skipped, completed or next in a course, and updating experience points and lesson state.
 */
using Belnenor.Models;
using System.Collections.Generic;

namespace Belnenor.Core.Data
{
    public interface IUserProgressData
    {
        void SetUserProgress(UserStats userStats);
        bool IsLessonDone(string lessonDefinitionId);
        Dictionary<string, UserXpScore> GetXpPoints();
        bool IsLessonSkipped(string lessonDefinitionId);
        bool IsLessonCompleted(string lessonDefinitionId);
        bool IsCreativeLessonCompleted(string lessonDefinitionId);
        bool IsLessonNext(string courseId, string lessonDefinitionId);
        void UpdateXpPoints(Dictionary<string, UserXpScore> updatedXpPoints);
        /// <summary>
        /// The list passes the lessons that become next in the given course.
        /// </summary>
        void UpdateLessonSkipped(string lessonDefinitionId, List<string> newCurrentLessonDefinitions, string courseId);
        void UpdateLessonCompleted(string lessonDefinitionId, List<string> newCurrentLessonDefinitions, string courseId);
    }
}
