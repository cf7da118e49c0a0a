/*
 * Base for lesson step view models, copying a step's group and step ids and, when present, its
 * leading image into read-only properties.
 */
using Belnenor.Models;
using System;

namespace Belnenor.Core.ViewModels.LessonsV2
{
    public abstract class LessonBaseStepViewModel : TranslatableViewModel
    {
        public LessonBaseStepViewModel(LessonStep lessonStep)
        {
            this.GroupId = lessonStep.GroupId;
            this.StepId = lessonStep.StepId;
           
            // Both URLs are set only when the first resource is an Image with a non-empty
            // ThumbUrl; in every other case, including no resources at all, both stay null.
            if (lessonStep.Resources != null && lessonStep.Resources.Count > 0 &&
                lessonStep.Resources[0].Type == EResourceType.Image &&
                !string.IsNullOrEmpty(lessonStep.Resources[0].ThumbUrl))
            {
                this.ThumbImageUrl = lessonStep.Resources[0].ThumbUrl;
                this.ImageUrl = lessonStep.Resources[0].Url;
            }
        }

        public int GroupId { get; }

        public int StepId { get; }

        public string ThumbImageUrl { get; }

        public string ImageUrl { get; }
    }
}
