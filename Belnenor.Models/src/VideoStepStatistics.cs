/*
 * Video playback statistics as a list of actions, each tied to a whole second.
 */
using System.Collections.Generic;

namespace Belnenor.Models
{
    public class VideoStepStatistics
    {
        public List<VideoAction> Actions { get; set; }

        public VideoStepStatistics()
        {
            // Starts with an empty list, so callers can add actions without a null check.
            Actions = new List<VideoAction>();
        }
    }

    public class VideoAction
    {
        public int Second { get; set; }
        public EVideoAction Action { get; set; }
    }
}
