/*
 * Declares the in-memory course store: saving and clearing course lists, kits and per-course
 * details, and looking up courses, kits, lessons and product codes by id. It also carries the
 * lesson version and definition to open first.
 */
using System.Collections.Generic;
using Belnenor.Models;

namespace Belnenor.Core.Data
{

    public interface ICoursesData
    {
        LessonVersion InitialOpenedLessonVersion { get; set; }
        LessonDefinition InitialOpenedLessonDefinition { get; set; }
        /// <summary>
        /// Callers only read navigation here; it is set through SaveCoursesList.
        /// </summary>
        DefaultCourseNavigation CoursesNavigation { get; }
        void ClearData();
        CourseData GetCourseDataById(string courseId);
        void SaveCoursesList(List<Course> courses, DefaultCourseNavigation navigation);
        void SaveKitsList(List<Kit> kits);
        void AddCourseData(CourseData courseData);
        Course GetCourseById(string courseId);
        List<Course> GetCoursesList();
        IList<Kit> GetCourseKits(string courseId);
        IList<Kit> GetKits(IList<string> kitsIds);
        Kit GetKitById(string kitId);
        List<string> GetCourseProductIds();
        Course GetCourseByProductId(string productId);
        LessonDefinition GetLessonDefinition(string lessonDefinitionId);
        LessonVersion GetLessonVersion(string lessonVersionId);
    }
}
