/*
 * One step of a lesson with a group id, positioned texts, icons and tips, resources, a template
 * type and extra data that carries materials.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
    public class LessonStep
    {
        public int StepId { get; set; }
        public int GroupId { get; set; }
        public string Title { get; set; }
        public List<PositionText> Texts { get; set; }
        public List<Resource> Resources { get; set; }
        public ETemplateType TemplateType { get; set; }
        public List<PositionResource> StepIcons { get; set; }
        public List<PositionTip> Tips { get; set; }
        public LessonStepExtraData ExtraData { get; set; }
    }
}
