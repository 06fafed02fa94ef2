namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    using System;
    using System.Collections.Generic;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;

    /// <summary>
    /// Represents Contract for conference logs
    /// </summary>
    public interface IViewConferenceLog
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
        /// Gets or sets the total usage.
        /// </summary>
        /// <value>The total usage.</value>
        double TotalUsage { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [more data available].
        /// </summary>
        /// <value><c>true</c> if [more data available]; otherwise, <c>false</c>.</value>
        bool MoreDataAvailable { get; set; }

        /// <summary>
        /// Gets or sets the conference log.
        /// </summary>
        /// <value>The conference log.</value>
        List<ConferenceCdr> ConferenceLog { get; set; }

        /// <summary>
        /// Shows the error.
        /// </summary>
        /// <param name="error">The error.</param>
        void ShowError(string error);

        /// <summary>
        /// Gets or sets the selected log.
        /// </summary>
        /// <value>The selected log.</value>
        ConferenceCdr SelectedLog { get; set; }

        /// <summary>
        /// Shows the conference log detail view.
        /// </summary>
        /// <param name="blConferenceLog">The bl conference log.</param>
        void ShowConferenceLogDetailView(BlConferenceLog blConferenceLog);

        /// <summary>
        /// Call this method to reload list
        /// </summary>
        void ReloadView();
    }
}
