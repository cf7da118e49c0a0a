/*
 * Declares the in-memory main menu store and its availability check.
 */
using System.Collections.Generic;
using Belnenor.Models;

namespace Belnenor.Core.Data
{
    public interface IAppData
    {
        void SaveMenu(MainMenu mainMenu);
        List<MainMenuItem> MenuItems { get; set; }
        bool IsMainMenuAvailable { get;}
    }
}
