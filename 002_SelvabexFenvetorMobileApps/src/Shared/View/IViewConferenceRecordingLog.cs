namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    using System;
    using System.Collections.Generic;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;

    /// <summary>
    /// View contract for conference recording log
    /// </summary>
    public interface IViewConferenceRecordingLog
    {
        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>The start date.</value>
        DateTime StartDate { get; set; }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        /// <value>The end date.</value>
        DateTime EndDate { get; set; }

        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        /// <value>The search text.</value>
        string SearchText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [more data available].
        /// </summary>
        /// <value><c>true</c> if [more data available]; otherwise, <c>false</c>.</value>
        bool MoreDataAvailable { get; set; }

        /// <summary>
        /// Gets or sets the recording log.
        /// </summary>
        /// <value>The recording log.</value>
        List<ConferenceRecordingCdr> RecordingLog { get; set; }

        /// <summary>
        /// Gets or sets the downloading recording file.
        /// </summary>
        /// <value>
        /// The downloading list.
        /// </value>
        List<string> DownloadingList { get; set; }

        /// <summary>
        /// Gets or sets the playing recording unique id.
        /// </summary>
        /// <value>
        /// The playing recording id.
        /// </value>
        string PlayingRecordingId { get; set; }

        /// <summary>
        /// Shows the error.
        /// </summary>
        /// <param name="error">The error.</param>
        void ShowError(string error);

        /// <summary>
        /// Gets or sets the selected log.
        /// </summary>
        /// <value>The selected log.</value>
        ConferenceRecordingCdr SelectedLog { get; set; }

        /// <summary>
        /// Call this method to reload recording list
        /// </summary>
        void ReloadView();

        /// <summary>
        /// Plays the recording.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        void PlayRecording(string filePath);

        /// <summary>
        /// Reloads the view in main thread.
        /// </summary>
        void ReloadViewInMainThread();
    }
}
