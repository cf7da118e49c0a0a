/*
 * Declares the configuration store: experience-point groups, reminder definitions, application
 * settings and resource settings, all read and replaced through properties.
 */
using System.Collections.Generic;
using Belnenor.Models;

namespace Belnenor.Core.Data
{
    public interface IAppConfigurationData
    {
        List<XpGroup> XpGroups { get; set; }
        List<ReminderDefinition> ReminderDefinitions { get; set; }
        ApplicationConfiguration ApplicationConfiguration { get; set; }
        ResourcesConfiguration ResourcesConfiguration { get; set; }
    }
}
