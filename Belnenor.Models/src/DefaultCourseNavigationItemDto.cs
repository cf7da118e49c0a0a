/*
 * One node of the default course navigation, with its Id, texts, order, image, linked course and
 * kits.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
    public class DefaultCourseNavigationItemDto
    {
        public string ItemId { get; set; }
        /// <summary>
        /// Nodes sit in a flat list, and ParentId and Order are the only fields that relate one
        /// node to another.
        /// </summary>
        public string ParentId { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string AlternativeTitle { get; set; }
        public string Description { get; set; }
        public int Order { get; set; }
        public Resource Image { get; set; }
        public string CourseId { get; set; }
        public IList<string> CourseKits { get; set; }
    }
}
