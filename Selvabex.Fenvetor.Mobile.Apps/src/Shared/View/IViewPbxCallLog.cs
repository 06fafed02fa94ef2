using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    /// <summary>
    /// View for Pbx Call Log
    /// </summary>
    public interface IViewPbxCallLog
    {
        /// <summary>
        /// Start Date of Log to get
        /// </summary>
        DateTime StartDate { get; set; }
        /// <summary>
        /// End date of log to get
        /// </summary>
        DateTime EndDate { get; set; }
        /// <summary>
        /// Search Text to get log of
        /// </summary>
        string SearchText { get; set; }
        /// <summary>
        /// Flag to tag if more data is avaiablr
        /// </summary>
        Boolean MoreDataAvailable { get; set; }
        /// <summary>
        /// Call log of PBX
        /// </summary>
        List<EnPbxCallCdr> CallLog { get; set; }
        /// <summary>
        /// Method to show error on UI
        /// </summary>
        /// <param name="error"></param>
        void ShowError(string error);
        /// <summary>
        /// selected log
        /// </summary>
        EnPbxCallCdr SelectedLog { get; set; }
        /// <summary>
        /// Method to reload view
        /// </summary>
        void ReloadView();
    }
}
