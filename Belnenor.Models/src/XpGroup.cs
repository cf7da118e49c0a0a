/*
 * XP group with a name, colour, image and its list of levels.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
    public class XpGroup
    {

        public string Id { get; set; }
        public string Name { get; set; }
        public string Color { get; set; }
        public Resource Image { get; set; }
        public List<XpLevel> Levels { get; set; }

    }
}
