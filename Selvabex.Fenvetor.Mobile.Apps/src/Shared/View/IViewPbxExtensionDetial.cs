using System;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    /// <summary>
    /// Detail of one PBX extension.
    /// </summary>
    public interface IViewPbxExtensionDetial
    {
        string Extension { get; set; }
        /// <summary>
        /// Number of inward access number
        /// </summary>
        int InwardNumbersCount { get; set; }
        string Name { get; set; }
        PbxExtensionStatus Status { get; set; }
        /// <summary>
        /// Shown only when ShowOnlineTime is true.
        /// </summary>
        DateTime OnlineTime { get; set; }
        Boolean ShowOnlineTime { get; set; }
        string Type { get; set; }
        /// <summary>
        /// Show inward matching numbers
        /// </summary>
        /// <param name="blPbxDirectory"></param>
        void ShowInwardAccessView(BlPbxDirectory blPbxDirectory);
    }
}
