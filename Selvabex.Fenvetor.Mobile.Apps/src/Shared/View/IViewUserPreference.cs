/*
 * Contract for a conference preferences screen. It exposes read/write flags for conference call
 * behaviour and for notifications, plus a reminder lead time in minutes, and can show a message.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewUserPreference
    {
        bool WaitForModerator { get; set; }
        bool RollCall { get; set; }
        bool EnterTone { get; set; }
        bool ExitTone { get; set; }
        bool AutoRecord { get; set; }
        bool ShowRecordingSettings { get; set; }
        bool LectureMode { get; set; }
        bool StopConferenceOnModeratorExit { get; set; }
        bool DialOut { get; set; }
        bool SyncContacts { get; set; }
        bool PlayParticipantCountMessage { get; set; }
        bool ConferenceLockedReminder { get; set; }
        bool ConferencePostCallReport { get; set; }
        bool ConferenceRecordingReport { get; set; }
        bool ConferenceStartNotification { get; set; }
        bool ConferenceWaitForModeratorReminder { get; set; }
        bool ReservedConferenceCancelled { get; set; }
        bool ReservedConferenceScheduled { get; set; }
        bool ReservedConferenceStartReminder { get; set; }
        /// <summary>
        /// This is the lead time for ReservedConferenceStartReminder. As an int it carries no range
        /// of its own, so zero or negative values are not ruled out by the type.
        /// </summary>
        int ReservedConfereneStartReminderMinutes { get; set; }

        void ShowMessage(string message);
    }
}
