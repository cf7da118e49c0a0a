/*
 * A level number and level score, stored per key in UserStats.XpGroupPoints.
 */
namespace Belnenor.Models
{
    public class UserXpScore
    {
        public int LevelNumber { get; set; }
        public int LevelScore { get; set; }
    }
}
