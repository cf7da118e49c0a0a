/*
 * Contract for reporting a lesson's statistics as int-keyed per-step maps plus an optional quit
 * step, returning an integer code.
 */
using System.Threading.Tasks;
using Belnenor.Models;
using System.Collections.Generic;

namespace Belnenor.DataApi.Services
{
    public interface IStatisticsService
    {
        Task<int> ReportLessonStatistics(string lessonDefinitionId, Dictionary<int, int> stepsLength, Dictionary<int, VideoStepStatistics> videoStepsStatistics, Dictionary<int, List<LessonStepActivity>> stepsActivities, int? quitStep);
    }
}
