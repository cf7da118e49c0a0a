/*
 * Turns one LessonStep into display state for a step page. The first text becomes the title, and
 * the first resource supplies the URL, thumbnail and type. Flags and the font factor come from the
 * caller, and a materials list is built from the step's extra data when it has one.
 */
using System.Collections.Generic;
using Belnenor.Models;
using Belnenor.Services.Managers;

namespace Belnenor.Core.ViewModels.LessonsV2
{
    public class LessonStepViewModel : LessonBaseStepViewModel
    {
        public string Title { get; }
        public string Url { get; set; }
        public string ThumbUrl { get; }
        public EResourceType ResourceType { get; }
        public IList<PositionResource> StepIcons { get; }
        public List<PositionTip> Tips { get; }
        public bool IsFirstScreenStep { get; }
        public bool IsLastStep { get; }
        public float FontSizeFactor { get; }
        public bool IsOfflineMode { get; }
        public LessonMaterialsListViewModel MaterialsViewModel { get; set; }

        public LessonStepViewModel(LessonStep lessonStep, bool isLastStep, bool isOfflineMode, float fontSizeFactor, bool isFirstScreenStep) : base(lessonStep)
        {
            // These defaults hold when the step has no texts or no resources, so such a step still
            // gets empty strings and the Image type.
            ResourceType = EResourceType.Image;
            Title = string.Empty;
            Url = string.Empty;
            ThumbUrl = string.Empty;
            // Texts and Resources are read without a null check, so both must be set on every step
            // passed in.
            if (lessonStep.Texts.Count > 0)
            {
                Title = lessonStep.Texts[0].Text;
            }
            if (lessonStep.Resources.Count > 0)
            {
                Url = lessonStep.Resources[0].Url;
                ThumbUrl = lessonStep.Resources[0].ThumbUrl;
                ResourceType = lessonStep.Resources[0].Type;
            }
            // StepIcons and Tips are taken from the step as the same list objects, so changes to
            // them show on both sides.
            StepIcons = lessonStep.StepIcons;
            Tips = lessonStep.Tips;
            IsLastStep = isLastStep;
            IsFirstScreenStep = isFirstScreenStep;
            FontSizeFactor = fontSizeFactor;
            IsOfflineMode = isOfflineMode;
            // MaterialsViewModel stays null unless the whole chain ExtraData, ExtraDataMaterials
            // and Materials is present.
            if (lessonStep.ExtraData != null && lessonStep.ExtraData.ExtraDataMaterials != null && lessonStep.ExtraData.ExtraDataMaterials.Materials != null)
            {
                MaterialsViewModel = new LessonMaterialsListViewModel(lessonStep.ExtraData.ExtraDataMaterials.Materials);
            }
        }
    }
}
