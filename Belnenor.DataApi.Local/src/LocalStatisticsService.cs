/*
 * Offline statistics sink: the lesson id, step lengths, video statistics, step activities and quit
 * step are never read, and the task always completes with 0.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Belnenor.Models;
using Belnenor.DataApi.Services;
using Belnenor.Common;

namespace Belnenor.DataApi.Local
{
    public class LocalStatisticsService : Belnenor.DataApi.Local.ILocalStatisticsService, Belnenor.DataApi.Services.IStatisticsService

    {
        public Task<int> ReportLessonStatistics(string lessonDefinitionId, 
                                            Dictionary<int, int> stepsLength, 
                                            Dictionary<int, VideoStepStatistics> videoStepsStatistics, 
                                            Dictionary<int, List<LessonStepActivity>> stepsActivities, 
                                            int? quitStep)
        {
            // Task.Run queues a thread-pool work item only to yield the constant 0; none of the
            // dictionaries passed in are read.
            return Task.Run(() => 
            {
                return 0;
            });
        }
    }
}
