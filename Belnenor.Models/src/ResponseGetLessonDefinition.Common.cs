/*
 * Error code plus one lesson definition DTO.
 */
using Belnenor.Models.DTO;

namespace Belnenor.Models
{
	public class ResponseGetLessonDefinition : ResponseBasic
	{
		public LessonDefinitionDto LessonDefinition { get; set; }
	}
}
