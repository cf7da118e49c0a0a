/*
 * A resource URL and type placed at a float X, Y position, used for LessonStep icons.
 */
using System;

namespace Belnenor.Models
{
    public class PositionResource
    {
        public float X { get; set; }
        public float Y { get; set; }
        public string Url { get; set; }
        public EResourceType Type { get; set; }
    }
}
