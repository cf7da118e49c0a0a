/*
 * Reminder option whose Hours setter also fills the display text in HoursText.
 */
namespace Belnenor.Models
{
    public class ReminderDefinition
    {

        private int hours;

        public int ReminderDefinitionId { get; set; }
        public string HoursText { get; set; }

        /// <summary>
        /// Setting Hours rewrites HoursText: 24, 48, 72 and 168 map to fixed labels, and any other
        /// value maps to its digits, so 36 becomes "36". HoursText can still be set directly, so a
        /// value set before Hours is overwritten, while one set after it stays.
        /// </summary>
        public int Hours
        {
            get
            {
                return hours;
            }
            set
            {
                hours = value;
                switch (hours)
                {
                    case 24:                      
                        this.HoursText = "Tomorrow";
                        break;
                    case 48:
                        this.HoursText = "2 Days";
                        break;
                    case 72:
                        this.HoursText = "3 Days";
                        break;
                    case 168:
                        this.HoursText = "Week";
                        break;
                    default:
                        this.HoursText = value.ToString();
                        break;
                }
            }
        }

    }
}
