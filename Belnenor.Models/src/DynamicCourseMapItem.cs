/*
 * A positioned image on a dynamic course map whose lesson and kit links live in the Properties
 * dictionary. Both getters return string.Empty when Properties is null or lacks the key, so
 * DynamicCourseMap never gets null or a KeyNotFoundException from them.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
	public class DynamicCourseMapItem
	{
		public int X { get; set; }
		public int Y { get; set; }
		public int Width { get; set; }
		public string ImageUrl { get; set; }
		public EDynamicMapItemType MapItemType { get; set; }
		public Dictionary<EMapItemProperty, string> Properties { get; set; }

		public string GetLessonDefinitionId()
		{
		    if (Properties != null && Properties.ContainsKey(EMapItemProperty.LessonDefinition))
		    {
		        return Properties[EMapItemProperty.LessonDefinition];
		    }

            return string.Empty;
		}

		public string GetKitId()
		{
			if (Properties != null && Properties.ContainsKey(EMapItemProperty.Kit))
			{
				return Properties[EMapItemProperty.Kit];
			}

			return string.Empty;
		}
	}
}
