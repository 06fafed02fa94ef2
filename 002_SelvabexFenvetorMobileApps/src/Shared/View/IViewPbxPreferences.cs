/*
 * Bool toggles for call forwarding, voicemail email and recording of internal and external calls,
 * with AllowUpdateRecordingSetting and ForwardOn text; ShowForwardingNumChangeView passes a
 * BlUserPbxPreferences to the forwarding editor.
 */
using System;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewPbxPreferences
	{
		bool CallForwardingEnabled{ get; set; }

		bool RecordAllExternalCalls{ get; set; }

		bool VoiceMailEmailEnabled{get; set;}

		bool RecordAllInternalCalls{ get; set; }

		bool RecordingEmailEnabled{ get; set; }

		bool AllowUpdateRecordingSetting{ get; set; }

		String ForwardOn{ get; set; }

		void ReloadData ();

		void ShowError(string error);

		void ShowMessage(string message);

		void ShowForwardingNumChangeView(BlUserPbxPreferences bl);
	}
}
