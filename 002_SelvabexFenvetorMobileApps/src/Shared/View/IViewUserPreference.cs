/*
 * Bool toggles for conference behaviour (moderator wait, roll call, tones, recording, lecture
 * mode, dial-out, contact sync) and for notification settings such as reports, reminders and
 * scheduling notices, with a ShowMessage callback.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewUserPreference
	{
		bool WaitForModerator{ get; set; }

		bool RollCall{ get; set; }

		bool RollCallNameOnEntry{ get; set; }

		bool RollCallNameOnExit{ get; set; }

		bool EnterTone{ get; set; }

		bool ExitTone{ get; set; }

		bool AutoRecord{ get; set; }

		/// <summary>
		/// Kept apart from the AutoRecord value itself.
		/// </summary>
		bool ShowRecordingSettings{ get; set; }

		bool LectureMode{ get; set; }

		bool StopConferenceOnModeratorExit{ get; set; }

		bool DialOut{ get; set; }

		bool SyncContacts{ get; set; }

		bool PlayParticipantCountMessage{ get; set; }

		bool ConferenceLockedReminder{ get; set; }

		bool ConferencePostCallReport{ get; set; }

		bool ConferenceRecordingReport{ get; set; }

		/// <summary>
		/// Kept apart from the ConferenceRecordingReport value itself.
		/// </summary>
		bool ShowConferenceRecordingReport{ get; set; }

		bool ConferenceStartNotification{ get; set; }

		bool ConferenceWaitForModeratorReminder{ get; set; }

		bool ReservedConferenceCancelled{ get; set; }

		bool ReservedConferenceScheduled{ get; set; }

		bool ReservedConferenceStartReminder{ get; set; }

		/// <summary>
		/// The one int member; every other property here is bool.
		/// </summary>
		int ReservedConfereneStartReminderMinutes{ get; set; }

		void ShowMessage(string message);
	}
}
