/*
 * Contract for editing a recurring conference: its name, start, duration and SMS invite flag, plus
 * calls to delete or update a calendar invite and to close the view.
 */
using System;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewRecurringConferenceEdit
    {
        string Name { get; set; }
        DateTime StartDateTime { get; set; }
        int Duration { get; set; }
        bool SendInviteSms { get; set; }
        void ShowMessage(string message);
        void DeleteCalenderInvite(DateTime InviteDate, string inviteTitleLast);
        /// <summary>
        /// The call takes both the old and the new start and end times together with the previous
        /// title, so the existing invite can be found and replaced.
        /// </summary>
        void UpdateCalenderInvite(DateTime inviteStartDate, DateTime inviteEndDate, DateTime newInviteStartDate, DateTime newInviteEndDate, string inviteTitleLast, string inviteTitle, string mailTemplate);
        void CloseView();
    }
}
