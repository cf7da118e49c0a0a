/*
 * Keeps course, kit and per-course detail data in memory and answers lookups against it.
 * SaveCoursesList and SaveKitsList store the caller's lists by reference, AddCourseData fills a
 * dictionary keyed by course id, and the Get methods search those stores by id or product code.
 * Lesson lookups scan every stored CourseData, so they find only lessons of courses added through
 * AddCourseData. ClearData empties the stores in place so the object can be filled again.
 */
using System;
using System.Collections.Generic;
using Belnenor.Models;
using System.Linq;

namespace Belnenor.Core.Data
{
    public class CoursesData : ICoursesData
    {
        /// <summary>
        /// Null until SaveKitsList is called; the kit lookups treat that as no kits.
        /// </summary>
        private List<Kit> kits;
        private List<Course> coursesBasicData;
        /// <summary>
        /// Keyed by CourseData.CourseId; adding a second entry with the same id replaces the first.
        /// </summary>
        private Dictionary<string,CourseData> coursesFullData;
        public DefaultCourseNavigation CoursesNavigation { get; private set; }
        public LessonVersion InitialOpenedLessonVersion { get; set; }
        public LessonDefinition InitialOpenedLessonDefinition { get; set; }

        public CoursesData()
        {
            coursesBasicData = new List<Course>();
            coursesFullData = new Dictionary<string, CourseData>();
            CoursesNavigation = null;
        }

        public List<Course> GetCoursesList()
        {
            return coursesBasicData;
        }

        /// <summary>
        /// Returns the first match over the dictionary's values, or null when no stored course has
        /// the id.
        /// </summary>
        public LessonDefinition GetLessonDefinition(string lessonDefinitionId)
        {
            foreach (CourseData courseData in coursesFullData.Values)
            {
                var lessonDefinition = courseData.GetLessonDefinition(lessonDefinitionId);
                if (lessonDefinition != null)
                    return lessonDefinition;
            }
            return null;
        }

        public LessonVersion GetLessonVersion(string lessonVersionId)
        {
            foreach (CourseData courseData in coursesFullData.Values)
            {
                var lessonVersion = courseData.GetLessonVersion(lessonVersionId);
                if (lessonVersion != null)
                    return lessonVersion;
            }
            return null;
        }

        /// <summary>
        /// When no navigation is passed, one is built from the new course list, so
        /// CoursesNavigation is set after any call.
        /// </summary>
        public void SaveCoursesList(List<Course> courses, DefaultCourseNavigation coursesNavigation)
        {
            coursesBasicData = courses;
            if (coursesNavigation != null)
            {
                CoursesNavigation = coursesNavigation;
            }
            else
            {
                CoursesNavigation = DefaultCourseNavigation.CreateBasedOnCourses(courses);
            }
        }

        public void SaveKitsList(List<Kit> kits)
        {
            this.kits = kits;
        }

        public IList<Kit> GetCourseKits(string courseId)
        {
            var course = coursesBasicData.FirstOrDefault(p => p.Id == courseId);

            if (course != null && course.CourseKits != null && kits != null)
            {
                // Keeps kits in the order of the saved kit list, not of CourseKits; ids with no
                // matching kit are ignored.
                return kits.Where(kit => course.CourseKits.Any(kitId => kitId == kit.Id)).ToList();
            }
            // An unknown course, a course without kit ids, or unsaved kits all give a new empty
            // list rather than null.
            return new List<Kit>();
        }

        public IList<Kit> GetKits(IList<string> kitIds)
        {
            if (kits == null || kitIds == null)
            {
                return new List<Kit>();
            }
            return kits.Where(k => kitIds.Contains(k.Id)).ToList();
        }

        /// <summary>
        /// Returns null when kits were never saved or no kit has that id.
        /// </summary>
        public Kit GetKitById(string kitId)
        {
            return kits?.FirstOrDefault(p => p.Id == kitId);
        }

        public void AddCourseData(CourseData courseData)
        {
            if (courseData != null)
                coursesFullData[courseData.CourseId] = courseData;
        }

        public CourseData GetCourseDataById(string courseId)
        {
            if (String.IsNullOrEmpty(courseId))
                return null;

            if (coursesFullData.ContainsKey(courseId))
                return coursesFullData[courseId];

            return null;
        }

        public Course GetCourseById(string courseId)
        {       
            return coursesBasicData.FirstOrDefault(p => p.Id == courseId);
        }

        public void ClearData()
        {
            // Clears in place, so lists passed to SaveCoursesList and SaveKitsList are emptied for
            // their other holders too; CoursesNavigation keeps its value.
            if (coursesBasicData != null)
                coursesBasicData.Clear();
            if (coursesFullData != null)
                coursesFullData.Clear();
            if (kits != null)
                kits.Clear();
            InitialOpenedLessonVersion = null;
            InitialOpenedLessonDefinition = null;
        }

        public List<string> GetCourseProductIds()
        {
            List<string> productIds = new List<string>();
            foreach (Course course in coursesBasicData)
            {
                // Only courses that require an access code contribute, so a course with a product
                // code but no such requirement is left out.
                if (course.AccessData != null && course.AccessData.IsAccessCodeRequired)
                    productIds.Add(course.AccessData.ProductCode);
            }
            return productIds;
        }

        public Course GetCourseByProductId(string productId)
        {
            foreach (Course course in coursesBasicData)
            {
                // Matches on ProductCode alone, whether or not an access code is required.
                if (course.AccessData != null && course.AccessData.ProductCode == productId)
                {
                    return course;
                }
            }
            return null;
        }
    }
}
