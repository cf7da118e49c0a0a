/*
 * Empty class with only a parameterless constructor and no state.
 */
using Belnenor.Models;

namespace ApplicationLogic
{
    public class AnalyticsServices
    {
        public AnalyticsServices()
        {
        }
    }
}
