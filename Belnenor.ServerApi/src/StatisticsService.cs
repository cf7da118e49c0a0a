/*
 * Reports a lesson's usage statistics to the server. The per-step length, video and activity maps
 * and the optional quit step are placed in one request object and POSTed as JSON to the statistics
 * endpoint. Only the reply's error code is handed back.
 */
using System;
using Belnenor.Common;
using Belnenor.Models;
using System.Collections.Generic;
using System.Threading.Tasks;
using Belnenor.DataApi.Services;

namespace Belnenor.ServerApi
{
    public class StatisticsService : IStatisticsService
    {
        string baseHost;
        IServerRequest serverRequest;

        public StatisticsService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }

        public async Task<int> ReportLessonStatistics(string lessonDefinitionId, 
            Dictionary<int, int> stepsLength,
            Dictionary<int, VideoStepStatistics> videoStepsStatistics,
            Dictionary<int, List<LessonStepActivity>> stepsActivities,
            int? quitStep)
        {
            var request = new RequestReportLessonStatistics()
            {
                LessonDefinitionId = lessonDefinitionId,
                VideoStepsStatistics = videoStepsStatistics,
                StepsActivities = stepsActivities,
                StepsLength = stepsLength,
                QuitStep = quitStep,
            };

            var response = await serverRequest .RequestPOST<RequestReportLessonStatistics, ResponseBasic>(
                baseHost + "Statistics/ReportLessonStatistics", request);
            // Returns only the response's Error code and drops the rest of the reply. In the
            // UserService login checks, 0 is the success value, so callers can compare against it.
            return response.Error;
        }
    }
}
