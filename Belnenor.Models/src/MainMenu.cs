/*
 * Main menu held as a list of MainMenuItem entries.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
    public class MainMenu
    {
        public List<MainMenuItem> MenuItems { get; set; }
    }
}
