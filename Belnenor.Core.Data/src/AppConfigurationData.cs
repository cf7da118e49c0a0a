/*
 * Holds the application's loaded configuration as four settable properties: experience-point
 * groups, reminder definitions, application settings and resource settings.
 */
using System.Collections.Generic;
using Belnenor.Models;

namespace Belnenor.Core.Data
{
    public class AppConfigurationData : IAppConfigurationData
    {
        public List<XpGroup> XpGroups { get; set; }
        public List<ReminderDefinition> ReminderDefinitions { get; set; }
        public ApplicationConfiguration ApplicationConfiguration { get; set; }
        public ResourcesConfiguration ResourcesConfiguration { get; set; }
    }
}
