/*
 * Same shape as the recording log, over PbxVoiceMailCdr entries: date range, search text,
 * MoreDataAvailable and SelectedLog, plus DownloadingList, PlayingRecordingId and PlayRecording
 * for playback by file path.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewPbxVoiceMailLog
	{
		DateTime StartDate{ get; set; }

		DateTime EndDate{ get; set; }

		string SearchText{ get; set; }

		Boolean MoreDataAvailable{ get; set; }

		List<PbxVoiceMailCdr> VoiceMailLog{ get; set; }

		List<string> DownloadingList { get; set; }

		string PlayingRecordingId { get; set; }

		void ShowError(string error);

		PbxVoiceMailCdr SelectedLog{ get; set; }

		void ReloadView();

		/// <summary>
		/// Counterpart of ReloadView, named for main-thread dispatch.
		/// </summary>
		void ReloadViewInMainThread();

		void PlayRecording(string filePath);
	}
}
