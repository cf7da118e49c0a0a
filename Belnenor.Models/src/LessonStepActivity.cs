/*
 * Records one step activity: its type, two int identifiers and a time held as a double.
 */
namespace Belnenor.Models
{
    public class LessonStepActivity
    {
        public EStepActivityType Type { get; set; }
        public int Id { get; set; }
        public int SubId { get; set; }
        public double Time { get; set; }
    }
}
