namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    using System;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;

    /// <summary>
    /// Represents Conference summary contract
    /// </summary>
    public interface IViewConferenceLogDetail
    {
        /// <summary>
        /// Gets or sets the name of the conference.
        /// </summary>
        /// <value>The name of the conference.</value>
        string ConferenceName { get; set; }

        /// <summary>
        /// Gets or sets the conferance code.
        /// </summary>
        /// <value>The conferance code.</value>
        string ConfermationCode { get; set; }

        /// <summary>
        /// Gets or sets the start time.
        /// </summary>
        /// <value>The start time.</value>
        DateTime StartTime { get; set; }

        /// <summary>
        /// Gets or sets the duration.
        /// </summary>
        /// <value>The duration.</value>
        double Duration { get; set; }

        /// <summary>
        /// Gets or sets the total usage.
        /// </summary>
        /// <value>The total usage.</value>
        double TotalUsage { get; set; }

        /// <summary>
        /// Gets or sets the total participant.
        /// </summary>
        /// <value>The total participant.</value>
        int TotalParticipant { get; set; }

        /// <summary>
        /// Shows the conference participant logs.
        /// </summary>
        /// <param name="blConferenceLog">The bl conference log.</param>
        void ShowConferenceParticipantLogs(BlConferenceLog blConferenceLog);
    }
}
