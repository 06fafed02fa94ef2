/*
 * Auto dial-out form: an on/off switch with type, time and participant count, mail and SMS alerts
 * each paired with a minute value, plus a message display and Close.
 */
using System;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewAutoDialout
    {
        Boolean AutoDialout { get; set; }

        ConferenceAutoDialoutType AutoDialoutType { get; set; }
        
        Int32 AutoDialoutTime { get; set; }

        Int32 AutoDialoutParticipantCount { get; set; }


        Boolean MailAlert
        {
            get;
            set;
        }

        Int32 MailAlertMinute { get; set; }

        Boolean SmsAlert
        {
            get;
            set;
        }
        
        Int32 SmsAlertMinute 
        { 
            get; 
            set; 
        }
        void ShowMessage(string message);
        void Close();
    }
}
