using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    /// <summary>
    /// Paged, searchable extension directory.
    /// </summary>
    public interface IViewPbxDirectory
    {
        /// <summary>
        /// Pbx Extensions of directory
        /// </summary>
        List<PbxExtension> Directory { get; set; }
        /// <summary>
        /// Flag to tell if next page of extension is available
        /// </summary>
        bool MoreDataAvailable { get; set; }
        /// <summary>
        /// Flag to tell if search is performing
        /// </summary>
        bool Searching { get; set; }
        /// <summary>
        /// Search text entered by user
        /// </summary>
        string SearchText { get; set; }
        /// <summary>
        /// Total no of extension on server
        /// </summary>
        int TotalExtensionOnServer { get; set; }
        /// <summary>
        /// Available extension on server
        /// </summary>
        int AvailableExtension { get; set; }
        /// <summary>
        /// Selected extension
        /// </summary>
        PbxExtension SelectedExtension { get; set; }
        /// <summary>
        /// Method to show errro on UI
        /// </summary>
        /// <param name="error"></param>
        void ShowError(string error);
        /// <summary>
        /// ShowMessage on UI
        /// </summary>
        /// <param name="message"></param>
        void ShowMessage(string message);
        /// <summary>
        /// Reload data on UI
        /// </summary>
        void ReloadData();
        /// <summary>
        /// Show exensio detial view
        /// </summary>
        /// <param name="blPbxDirectory"></param>
        void ShowExtensionDetailView(BlPbxDirectory blPbxDirectory);
    }
}
