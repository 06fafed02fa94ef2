using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11
{
    /// <summary>
    /// Per-conference mail flags; the minutes value is only read when
    /// ReservedConferenceStartReminder is true.
    /// </summary>
    [Serializable]
    public class ConferenceMailSettings
    {
        // Send the summary and participant lists.
        public bool PostCallReport { get; set; }

        public bool RecordingReport { get; set; }

        // Send a notification at the start of the scheduled conference.
        public bool ReservedConferenceStartReminder { get; set; }
        //The number of minutes prior to the start of the conference the notification is sent.
        public int ReservedConfereneStartReminderMinutes { get; set; }

        // Send an invitation to the host who is waiting for the moderator to join the audio session.
        public bool WaitForModeratorReminder { get; set; }

        // Send a reminder to a host whose audio session has been locked.
        public bool LockedReminder { get; set; }

        // Send a notification when a host starts the conference.
        public bool StartNotification { get; set; }

        public override string ToString()
        {
            return "PostCallReport = " + PostCallReport + 
                ", RecordingReport = " + RecordingReport + 
                ", ReservedConferenceStartReminder = " + ReservedConferenceStartReminder + 
                ", ReservedConfereneStartReminderMinutes = " + ReservedConfereneStartReminderMinutes + 
                ", WaitForModeratorReminder = " + WaitForModeratorReminder + 
                ", LockedReminder = " + LockedReminder + 
                ", StartNotification = " + StartNotification;
        }
    }

    /// <summary>
    /// Per-user mail defaults; property names match ConferenceMailSettings only in part, so values
    /// are copied across field by field.
    /// </summary>
    [Serializable]
    public class UserMailSettings
    {
        // Send the conference status and participants report.
        public bool ConferencePostCallReport { get; set; }

        // Send a meet me recording as an e-mail attachment after a conference ends.
        public bool ConferenceRecordingReport { get; set; }

        // Remind the conference host or participants at the start of the scheduled conference.
        public bool ReservedConferenceStartReminder { get; set; }

        // If 'ReservedConferenceStartReminder' is true, this defines the reminder time in minutes.
        public int ReservedConfereneStartReminderMinutes { get; set; }

        // Send an invitation to the host for a locked conference waiting for the moderator to join the audio session.
        public bool ConferenceWaitForModeratorReminder { get; set; }

        // Remind the host of a locked conference to unlock the session.
        public bool ConferenceLockedReminder { get; set; }
        
        //Send a notification when a host joins a conference before the participants are connected.
        public bool ConferenceStartNotification { get; set; }

        //Notify the customer/user that a new meet me conference is scheduled.
        public bool ReservedConferenceScheduled { get; set; }

        //Notify the customer/user that the scheduled meet me conference is canceled.
        public bool ReservedConferenceCancelled { get; set; }
        /// <summary>
        /// ConferenceStartNotification is printed last, not in declaration order.
        /// </summary>
        public override string ToString()
        {
            return "ConferencePostCallReport = " + ConferencePostCallReport +
                ", ConferenceRecordingReport = " + ConferenceRecordingReport +
                ", ReservedConferenceStartReminder = " + ReservedConferenceStartReminder +
                ", ReservedConfereneStartReminderMinutes = " + ReservedConfereneStartReminderMinutes +
                ", ConferenceWaitForModeratorReminder = " + ConferenceWaitForModeratorReminder +
                ", ConferenceLockedReminder = " + ConferenceLockedReminder +
                ", ReservedConferenceScheduled = " + ReservedConferenceScheduled +
                ", ReservedConferenceCancelled = " + ReservedConferenceCancelled +
                ", ConferenceStartNotification = " + ConferenceStartNotification;
        }
    }

    [Serializable]
    public class ConferenceDtmfBinding
    {
        /// <summary>
        /// A string so sequences of several keys and symbols such as "*" or "#" keep their exact
        /// form.
        /// </summary>
        public string Digits { get; set; }
        public ConferenceDtmfAction Action { get; set; }

        public override string ToString()
        {
            return "Digits = " + Digits + ", Action = " + Action;
        }
    }

    [Serializable]
    public class ConferenceDtmfProfile
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public List<ConferenceDtmfBinding> Bindings { get; set; }
        /// <summary>
        /// Null bindings are skipped rather than throwing; each printed binding is followed by a
        /// single space.
        /// </summary>
        public override string ToString()
        {
            var result = "";
            
            if (Bindings != null)
            {
                foreach (var binding in Bindings)
                {
                    if (binding != null)
                    {
                        result = result + binding.ToString() + " ";
                    }
                }
            }
            return "Id = " + Id + ", Name = " + Name + ", Bindings = " + result;
        }
    }
}
