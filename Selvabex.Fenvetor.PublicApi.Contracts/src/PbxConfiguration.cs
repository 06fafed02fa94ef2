/*
 * Holds one account's PBX settings as a serializable contract: the password and its length,
 * branding and DTMF profile choices, call timeouts, external calling and caller ID, recording and
 * call-forward switches, voicemail media, dial-out and concurrency limits, eight paired SMS
 * switches with templates, and an optional nested recording clean-up block. Nothing here validates
 * the values or ties related ones together. ToString is the only behaviour: it flattens most
 * properties into one comma-separated line and hands the nested block to that block's own
 * ToString.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
	/// <summary>
	/// Serializable lets runtime serializers that honour the attribute write every auto-property's
	/// backing field, including the Password and list values that ToString never prints.
	/// </summary>
	[System.Serializable]
	public class PbxConfiguration
	{
		public int PasswordLength { get; set; }
		public string BrandingProfileId { get; set; }
		public string DtmfProfileId{ get; set; }
		/// <summary>
		/// Both timeouts are plain ints whose names say seconds; no range is enforced, so zero or
		/// negative values are stored as given.
		/// </summary>
		public int BridgeTimeOutSec { get; set; }
		public int DigitTimeoutSec { get; set; }
		public bool ExternalCalling{ get; set; }
		public string ExternalCli { get; set; }
		public bool AllowChangeRecodingSettings { get; set; }
		public bool RecordAllInternalCalls { get; set; }
		public bool RecordAllExternalCalls { get; set; }
		public bool AutoRecordMessage { get; set; }
		public String AutoRecordMessageDisplayName { get; set; }
		public String AutoRecordMessageMedia { get; set; }
		public bool CallForward { get; set; }
		public bool CallForwardToExtension { get; set; }
		public String CallForwardToExtensionId { get; set; }
		public String CallForwardToPhoneNumber { get; set; }
		public bool CustomVoicemailMessage { get; set; }
		public String CustomVoicemailMessageDisplayName { get; set; }
		public String CustomVoicemailMessageMedia { get; set; }
		public bool VoiceMailEmailEnabled { get; set; }
		public bool RecordingEmailEnabled { get; set; }
		/// <summary>
		/// Password is held as a plain string on this object, and ToString leaves it out; only
		/// PasswordLength is printed.
		/// </summary>
		public string Password { get; set; }
		/// <summary>
		/// These four string lists and AccessNumbers are not created here, so they stay null until
		/// set, and none of their items appear in ToString.
		/// </summary>
		public List<string> BargeInExtensionIds { get; set; } 
		public List<string> PickUpExtensionIds { get; set; }
		public List<string> BrandingProfiles { get; set; }
		public List<string> DtmfProfiles { get; set; }
		public List<AccountPbxDnis> AccessNumbers { get; set; }

		/// <summary>
		/// Dial-out and concurrency limits are stored without checks; MaxCallChargePerMinute is a
		/// double, so concatenation formats it with the current culture, where 0.5 may print as
		/// 0,5.
		/// </summary>
		public int DialoutIntervalMS { get; set; }
		public int DialoutCallConcurrency { get; set; }
		public int MaxCallConcurrency { get; set; }
		public double MaxCallChargePerMinute { get; set; }

		// PBX User SMS messaging notification
		public bool SendSMSOnSuccessUserToExternal { get; set; }
		/// <summary>
		/// Each Send flag pairs by name with the SMSTemplate after it, giving eight pairs: success
		/// and failure for user-to-external and external-to-user calls, each with a ToUser variant.
		/// Nothing here checks that a template is set when its flag is true.
		/// </summary>
		public string SMSTemplateOnSuccessUserToExternal { get; set; }
		public bool SendSMSOnSuccessUserToExternalToUser { get; set; }
		public string SMSTemplateOnSuccessUserToExternalToUser { get; set; }
		public bool SendSMSOnSuccessExternalToUser { get; set; }
		public string SMSTemplateOnSuccessExternalToUser { get; set; }
		public bool SendSMSOnSuccessExternalToUserToUser { get; set; }
		public string SMSTemplateOnSuccessExternalToUserToUser { get; set; }
		public bool SendSMSOnFailUserToExternal { get; set; }
		public string SMSTemplateOnFailUserToExternal { get; set; }
		public bool SendSMSOnFailUserToExternalToUser { get; set; }
		public string SMSTemplateOnFailUserToExternalToUser { get; set; }
		public bool SendSMSOnFailExternalToUser { get; set; }
		public string SMSTemplateOnFailExternalToUser { get; set; }
		public bool SendSMSOnFailExternalToUserToUser { get; set; }
		public string SMSTemplateOnFailExternalToUserToUser { get; set; }
		/// <summary>
		/// May be null; ToString then prints Null instead of calling into it.
		/// </summary>
		public PbxRecordingCleanUpConfiguration RecordingCleanUpConfiguration { get; set; }

		/// <summary>
		/// SMSCli is printed last, after the clean-up block.
		/// </summary>
		public String SMSCli { get; set; }

		public override string ToString()
		{
			// Plain concatenation turns null strings into empty text and bools into True or False.
			// Labels use ": " except the last two, which use " = ", and the first three labels
			// carry a Pbx prefix that the property names lack.
			return "PbxPasswordLength: " + PasswordLength + ", PbxBrandingProfileId: " + BrandingProfileId + ", PbxDtmfProfileId: " + DtmfProfileId + ", BridgeTimeOutSec: " + BridgeTimeOutSec + ", DigitTimeoutSec: " + DigitTimeoutSec + ", ExternalCalling: " + ExternalCalling + ", ExternalCli: " + ExternalCli + ", AllowChangeRecodingSettings: " + AllowChangeRecodingSettings + ", RecordAllInternalCalls: " + RecordAllInternalCalls + ", RecordAllExternalCalls: " + RecordAllExternalCalls + ", AutoRecordMessage: " + AutoRecordMessage + ", AutoRecordMessageDisplayName: " + AutoRecordMessageDisplayName + ", AutoRecordMessageMedia: " + AutoRecordMessageMedia + ", CallForward: " + CallForward + ", CallForwardToExtension: " + CallForwardToExtension + ", CallForwardToExtensionId: " + CallForwardToExtensionId + ", CallForwardToPhoneNumber: " + CallForwardToPhoneNumber + ", CustomVoicemailMessage: " + CustomVoicemailMessage + ", CustomVoicemailMessageDisplayName: " + CustomVoicemailMessageDisplayName + ", CustomVoicemailMessageMedia: " + CustomVoicemailMessageMedia + ", VoiceMailEmailEnabled: " + VoiceMailEmailEnabled + ", RecordingEmailEnabled: " + RecordingEmailEnabled + ", DialoutIntervalMS: " + DialoutIntervalMS + ", DialoutCallConcurrency: " + DialoutCallConcurrency + ", MaxCallConcurrency: " + MaxCallConcurrency + ", MaxCallChargePerMinute: " + MaxCallChargePerMinute + ", SendSMSOnSuccessUserToExternal: " + SendSMSOnSuccessUserToExternal.ToString() + ", SMSTemplateOnSuccessUserToExternal: " + SMSTemplateOnSuccessUserToExternal + ", SendSMSOnSuccessUserToExternalToUser: " + SendSMSOnSuccessUserToExternalToUser.ToString() + ", SMSTemplateOnSuccessUserToExternalToUser: " + SMSTemplateOnSuccessUserToExternalToUser + ", SendSMSOnSuccessExternalToUser: " + SendSMSOnSuccessExternalToUser.ToString() + ", SMSTemplateOnSuccessExternalToUser: " + SMSTemplateOnSuccessExternalToUser + ", SendSMSOnSuccessExternalToUserToUser: " + SendSMSOnSuccessExternalToUserToUser.ToString() + ", SMSTemplateOnSuccessExternalToUserToUser: " + SMSTemplateOnSuccessExternalToUserToUser + ", SendSMSOnFailUserToExternal: " + SendSMSOnFailUserToExternal.ToString() + ", SMSTemplateOnFailUserToExternal: " + SMSTemplateOnFailUserToExternal + ", SendSMSOnFailUserToExternalToUser: " + SendSMSOnFailUserToExternalToUser.ToString() + ", SMSTemplateOnFailUserToExternalToUser: " + SMSTemplateOnFailUserToExternalToUser + ", SendSMSOnFailExternalToUser: " + SendSMSOnFailExternalToUser.ToString() + ", SMSTemplateOnFailExternalToUser: " + SMSTemplateOnFailExternalToUser + ", SendSMSOnFailExternalToUserToUser: " + SendSMSOnFailExternalToUserToUser.ToString() + ", SMSTemplateOnFailExternalToUserToUser: " + SMSTemplateOnFailExternalToUserToUser + ", RecordingCleanUpConfiguration = " + (RecordingCleanUpConfiguration == null ? "Null" : RecordingCleanUpConfiguration.ToString()) + ", SMSCli = " + SMSCli;
		}
	}
}
