/*
 * Client form of LessonVersion, carrying its texts, settings, images, info layout, time to make,
 * ingredients, step groups and steps, creators and content version number. Unlike LessonVersion it
 * has no LessonDefinitionId or ShowGallery and no helper methods.
 */
using System;
using System.Collections.Generic;

namespace Belnenor.Models.DTO
{
    public class LessonVersionDto
    {
        public string Id { get; set; }
        public string AlternativeTitle { get; set; }
        public string SubTitle { get; set; }
        public string Description { get; set; }
        public string CustomFinishText { get; set; }
        public LessonSettingsDto LessonSettings { get; set; }
        public ResourceDto InfoImage { get; set; }
        public ResourceDto LogoImage { get; set; }
        public LessonInfoPositionDto LessonInfoPosition { get; set; }
        public ResourceDto IngredientsImage { get; set; }
        public TimeSpan TimeToMake { get; set; }
        public IList<LessonMaterialDto> Ingredients { get; set; }
        public IDictionary<int, string> LessonStepsGroups { get; set; }
        public IList<LessonStepDto> LessonSteps { get; set; }
        public IList<string> Creators { get; set; }
        public int ContentVersion { get; set; }
    }
}
