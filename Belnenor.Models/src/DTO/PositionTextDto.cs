/*
 * A piece of text paired with an X and Y position.
 */
namespace Belnenor.Models.DTO
{
    public class PositionTextDto
    {
        public float X { get; set; }

        public float Y { get; set; }

        public string Text { get; set; }
    }
}
