/*
 * A text string placed at a float X, Y position within a lesson step.
 */
namespace Belnenor.Models
{
    public class PositionText
    {
        public float X { get; set; }
        public float Y { get; set; }
        public string Text { get; set; }
    }
}
