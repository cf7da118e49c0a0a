/*
 * Holds one main menu entry for display. It copies an item's title, type, display type, image and
 * data, and adds an availability flag that the caller decides. It also supplies the localized text
 * shown when the entry is not available offline.
 */
using Belnenor.Models;

namespace Belnenor.Core.ViewModels
{
    public class MainMenuItemViewModel : TranslatableViewModel
    {
        public bool IsAvailable { get; set; }

        public string Title { get; set; }

        public EMainMenuItemType Type { get; set; }

        public EMainMenuItemDisplayType DisplayType { get; set; }

        public string ImageUrl { get; set; }

        public string Data { get; set; }

        public MainMenuItemViewModel(MainMenuItem item, bool isAvailable)
        {
            IsAvailable = isAvailable;
            Title = item.Title;
            Type = item.Type;
            DisplayType = item.DisplayType;
            ImageUrl = item.ImageUrl;
            Data = item.Data;
        }

        public string NotAvailableOfflineText
        {
            get 
            {
                // The text key is looked up exactly as written.
                return GetText("offlineNotAvailalbe");
            }
        }
    }
}
