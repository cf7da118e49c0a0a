/*
 * An XP group with a name, a color string, an image and its list of levels.
 */
using System.Collections.Generic;

namespace Belnenor.Models.DTO
{
    public class XpGroupDto
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Color { get; set; }

        public ResourceDto Image { get; set; }

        public IList<XpLevelDto> Levels { get; set; }
    }
}
