/*
 * Answers lesson progress questions from a single UserStats object and applies skip, completion
 * and experience-point updates to it in place. SetUserProgress must come first: every query except
 * GetXpPoints reads the stats' collections directly. Skipping and completing both end in
 * UpdateNextLessons, which moves the course's next-lesson list forward.
 */
using System;
using System.Collections.Generic;
using Belnenor.Models;

namespace Belnenor.Core.Data
{
    public class UserProgressData : IUserProgressData
    {
        private UserStats userStats;
        public void SetUserProgress(UserStats userStats)
        {
            this.userStats = userStats;
        }

        public bool IsLessonDone(string lessonDefinitionId)
        {
            if (userStats.SkippedLessonDefinitions.Contains(lessonDefinitionId) || userStats.CompletedLessonDefinitions.Contains(lessonDefinitionId))
            {
                return true;
            }
            return false;
        }

        public bool IsLessonCompleted(string lessonDefinitionId)
        {
            if (userStats.CompletedLessonDefinitions.Contains(lessonDefinitionId))
            {
                return true;
            }
            return false;
        }

        public bool IsLessonSkipped(string lessonDefinitionId)
        {
            if (userStats.SkippedLessonDefinitions.Contains(lessonDefinitionId))
            {
                return true;
            }
            return false;
        }

        public bool IsCreativeLessonCompleted(string lessonDefinitionId)
        {
            if (userStats.CompletedCreativeLessons.Contains(lessonDefinitionId))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// False both when the course has no next-lesson entry and when that entry lacks the
        /// lesson.
        /// </summary>
        public bool IsLessonNext(string courseId, string lessonDefinitionId)
        {
            if (userStats.NextCoursesLesson.ContainsKey(courseId) && userStats.NextCoursesLesson[courseId].Contains(lessonDefinitionId) )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null before SetUserProgress has been given stats.
        /// </summary>
        public Dictionary<string, UserXpScore> GetXpPoints()
        {
            if(userStats != null) 
                return userStats.XpGroupPoints;

            return null;
        }

        public void UpdateXpPoints(Dictionary<string, UserXpScore> updatedXpPoints)
        {
            if (updatedXpPoints != null)
            {
                // Each key in the update overwrites or adds its score; keys absent from the update
                // keep their old values.
                foreach (var item in updatedXpPoints)
                {
                    userStats.XpGroupPoints[item.Key] = item.Value;
                }
            }
        }

        public void UpdateLessonSkipped(string lessonDefinitionId, List<string> newCurrentLessonDefinitions, string courseId)
        {
            // The check keeps the id from being listed twice when a lesson is skipped again.
            if (!userStats.SkippedLessonDefinitions.Contains(lessonDefinitionId))
            {
                userStats.SkippedLessonDefinitions.Add(lessonDefinitionId);
            }
            UpdateNextLessons(lessonDefinitionId, newCurrentLessonDefinitions, courseId);
        }

        public void UpdateLessonCompleted(string lessonDefinitionId, List<string> newCurrentLessonDefinitions, string courseId)
        {
            if (!userStats.CompletedLessonDefinitions.Contains(lessonDefinitionId))
            {
                userStats.CompletedLessonDefinitions.Add(lessonDefinitionId);
            }   
            UpdateNextLessons(lessonDefinitionId, newCurrentLessonDefinitions, courseId);
        }

        /// <summary>
        /// Removes the finished lesson from the course's next list, creating an empty list for a
        /// new course, then appends the new next lessons. Example: next for course c1 is [a, b];
        /// completing a with [c] leaves [b, c]. An empty course id leaves the next lists unchanged,
        /// and List.Remove drops just the first occurrence.
        /// </summary>
        private void UpdateNextLessons(string lessonDefinitionId, List<string> newCurrentLessonDefinitions, string courseId)
        {
            if (!String.IsNullOrEmpty(courseId))
            {
                if (userStats.NextCoursesLesson.ContainsKey(courseId))
                {
                    userStats.NextCoursesLesson[courseId].Remove(lessonDefinitionId);
                }
                else
                {
                    userStats.NextCoursesLesson.Add(courseId, new List<string>());
                }
                if (newCurrentLessonDefinitions != null && newCurrentLessonDefinitions.Count > 0)
                {
                    userStats.NextCoursesLesson[courseId].AddRange(newCurrentLessonDefinitions);
                }
            }
        }
    }
}
