/*
 * Mirrors the call-log shape (date range, search text, MoreDataAvailable, SelectedLog) over
 * PbxCallRecordingCdr entries and adds playback: a DownloadingList of strings and a
 * PlayingRecordingId track download and play state, and PlayRecording takes a file path.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewPbxCallRecordingLog
	{
		DateTime StartDate{ get; set; }

		DateTime EndDate{ get; set; }

		string SearchText{ get; set; }

		Boolean MoreDataAvailable{ get; set; }

		List<PbxCallRecordingCdr> RecordingLog{ get; set; }

		List<string> DownloadingList { get; set; }

		string PlayingRecordingId { get; set; }

		void ShowError(string error);

		PbxCallRecordingCdr SelectedLog{ get; set; }

		void ReloadView();

		void PlayRecording(string filePath);

		/// <summary>
		/// Counterpart of ReloadView, named for main-thread dispatch.
		/// </summary>
		void ReloadViewInMainThread();
	}
}
