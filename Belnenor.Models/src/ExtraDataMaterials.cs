/*
 * Wraps the list of materials attached to a lesson step's extra data.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
    public class ExtraDataMaterials
    {
        public List<LessonMaterial> Materials { get; set; }
    }
}
