/*
 * Invite screen for a conference: start time, duration as text and an input-enabled flag, showing
 * either a calendar mail invite or an SMS invite built as a string.
 */
using System;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewInvite
    {
        DateTime ConferenceStartTime { get; set; }
        string ConferenceDuration { get; set; }
        bool EnableInput { get; set; }
        EnConference Conference { get; set; }
        void ShowCalenderInvite(String inviteMail);
        void ShowSmsInvite(string smsInvite);
        void ShowMessage(string message);
    }
}
