/*
 * Returns the user's PBX settings as flat values covering external calling and its CLI, call
 * recording, call forwarding, voice-mail and recording emails, and a custom voice-mail message.
 * The coded constructor passes the fixed "11", the code and the message to the base, while the
 * parameterless one remains for building an instance without them. ToString prints each value as
 * "label = value", with bools as True or False and null strings as nothing.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[Serializable]
	public class ResUserGetPbxSettings : RespBaseV11
	{
		public bool ExternalCallingAllowed { get; set; }

		public string ExternalCli { get; set; }

		public bool RecodingSettingsChangeAllowed { get; set; }

		public bool RecordAllInternalCalls { get; set; }

		public bool RecordAllExternalCalls { get; set; }

		public bool CallForwardingEnabled { get; set; }

		public bool CallForwardToExtension { get; set; }

		public string CallForwardToPhoneNumber { get; set; }

		public bool VoiceMailEmailEnabled { get; set; }

		public bool RecordingEmailEnabled { get; set; }

		public bool CustomVoiceMailMessageEnabled { get; set; }

		public string CustomVoiceMailMessageFileName { get; set; }

		public ResUserGetPbxSettings()
		{
		}

		public ResUserGetPbxSettings(ResponseCode code, string errorMessage = null)
			: base("11", code, errorMessage)
		{
		}

		public override string ToString()
		{
			return base.ToString() + ", ExternalCallingAllowed = " + ExternalCallingAllowed.ToString() + ", ExternalCli = " + ExternalCli + ", RecodingSettingsChangeAllowed = " + RecodingSettingsChangeAllowed.ToString() + ", RecordAllInternalCalls = " + RecordAllInternalCalls.ToString() + ", RecordAllExternalCalls = " + RecordAllExternalCalls.ToString() + ", CallForwardingEnable = " + CallForwardingEnabled.ToString() + ", CallForwardToExtension = " + CallForwardToExtension.ToString() + ", CallForwardToPhoneNumber = " + CallForwardToPhoneNumber + ", VoiceMailEmailEnabled = " + VoiceMailEmailEnabled.ToString() + ", RecordingEmailEnabled = " + RecordingEmailEnabled.ToString() + ", CustomVoiceMailMessageEnabled = " + CustomVoiceMailMessageEnabled.ToString() + ", CustomVoiceMailMessageFileName = " + CustomVoiceMailMessageFileName;
		}
	}
}
