/*
 * One XP level: an integer id, the score tied to it, and an image.
 */
namespace Belnenor.Models.DTO
{
    public class XpLevelDto
    {
        public int LevelId { get; set; }

        public int LevelScore { get; set; }

        public ResourceDto Image { get; set; }
    }
}
