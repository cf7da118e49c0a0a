/*
 * Holds the application-wide settings as one object. These are the title, the contact address, a
 * string-to-string language map, the client update rules, video length and quality limits, several
 * link strings, and nested objects for progress-bar thumbnails, the shop, kit suggestions and
 * resources.
 */
using System;
using System.Collections.Generic;

namespace Belnenor.Models
{
    public class ApplicationConfiguration
    {
        public string Id { get; set; }
        public string ApplicationTitle { get; set; }
        public string ContactEmail { get; set; }
        public Dictionary<string, string> Languages { get; set; }
        public bool IsClientForceUpdate { get; set; }
        public string MinimumClientVersion { get; set; }
        public string AppStoreUrl { get; set; }
        public TimeSpan VideoMaxLength { get; set; }
        /// <summary>
        /// Stored here as the EVideoQuality enum, while ApplicationConfigurationDto holds the same
        /// setting as an int.
        /// </summary>
        public EVideoQuality VideoRecordQuality { get; set; }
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
        public ProgressbarThumbnailConfiguration ProgressbarThumbnailConfiguration { get; set; }
        public ShopConfiguration ShopConfiguration { get; set; }
        public KitSuggestion KitSuggestion { get; set; }
        public ResourcesConfiguration ResourcesConfiguration { get; set; }

        public ApplicationConfiguration()
        {
            // Every new instance starts with the same fixed Id value, so all instances share one
            // Id unless a caller overwrites it.
            Id = "id";
        }
    }
}
