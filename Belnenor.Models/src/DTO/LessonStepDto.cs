/*
 * One lesson step for clients: step and group numbers, a title, positioned texts and tips,
 * resources, an integer template type, positioned step icons and optional extra data such as
 * materials.
 */
using System.Collections.Generic;

namespace Belnenor.Models.DTO
{
    public class LessonStepDto
    {
        public int StepId { get; set; }
        public int GroupId { get; set; }
        public string Title { get; set; }
        public IList<PositionTextDto> Texts { get; set; }
        public IList<PositionTipDto> Tips { get; set; }
        public IList<ResourceDto> Resources { get; set; }
        public int TemplateType { get; set; }
        public List<PositionResourceDto> StepIcons { get; set; }
        public LessonStepExtraDataDto ExtraData { get; set; }
    }
}
