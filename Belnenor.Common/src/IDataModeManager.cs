/*
 * Reports and switches the current data mode, and checks whether offline data exists at all, for a
 * course, or for a lesson-definition project.
 */
using System.Resources;

namespace Belnenor.Common
{
	public interface IDataModeManager
	{
		EDataMode Mode { get; }
		void SetMode(EDataMode mode);
		bool IsOfflineMode { get; }
		bool IsOfflineDataAvailable();
		bool IsOfflineCourseAvailable(string courseId);
		bool IsOfflineProjectAvailable(string lessonDefinitionId);
	}
}
