/*
 * Sends per-lesson statistics to the IStatisticsService implementation chosen by
 * IDataServicesProxy at construction, and returns the integer that call yields.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Belnenor.DataApi.Server;
using Belnenor.Models;

namespace Belnenor.DataApi.Services
{
    public class StatisticsService : IStatisticsService
    {
        private IStatisticsService proxy;

        public StatisticsService(IDataServicesProxy servicesProxy)
        {
            proxy = servicesProxy.GetService<IStatisticsService>();
        }

        /// <summary>
        /// The dictionaries are passed on as the same instances, not copied, and the nullable
        /// quitStep is forwarded as given, null included.
        /// </summary>
        public async Task<int> ReportLessonStatistics(string lessonDefinitionId, Dictionary<int, int> stepsLength,
            Dictionary<int, VideoStepStatistics> videoStepsStatistics, Dictionary<int, List<LessonStepActivity>> stepsActivities,
            int? quitStep)
        {
            return await proxy.ReportLessonStatistics(lessonDefinitionId, stepsLength, videoStepsStatistics, stepsActivities, quitStep);
        }
    }
}
