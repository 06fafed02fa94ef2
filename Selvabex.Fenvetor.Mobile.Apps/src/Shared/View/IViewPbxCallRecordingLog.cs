/*
 * PBX call recording log screen: start and end dates and search text filter the list, and
 * MoreDataAvailable marks that more rows exist. DownloadingList and PlayingRecordingId hold
 * download and playback state as strings. It reloads through ReloadView or ReloadViewInMainThread,
 * and PlayRecording receives a file path.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewPbxCallRecordingLog
    {
        #region Properties

        DateTime StartDate { get; set; }

        DateTime EndDate { get; set; }

        string SearchText { get; set; }

        Boolean MoreDataAvailable { get; set; }

        List<PbxCallRecordingCdr> RecordingLog { get; set; }

        List<string> DownloadingList { get; set; }

        string PlayingRecordingId { get; set; }
        #endregion

        #region Methods
        void ShowError(string error);
        PbxCallRecordingCdr SelectedLog { get; set; }

        void ReloadView();

        void PlayRecording(String filePath);

        void ReloadViewInMainThread();


        #endregion
    }
}
