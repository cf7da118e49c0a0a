/*
 * Builds one MainMenuItemViewModel per menu item in appData and decides whether each is available.
 * Online, every item is available. Offline, the result depends on the item type, and Course and
 * Project items ask dataModeManager about the id held in Data.
 */
using Belnenor.DataApi.Local;
using Belnenor.DataApi.Server;
using Belnenor.Models;
using System;
using System.Collections.Generic;
using MvvmCross.Commands;
using Belnenor.Core.Data;
using Belnenor.Common;

namespace Belnenor.Core.ViewModels
{
    public class MainMenuItemsViewModel : TranslatableViewModel
    {
        private readonly IAppData appData;

        public List<MainMenuItemViewModel> MenuItems { get; set; }

        public MainMenuItemsViewModel(IAppData appData, IDataModeManager dataModeManager)
        {
            // The offline mode is read only once, in the constructor, so availability does not
            // follow later mode changes.
            bool isOffline = dataModeManager.IsOfflineMode;
            this.appData = appData;

            MenuItems = new List<MainMenuItemViewModel>();
            foreach (var item in appData.MenuItems)
            {
                // Starts as available, so any type the switch does not name stays usable offline.
                var isAvailable = true;
                if (isOffline)
                {
                    switch (item.Type)
                    {
                        case EMainMenuItemType.Courses:
                            isAvailable = true;
                            break;
                        case EMainMenuItemType.Course:
                            // For Course and Project items, Data holds the id that is checked for
                            // offline availability.
                            isAvailable = dataModeManager.IsOfflineCourseAvailable(item.Data);
                            break;
                        case EMainMenuItemType.Project:
                            isAvailable = dataModeManager.IsOfflineProjectAvailable(item.Data);
                            break;
                        case EMainMenuItemType.Shop:
                            isAvailable = false;
                            break;
                        case EMainMenuItemType.Url:
                            isAvailable = true;
                            break;
                        default:
                            break;
                    }
                }
                
                MenuItems.Add(new MainMenuItemViewModel(item, isAvailable));
            }
        }

        public int ItemsCount
        {
            get
            {
                // MenuItems has a public setter and can be set to null, so this reports 0 in that
                // case.
                if (MenuItems != null)
                {
                    return MenuItems.Count;
                }

                return 0;
            }
        }
    }
}
