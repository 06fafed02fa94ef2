/*
 * Mail notification toggles for a conference and the lead time in minutes of the
 * reserved-conference start reminder; ShowConferenceRecordingReport is a separate flag from
 * ConferenceRecordingReport.
 */
using System;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewConferenceMailSettings
    {
        Boolean ConferenceLockedReminder { get; set; }

        Boolean ConferencePostCallReport { get; set; }

        Boolean ConferenceRecordingReport { get; set; }
        
        Boolean ShowConferenceRecordingReport { get; set; }
        
        Boolean ConferenceStartNotification { get; set; }
        
        Boolean ConferenceWaitForModeratorReminder { get; set; }

        Boolean ReservedConferenceStartReminder { get; set; }

        Int32 ReservedConfereneStartReminderMinutes { get; set; }
    }
}
