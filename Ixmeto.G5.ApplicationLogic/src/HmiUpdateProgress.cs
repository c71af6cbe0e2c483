/*
 * Carries one update report: a percentage, an ongoing flag, the update phase, and a detail text
 * that defaults to an empty string when it is not given.
 */
using System;

namespace Ixmeto.G5.ApplicationLogic
{
    public class HmiUpdateProgress : IHmiUpdateProgress
    {
        public HmiUpdateProgress(float progress, bool updateOngoing, HmiUpdateState updateState, string errorDetail = "")
        {
            Progress = progress;
            UpdateOngoing = updateOngoing;
            UpdateState = updateState;
            ErrorDetail = errorDetail;
        }

        public float Progress { get; set; }
        public bool UpdateOngoing { get; set; }
        public HmiUpdateState UpdateState { get; set; }
        public string ErrorDetail { get; set; }
    }
}
