/*
 * Client-facing form of the application settings, mostly matching ApplicationConfiguration. It
 * differs in a few ways: the video quality is an int, KitSuggestion is a KitSuggestionDto, and
 * there is an extra ThumbnailsProgressBarEnabled flag with no counterpart in the source class. The
 * static Create method is the only conversion shown, and it fills just part of the object.
 */
using System;
using System.Collections.Generic;

namespace Belnenor.Models.DTO
{
    public class ApplicationConfigurationDto
    {
        public string ApplicationTitle { get; set; }
        public string ContactEmail { get; set; }
        public Dictionary<string, string> Languages { get; set; }
        public TimeSpan VideoMaxLength { get; set; }
        public int VideoRecordQuality { get; set; }
        public string FirstLessonDefinitionId { get; set; }
        public string AboutUsUrl { get; set; }
        public string WebsiteUrl { get; set; }
        public string AppUrl { get; set; }
        public string AppWebsiteUrl { get; set; }
        public string AppFacebookUrl { get; set; }
        public string FacebookUrl { get; set; }
        public int GuideTimes { get; set; }
        public bool IsGalleryMenuAvailable { get; set; }
        public float FontSizeFactor { get; set; }
        public bool DisableMaterialsTitles { get; set; }
        public bool ThumbnailsProgressBarEnabled { get; set; }
        public ShopConfiguration ShopConfiguration { get; set; }
        public KitSuggestionDto KitSuggestion { get; set; }
        public ResourcesConfiguration ResourcesConfiguration { get; set; }

        public ProgressbarThumbnailConfiguration ProgressbarThumbnailConfiguration { get; set; }

        /// <summary>
        /// Copies only ApplicationTitle, GuideTimes, IsGalleryMenuAvailable, FontSizeFactor and
        /// DisableMaterialsTitles. Every other property keeps its default (null, 0, false or
        /// TimeSpan.Zero) and must be set by the caller. A null argument throws
        /// NullReferenceException.
        /// </summary>
        public static ApplicationConfigurationDto Create(ApplicationConfiguration appConfiguration)
        {
            return new ApplicationConfigurationDto
                       {
                           ApplicationTitle = appConfiguration.ApplicationTitle,
                           GuideTimes = appConfiguration.GuideTimes,
                           IsGalleryMenuAvailable = appConfiguration.IsGalleryMenuAvailable,
                           FontSizeFactor = appConfiguration.FontSizeFactor,
                           DisableMaterialsTitles = appConfiguration.DisableMaterialsTitles
                       };
        }
    }
}
