/*
 * Contract for scheduling or editing a conference. It holds the name, start, duration, participant
 * limits, the recurrence choice, auto-dialout state and the invite flags. Each Show...View call
 * receives the same BlScheduleEditConference, so the opened screen works on shared state. Unlike
 * the recurring-edit view, the calendar update and delete calls here return a bool, and deletion
 * has its own confirmation call.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewScheduleEditConference
    {
        string Name { get; set; }
        DateTime StartDateTime { get; set; }
        int Duration { get; set; }
        int MaxNoOfParticipant { get; set; }
        int NoOfParticipant { get; set; }
        RecurringType RepitationType { get; set; }
        /// <summary>
        /// Dictionary keys are unique, so each RecurringType maps to exactly one display string.
        /// </summary>
        Dictionary<RecurringType, string> RepitationList { get; set; }
        bool EnableAutoDialout { get; set; }
        bool AutoDialout { get; set; }
        string AutoDialoutStatus { get; set; }
        int AddedParticipantCount { get; set; }
        bool SendInviteSms { get; set; }
        bool SendEmailInvite { get; set; }
        void ShowMessage(string message);
        void ShowAutoDialoutView(BlScheduleEditConference blScheduleEditConference);
        void ShowParticipantView(BlScheduleEditConference blScheduleEditConference);
        void ShowConferenceSettingView(BlScheduleEditConference blScheduleEditConference);
        void ShowMailerSettingsView(BlScheduleEditConference blScheduleEditConference);
        /// <summary>
        /// Returns the user's answer as a bool, which lets the caller stop before anything is
        /// deleted.
        /// </summary>
        bool DeleteConfermation();
        bool UpdateCalenderInvite(DateTime inviteStartDate, DateTime inviteEndDate, DateTime newInviteStartDate, DateTime newInviteEndDate, string inviteTitleLast, string inviteTitle, string mailTemplate);
        bool DeleteCalenderInvite(DateTime InviteDate, string inviteTitleLast);
        void Close();
    }
}
