/*
 * Keeps the main menu items in memory and reports whether any are available; the item list starts
 * empty rather than null.
 */
using Belnenor.Models;
using System.Collections.Generic;

namespace Belnenor.Core.Data
{
    public class AppData : IAppData
    {
        public List<MainMenuItem> MenuItems { get; set; }
        public bool IsMainMenuAvailable { get { return MenuItems != null && MenuItems.Count > 0; } }
        public AppData()
        {
            MenuItems = new List<MainMenuItem>();
        }

        public void SaveMenu(MainMenu mainMenu)
        {
            // A null menu or an empty item list leaves the current items untouched.
            if (mainMenu != null && mainMenu.MenuItems != null && mainMenu.MenuItems.Count > 0)
            {
                MenuItems = mainMenu.MenuItems;
            }
        }

    }
}
