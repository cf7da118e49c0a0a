/*
 * One placed item on a dynamic course map: X and Y position, width, an image, an integer item type
 * and extra properties keyed by int.
 */
using System.Collections.Generic;

namespace Belnenor.Models.DTO
{
    public class DynamicCourseMapItemDto
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public string ImageUrl { get; set; }
        public int MapItemType { get; set; }
        public Dictionary<int, string> Properties { get; set; }
    }
}
