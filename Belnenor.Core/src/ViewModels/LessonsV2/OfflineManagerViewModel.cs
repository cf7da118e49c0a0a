using System.Linq;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.Core.Data;
using Belnenor.Core.Repository;
using Belnenor.DataApi.Server;
using Belnenor.Models;
using Belnenor.Services.Managers;

namespace Belnenor.Core.ViewModels.LessonsV2
{
    /// <summary>
    /// State of the stored (offline) copy of a lesson, as LessonIntroViewModel.DownloadStatus reports it.
    /// </summary>
    public enum ELessonDownloadStatus
    {
        None,
        Downloaded,
        UpdateAvailable
    }

    /// <summary>
    /// Keeps the current lesson for offline use: takes its definition and main version from the
    /// application content and stores both in the local repository, where the offline lesson
    /// service, the data-mode manager and the intro's download status read them.
    /// </summary>
    public class OfflineManagerViewModel : TranslatableViewModel
    {
        private readonly ILogger logger;
        private readonly IUserState userState;
        private readonly IServerContentService serverContentService;
        private readonly ILocalRepository localRepository;
        private readonly IDataModeManager dataModeManager;
        private readonly IAnalyticsServices analyticsServices;

        public OfflineManagerViewModel(ILogger logger, IUserState userState, IUserData userData,
            IServerContentService serverContentService, IAppConfigurationData appConfigurationData,
            ILocalRepository localRepository, IDataModeManager dataModeManager, IAnalyticsServices analyticsServices)
        {
            this.logger = logger;
            this.userState = userState;
            this.serverContentService = serverContentService;
            this.localRepository = localRepository;
            this.dataModeManager = dataModeManager;
            this.analyticsServices = analyticsServices;
        }

        /// <summary>
        /// False when offline, when the content can't be had, or when it lacks the lesson.
        /// </summary>
        public async Task<bool> DownloadLesson()
        {
            var lessonDefinition = userState.GetCurrentLessonDefinition();
            if (lessonDefinition == null || dataModeManager.IsOfflineMode)
                return false;

            var response = await serverContentService.GetApplicationContent();
            var definitionDto = response?.LessonDefinitions?.FirstOrDefault(p => p.Id == lessonDefinition.Id);
            var versionDto = response?.LessonVersions?.FirstOrDefault(p => p.Id == lessonDefinition.MainLessonVersionId);
            if (definitionDto == null || versionDto == null)
            {
                logger.Error($"Download lesson failed - {lessonDefinition.Id} - {response?.Error}");
                return false;
            }

            localRepository.Insert(definitionDto);
            localRepository.Insert(versionDto);
            analyticsServices.TrackEvent("Lesson - Download for offline");
            return true;
        }
    }
}
