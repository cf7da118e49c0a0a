/*
 * Course data sent to clients: names and descriptions, order and counts, resources and a cover
 * image, kit purchase settings, the map type, kit identifiers, an optional kit suggestion and the
 * access requirements.
 */
using System.Collections.Generic;

namespace Belnenor.Models.DTO
{
    public class CourseDto
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string AlternativeName { get; set; }
        public string Description { get; set; }
        public string AlternativeSubtitle { get; set; }
        public bool IsClosedMap { get; set; }
        public int CourseOrder { get; set; }
        public int LessonsNumber { get; set; }
        public IList<ResourceDto> Resources { get; set; }
        public ResourceDto Image { get; set; }
        public string PurchaseKitUrl { get; set; }
        public bool IsPurchaseKitEnabled { get; set; }
        public ECourseMapType MapType { get; set; }
        public int HoursNumber { get; set; }

        /// <summary>
        /// Kits linked to the course, as plain strings.
        /// </summary>
        public IList<string> CourseKits { get; set; }

        public KitSuggestionDto KitSuggestion { get; set; }

        public CourseAccessDataDto AccessData { get; set; }
    }
}
