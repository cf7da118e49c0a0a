using System;

namespace Belnenor.Models.DTO
{
    public class KitSuggestionDto
    {
        /// <summary>
        /// String value of Id of Kit
        /// </summary>
        public string SuggestionKitId { get; set; }

        public string SuggestionKitText { get; set; }

        /// <summary>
        /// Plain int with no unit given in this type.
        /// </summary>
        public int SuggestionKitDelay { get; set; }
    }
}
