/*
 * Collects per-step statistics for one lesson: time on screen, video play and pause actions, and
 * summed activity times, all keyed by step id. InitLessonStatistics starts a lesson by resetting
 * everything. The Add methods accumulate data. Either report method then sets isReporting, which
 * freezes further collection until the next InitLessonStatistics, and sends one request through
 * the statistics service. Errors are logged and not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Belnenor.Common;
using Belnenor.DataApi.Services;
using Belnenor.Models;

namespace Belnenor.Services.Managers
{
    // Collecting all reports and triggering saves.
    public class StatisticsManager : IStatisticsManager
    {
        private readonly ILogger logger;
        private readonly IStatisticsService statisticsApi;

        /// <summary>
        /// Summed viewing time per step id, sent as whole seconds.
        /// </summary>
        private Dictionary<int, TimeSpan> stepsLength;
        /// <summary>
        /// Video actions per step, in the order they arrived.
        /// </summary>
        private Dictionary<int, VideoStepStatistics> videoStepsStatistics;
        /// <summary>
        /// For each step, one entry per distinct type, id and subId, holding summed seconds.
        /// </summary>
        private Dictionary<int, List<LessonStepActivity>> stepActivities;

        private string currentLessonDefinitionId;
        /// <summary>
        /// Set by either report method and cleared only by InitLessonStatistics. While it is set,
        /// every Add method returns without recording.
        /// </summary>
        private bool isReporting;

        public StatisticsManager(ILogger logger, IStatisticsService statisticsApi)
        {
            this.logger = logger;
            this.statisticsApi = statisticsApi;

            this.stepsLength = new Dictionary<int, TimeSpan>();
            this.videoStepsStatistics = new Dictionary<int, VideoStepStatistics>();
            this.stepActivities = new Dictionary<int, List<LessonStepActivity>>();

            // An empty lesson id makes Report send nothing until InitLessonStatistics names a
            // lesson.
            this.currentLessonDefinitionId = string.Empty;
            this.isReporting = false;
        }

        // Init statistics when lesson page is started (loaded).
        public void InitLessonStatistics(string lessonDefinitionId)
        {
            this.currentLessonDefinitionId = lessonDefinitionId;
            // New dictionaries are created, so the ones already handed to a report are not changed
            // by this lesson's data.
            this.stepsLength = new Dictionary<int, TimeSpan>();
            this.videoStepsStatistics = new Dictionary<int, VideoStepStatistics>();
            this.stepActivities = new Dictionary<int, List<LessonStepActivity>>();
            this.isReporting = false;
        }

        public void AddStepTime(int stepId, TimeSpan ts)
        {
            try
            {
                if (this.isReporting)
                {
                    return;
                }

                if (!this.stepsLength.ContainsKey(stepId))
                {
                    // Example: adding 3s and then 4.5s for step 2 stores 7.5s, which is reported
                    // as 7.
                    this.stepsLength[stepId] = TimeSpan.Zero;
                }

                this.stepsLength[stepId] = this.stepsLength[stepId].Add(ts);
            }
            catch (Exception ex)
            {
                this.logger.Error(ex, nameof(this.AddStepTime));
            }
        }

        public void AddVideoAction(int stepId, TimeSpan videoTime, EVideoAction videoAction)
        {
            try
            {
                if (this.isReporting)
                {
                    return;
                }

                if (!this.videoStepsStatistics.ContainsKey(stepId))
                {
                    this.videoStepsStatistics[stepId] = new VideoStepStatistics();
                }

                // Prevent double pause 
                if (videoAction == EVideoAction.Pause &&
                    this.videoStepsStatistics[stepId].Actions.Count > 0 &&
                    this.videoStepsStatistics[stepId].Actions[this.videoStepsStatistics[stepId].Actions.Count - 1].Action == EVideoAction.Pause)
                {
                    // A pause directly after a pause is dropped.
                    return;
                }

                // Prevent double continue 
                if (videoAction == EVideoAction.Play &&
                    this.videoStepsStatistics[stepId].Actions.Count > 0 &&
                    this.videoStepsStatistics[stepId].Actions[this.videoStepsStatistics[stepId].Actions.Count - 1].Action == EVideoAction.Play)
                {
                    // A play directly after a play is dropped.
                    return;
                }

                // The video position is truncated to whole seconds, for example 12.9s becomes 12.
                this.videoStepsStatistics[stepId].Actions.Add(new VideoAction() { Action = videoAction, Second = (int)videoTime.TotalSeconds });
            }
            catch (Exception ex)
            {
                this.logger.Error(ex, nameof(this.AddVideoAction));
            }
        }

        public void AddActivity(int stepId, TimeSpan time, EStepActivityType type, int id, int subId)
        {
            try
            {
                if (this.isReporting)
                {
                    return;
                }

                if (!this.stepActivities.ContainsKey(stepId))
                {
                    this.stepActivities[stepId] = new List<LessonStepActivity>();
                }

                // Matching on type, id and subId merges repeated reports into one entry. Example:
                // two reports of 1.5s give a Time of 3.
                LessonStepActivity activity = this.stepActivities[stepId].FirstOrDefault(p => p.Type == type && p.Id == id && p.SubId == subId);
                if (activity == null)
                {
                    activity = new LessonStepActivity { Id = id, SubId = subId, Type = type, Time = 0 };
                    this.stepActivities[stepId].Add(activity);
                }

                activity.Time += time.TotalSeconds;
            }
            catch (Exception ex)
            {
                this.logger.Error(ex, nameof(this.AddActivity));
            }
        }

        public async Task ReportLessonQuit(int stepId)
        {
            // Set before the request starts, so data added while it runs is ignored.
            this.isReporting = true;

            await this.Report(stepId);
        }

        public async Task ReportCompleteLesson()
        {
            this.isReporting = true;

            // Same as a quit report, but with a null quit step.
            await this.Report();
        }

        private async Task Report(int? quitStep = null)
        {
            try
            {
                // Without a lesson id, no request is made and the collected data stays in memory.
                if (!string.IsNullOrEmpty(this.currentLessonDefinitionId))
                {
                    Dictionary<int, int> stepsLengthSeconds = new Dictionary<int, int>();
                    foreach (int stepId in this.stepsLength.Keys)
                    {
                        // The int cast drops fractions, for example 59.9s is sent as 59.
                        stepsLengthSeconds[stepId] = (int)this.stepsLength[stepId].TotalSeconds;
                    }

                    try
                    {
                        int errorCode = await this.statisticsApi.ReportLessonStatistics(
                                                                    this.currentLessonDefinitionId,
                                                                    stepsLengthSeconds,
                                                                    this.videoStepsStatistics,
                                                                    this.stepActivities,
                                                                    quitStep);

                        // A non-zero code is only logged. The data is not resent, and isReporting
                        // stays set.
                        if (errorCode != 0)
                        {
                            this.logger.Error("ReportLessonStatistics error: " + errorCode, "Report");
                        }
                    }
                    catch (Exception ex)
                    {
                        // This catch takes every exception from the request,
                        // NotAuthorizedException included. The outer filter therefore applies only
                        // to failures outside the request.
                        this.logger.Error(ex, "Report");
                    }
                }
            }
            catch (Exception ex)
            {
                if (!(ex is NotAuthorizedException))
                {
                    this.logger.Error(ex, "Report");
                }
            }
        }
    }
}
