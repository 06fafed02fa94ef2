/*
 * Contract for a voicemail log screen. It holds a date range and search text, a list of
 * PbxVoiceMailCdr entries with a flag saying more data exists, the selected entry, and download
 * and playback state.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewPbxVoiceMailLog
    {
        DateTime StartDate { get; set; }
        DateTime EndDate { get; set; }
        string SearchText { get; set; }
        bool MoreDataAvailable { get; set; }
        List<PbxVoiceMailCdr> VoiceMailLog { get; set; }
        List<string> DownloadingList { get; set; }
        string PlayingRecordingId { get; set; }
        void ShowError(string error);
        PbxVoiceMailCdr SelectedLog { get; set; }
        void ReloadView();
        /// <summary>
        /// A second reload entry point, separate from ReloadView, for callers that need the redraw
        /// to run on the main thread.
        /// </summary>
        void ReloadViewInMainThread();
        /// <summary>
        /// Playback takes a file path, so a recording is played from a file rather than by its id.
        /// </summary>
        void PlayRecording(string filePath);
    }
}
