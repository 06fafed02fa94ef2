using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    /// <summary>
    /// View accessor for Conference Log
    /// </summary>
    public interface IViewConferenceLog
    {
        /// <summary>
        /// Start date to get log from
        /// </summary>
        DateTime StartDate { get; set; }
        /// <summary>
        /// End date to get log till
        /// </summary>
        DateTime EndDate { get; set; }
        /// <summary>
        /// Text entered by user to search
        /// </summary>
        string SearchText { get; set; }
        /// <summary>
        /// Total usage
        /// </summary>
        double TotalUsage { get; set; }
        /// <summary>
        /// Flag specifying MMore data available
        /// </summary>
        Boolean MoreDataAvailable { get; set; }
        /// <summary>
        /// List of conferences logs
        /// </summary>
        List<ConferenceCdr> ConferenceLog { get; set; }
        /// <summary>
        /// Method to show error on UI
        /// </summary>
        /// <param name="error"></param>
        void ShowError(string error);
        /// <summary>
        /// Selected Log
        /// </summary>
        ConferenceCdr SelectedLog { get; set; }
        /// <summary>
        /// Method to show Conference Log Details
        /// </summary>
        /// <param name="blConferenceLog"></param>
        void ShowConferenceLogDetailView(BlConferenceLog blConferenceLog);
        /// <summary>
        /// Method to Reload View
        /// </summary>
        void ReloadView();
    }
}
