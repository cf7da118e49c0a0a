/*
 * A resource shape (link, type code, thumbnail link) extended with X and Y coordinates.
 */
namespace Belnenor.Models.DTO
{
    public class PositionResourceDto:ResourceDto
    {
        public float X { get; set; }

        public float Y { get; set; }
    }
}
