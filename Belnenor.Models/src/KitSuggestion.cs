/*
 * Which kit to suggest, the text to show and a delay held as an int.
 */
namespace Belnenor.Models
{
    public class KitSuggestion
    {

        public string SuggestionKitId { get; set; }
        public string SuggestionKitText { get; set; }
        public int SuggestionKitDelay { get; set; }

    }
}
