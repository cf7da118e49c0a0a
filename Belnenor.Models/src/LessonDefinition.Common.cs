/*
 * Describes a lesson in a course: its resources, XP dictionaries, dependencies and type. Two
 * read-only helpers inspect Resources. IsIntroExists checks the second entry's Url, and GetImages
 * gathers every non-empty Url in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Belnenor.Models
{
	public class LessonDefinition
	{
		public string Id { get; set; }
		public string CourseId { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public List<Resource> Resources { get; set; }
		public string MainLessonVersionId { get; set; }
		public Dictionary<string, int> XpPoints { get; set; }
		public Dictionary<string, int> CreativeXpPoints { get; set; }
		public List<string> DependedOnLessonDefinitions { get; set; }
		public Dictionary<string, int> DependedOnXpPoints { get; set; }
		public ELessonType Type { get; set; }
		public string TimeToMake { get; set; }
		public bool IsCreativeModeAllowed { get; set; }
		public string RelatedKitId { get; set; }
        /// <summary>
        /// A public field, unlike the other members, which are all properties.
        /// </summary>
        public KitSuggestion KitSuggestion;

	    /// <summary>
	    /// True only if there are at least two resources and the second has a Url; a null list
	    /// gives false.
	    /// </summary>
	    public bool IsIntroExists
	    {
	        get
	        {
                return Resources != null && Resources.Count >= 2 && !string.IsNullOrEmpty(Resources[1].Url);
	        }
	    }

		/// <summary>
		/// Returns a new list, empty when Resources is null or empty. For example, Urls ["a", null,
		/// "", "b"] give ["a", "b"]. A null element inside Resources throws.
		/// </summary>
		public List<string> GetImages()
		{
			var result = new List<string>();

			if (Resources != null && Resources.Count > 0)
			{
				result.AddRange(Resources.Where(p=>!string.IsNullOrEmpty(p.Url)).Select(p=>p.Url));
			}

			return result;
		}
	}
}
