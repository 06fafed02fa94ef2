using System;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    /// <summary>
    /// Conference Log Detai view accessor
    /// </summary>
    public interface IViewConferenceLogDetail
    {
        /// <summary>
        /// Name of Conference
        /// </summary>
        string ConferenceName { get; set; }
        /// <summary>
        /// Code
        /// </summary>
        string ConfermationCode { get; set; }
        /// <summary>
        /// Start Time of Conference
        /// </summary>
        DateTime StartTime { get; set; }
        /// <summary>
        /// Duration
        /// </summary>
        double Duration { get; set; }
        /// <summary>
        /// Total Usage
        /// </summary>
        double TotalUsage { get; set; }
        /// <summary>
        /// Total No of participant
        /// </summary>
        int TotalParticipant { get; set; }
        /// <summary>
        /// Shows Conference Participant Log
        /// </summary>
        /// <param name="blConferenceLog"></param>
        void ShowConferenceParticipantLogs(BlConferenceLog blConferenceLog);
    }
}
