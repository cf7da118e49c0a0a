/*
 * Extra step data holding only the materials wrapper.
 */
namespace Belnenor.Models
{
    public class LessonStepExtraData
    {
        public ExtraDataMaterials ExtraDataMaterials { get; set; }
    }
}
