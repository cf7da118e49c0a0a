/*
 * One XP level: its Id, score and image.
 */
namespace Belnenor.Models
{
    public class XpLevel
    {

        public int LevelId { get; set; }
        public int LevelScore { get; set; }
        public Resource Image { get; set; }

    }
}
