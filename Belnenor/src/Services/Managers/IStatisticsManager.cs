/*
 * Contract for collecting one lesson's statistics, started from a lesson definition id, with step
 * times, video actions and activities keyed by step id, then reporting a quit or a completion.
 */
using System;
using System.Threading.Tasks;
using Belnenor.Models;

namespace Belnenor.Services.Managers
{
    public interface IStatisticsManager
    {
        void InitLessonStatistics(string lessonDefinitionId);

        void AddStepTime(int stepId, TimeSpan ts);

        void AddVideoAction(int stepId, TimeSpan videoTime, EVideoAction videoAction);

        void AddActivity(int stepId, TimeSpan time, EStepActivityType type, int id, int subId) ;

        /// <summary>
        /// A quit report carries the step id, while the completion report takes no arguments.
        /// </summary>
        Task ReportLessonQuit(int stepId);

        Task ReportCompleteLesson();


    }
}
