/*
 * Holds a user's PBX options, taken from a ResUserGetPbxSettings response. These cover call
 * forwarding, the custom voicemail message, external calling and ExternalCli, call recording, and
 * email delivery of recordings and voicemail.
 */
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Response;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Common
{
	public class PbxSetting
	{
		public bool CallForwardingEnabled {
			get;
			set;
		}

		public bool CallForwardToExtension {
			get;
			set;
		}

		public string CallForwardToPhoneNumber {
			get;
			set;
		}

		public bool CustomVoiceMailMessageEnabled {
			get;
			set;
		}

		public string CustomVoiceMailMessageFileName {
			get;
			set;
		}

		public bool ExternalCallingAllowed {
			get;
			set;
		}

		public string ExternalCli {
			get;
			set;
		}

		/// <summary>
		/// The spelling is kept as it stands so it matches the response property it is copied from.
		/// </summary>
		public bool RecodingSettingsChangeAllowed {
			get;
			set;
		}

		public bool RecordAllExternalCalls {
			get;
			set;
		}

		public bool RecordAllInternalCalls {
			get;
			set;
		}

		public bool RecordingEmailEnabled {
			get;
			set;
		}

		public bool VoiceMailEmailEnabled {
			get;
			set;
		}

		/// <summary>
		/// Copies all twelve values straight from the response with no checks or defaults, so a
		/// null string there stays null here. The public setters let callers change any value after
		/// construction.
		/// </summary>
		public PbxSetting(ResUserGetPbxSettings resUserGetPbxSettings)
		{
			CallForwardingEnabled = resUserGetPbxSettings.CallForwardingEnabled;
			CallForwardToExtension = resUserGetPbxSettings.CallForwardToExtension;
			CallForwardToPhoneNumber = resUserGetPbxSettings.CallForwardToPhoneNumber;
			CustomVoiceMailMessageEnabled = resUserGetPbxSettings.CustomVoiceMailMessageEnabled;
			CustomVoiceMailMessageFileName = resUserGetPbxSettings.CustomVoiceMailMessageFileName;
			ExternalCallingAllowed = resUserGetPbxSettings.ExternalCallingAllowed;
			ExternalCli = resUserGetPbxSettings.ExternalCli;
			RecodingSettingsChangeAllowed = resUserGetPbxSettings.RecodingSettingsChangeAllowed;
			RecordAllInternalCalls = resUserGetPbxSettings.RecordAllInternalCalls;
			RecordAllExternalCalls = resUserGetPbxSettings.RecordAllExternalCalls;
			RecordingEmailEnabled = resUserGetPbxSettings.RecordingEmailEnabled;
			VoiceMailEmailEnabled = resUserGetPbxSettings.VoiceMailEmailEnabled;
		}
	}
}
