/*
 * Optional extra data on a lesson step, holding only a materials list.
 */
namespace Belnenor.Models.DTO
{
    public class LessonStepExtraDataDto
    {
        public ExtraDataMaterialsDto ExtraDataMaterials { get; set; }
    }
}
