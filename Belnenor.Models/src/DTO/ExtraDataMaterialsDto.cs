/*
 * Wraps the list of materials attached to a lesson step's extra data.
 */
using System.Collections.Generic;

namespace Belnenor.Models.DTO
{
    public class ExtraDataMaterialsDto
    {
        public List<LessonMaterialDto> Materials { get; set; }
    }
}
