/*
 * Gathers everything a login returns in one reply: the user, courses, XP groups, peers, reminder
 * definitions, kits, first lesson version, configuration, menus and a new-projects count. Error is
 * an ELoginError, not the int used by ResponseBasic, which this type does not extend.
 * ReminderDefinitions holds model objects, not DTOs.
 */
using System.Collections.Generic;
using Belnenor.Models.DTO;

namespace Belnenor.Models
{
	public class ResponseLoginDefault
    {
		public UserDto User { get; set; }
        public List<CourseDto> Courses { get; set; }
        public List<XpGroupDto> XpGroups { get; set; }
        public List<UserBasicDataDto> Peers { get; set; }
        public List<ReminderDefinition> ReminderDefinitions { get; set; }
        public List<KitDto> Kits { get; set; }
        public LessonVersionDto FirstLesson { get; set; }
		public ApplicationConfigurationDto Configuration { get; set; }
        public MainMenuDto MainMenu { get; set; }
        public DefaultCourseNavigationDto DefaultNavigation { get; set; }
        public int NewProjectsNumber { get; set; }
        public ELoginError Error { get; set; }
    }
}
