/*
 * Reports per-lesson statistics to the server. Step lengths, video-step statistics, per-step
 * activities and an optional quit step are placed in one request object and POSTed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.DataApi.Services;
using Belnenor.Models;

namespace Belnenor.DataApi.Server
{
    public class ServerStatisticsService : IServerStatisticsService, IStatisticsService
    {
        private string baseHost;
 
        IServerRequest serverRequest;

        public ServerStatisticsService(IConfigurationProvider configurationProvider, IServerRequest serverRequest)
        {
            this.baseHost = configurationProvider.BaseApiUrl;
            this.serverRequest = serverRequest;
        }
 
 
        public async Task<int> ReportLessonStatistics(
                    string lessonDefinitionId,
                    Dictionary<int, int> stepsLength,
                    Dictionary<int, VideoStepStatistics> videoStepsStatistics,
                    Dictionary<int, List<LessonStepActivity>> stepsActivities,
                    int? quitStep)
        {
            RequestReportLessonStatistics requestReportLessonStatistics = new RequestReportLessonStatistics();

            requestReportLessonStatistics.LessonDefinitionId = lessonDefinitionId;
            // The dictionaries are assigned by reference, not copied, so later changes the caller
            // makes to them before serialization are visible in the request.
            requestReportLessonStatistics.VideoStepsStatistics = videoStepsStatistics;
            requestReportLessonStatistics.StepsActivities = stepsActivities;
            requestReportLessonStatistics.StepsLength = stepsLength;
            // A null quitStep is passed through as null.
            requestReportLessonStatistics.QuitStep = quitStep;

            // Only the Error field of the basic response is returned, so callers get the server's
            // error code as an int instead of the whole response.
            return (await serverRequest.RequestPOST<RequestReportLessonStatistics, ResponseBasic>(baseHost + "Statistics/ReportLessonStatistics", requestReportLessonStatistics)).Error;
        }
    }
}
