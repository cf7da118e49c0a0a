/*
 * Lesson definition as sent to clients. It holds the definition's identity and course link, text
 * and resources, XP point maps, the main version Id, dependency lists, time to make, an integer
 * type, the creative mode flag and kit links.
 */
using System.Collections.Generic;

namespace Belnenor.Models.DTO
{
    public class LessonDefinitionDto
    {
        public string Id { get; set; }
        public string CourseId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public IList<ResourceDto> Resources { get; set; }
        public IDictionary<string, int> XpPoints { get; set; }
        public IDictionary<string, int> CreativeXpPoints { get; set; }
        public string MainLessonVersionId { get; set; }
        public IDictionary<int, int> DependedOnXpPoints { get; set; }
        public IList<string> DependedOnLessonDefinitions { get; set; }
        /// <summary>
        /// A string here, whereas LessonVersionDto and LessonVersion hold TimeToMake as a TimeSpan.
        /// </summary>
        public string TimeToMake { get; set; }
        public int Type { get; set; }

        public bool IsCreativeModeAllowed { get; set; }

        public string RelatedKitId { get; set; }

        public KitSuggestionDto KitSuggestion { get; set; }
    }
}
