/*
 * Carries retention rules for PBX recordings and voicemail: six categories each get a delete
 * switch, an age in days and an FTP upload switch, and a single FtpServer and DeleteAfterUpload
 * flag sit alongside them. The class holds and prints these values and applies none of them
 * itself; it is reached through PbxConfiguration.RecordingCleanUpConfiguration.
 */
namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
	[System.Serializable]
	public class PbxRecordingCleanUpConfiguration
	{
        /// <summary>
        /// In each group the InDays value is an int with no check, so zero or negative ages are
        /// kept as given; it sits beside its Delete switch, but nothing here requires the switch to
        /// be on for the age to be set.
        /// </summary>
        public bool DeleteUserRecording { get; set; }
        public int DeleteUserRecordingInDays { get; set; }
        public bool UploadUserRecordingOnFTP { get; set; }

        public bool DeleteUserVoicemail { get; set; }
        public int DeleteUserVoicemailInDays { get; set; }
        public bool UploadUserVoicemailOnFTP { get; set; }

        public bool DeleteExtensionRecording { get; set; }
        public int DeleteExtensionRecordingInDays { get; set; }
        public bool UploadExtensionRecordingOnFTP { get; set; }

        public bool DeleteCallForwardExtensionRecording { get; set; }
        public int DeleteCallForwardExtensionRecordingInDays { get; set; }
        public bool UploadCallForwardExtensionRecordingOnFTP { get; set; }

        public bool DeleteHuntGroupExtensionRecording { get; set; }
        public int DeleteHuntGroupExtensionRecordingInDays { get; set; }
        public bool UploadHuntGroupExtensionRecordingOnFTP { get; set; }

        public bool DeleteVoicemailExtensionRecording { get; set; }
        public int DeleteVoicemailExtensionRecordingInDays { get; set; }
        public bool UploadVoicemailExtensionRecordingOnFTP { get; set; }

        /// <summary>
        /// The only FTP server entry in the block; it may be null, and ToString then prints Null.
        /// </summary>
        public FtpServer FtpServer { get; set; }
        public bool DeleteAfterUpload { get; set; }

		/// <summary>
		/// Prints all twenty properties in declaration order, with bools as True or False and the
		/// FtpServer part supplied by its own ToString.
		/// </summary>
		public override string ToString()
		{
			return "DeleteUserRecording: " + DeleteUserRecording.ToString() + ", DeleteUserRecordingInDays: " + DeleteUserRecordingInDays + ", UploadUserRecordingOnFTP: " + UploadUserRecordingOnFTP.ToString() + ", DeleteUserVoicemail: " + DeleteUserVoicemail.ToString() + ", DeleteUserVoicemailInDays: " + DeleteUserVoicemailInDays + ", UploadUserVoicemailOnFTP: " + UploadUserVoicemailOnFTP.ToString() + ", DeleteExtensionRecording: " + DeleteExtensionRecording.ToString() + ", DeleteExtensionRecordingInDays: " + DeleteExtensionRecordingInDays + ", UploadExtensionRecordingOnFTP: " + UploadExtensionRecordingOnFTP.ToString() + ", DeleteCallForwardExtensionRecording: " + DeleteCallForwardExtensionRecording.ToString() + ", DeleteCallForwardExtensionRecordingInDays: " + DeleteCallForwardExtensionRecordingInDays + ", UploadCallForwardExtensionRecordingOnFTP: " + UploadCallForwardExtensionRecordingOnFTP.ToString() + ", DeleteHuntGroupExtensionRecording: " + DeleteHuntGroupExtensionRecording.ToString() + ", DeleteHuntGroupExtensionRecordingInDays: " + DeleteHuntGroupExtensionRecordingInDays + ", UploadHuntGroupExtensionRecordingOnFTP: " + UploadHuntGroupExtensionRecordingOnFTP.ToString() + ", DeleteVoicemailExtensionRecording: " + DeleteVoicemailExtensionRecording.ToString() + ", DeleteVoicemailExtensionRecordingInDays: " + DeleteVoicemailExtensionRecordingInDays + ", UploadVoicemailExtensionRecordingOnFTP: " + UploadVoicemailExtensionRecordingOnFTP.ToString() + ", FtpServer: " + (FtpServer == null ? "Null" : FtpServer.ToString()) + ", DeleteAfterUpload: " + DeleteAfterUpload.ToString();
		}
	}
}
