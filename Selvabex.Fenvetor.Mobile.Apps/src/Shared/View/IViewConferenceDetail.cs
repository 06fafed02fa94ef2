using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    /// <summary>
    /// View for Conference Details
    /// </summary>
    public interface IViewConferenceDetail
    {
        /// <summary> Conference to show details of</summary>
        EnConference Conf { get; set; }
        /// <summary>
        /// Start time as display text, separate from Conf.
        /// </summary>
        string StartTime { get; set; }
        /// <summary> Shows detail of conference</summary>
        void ShowDetail();

        /// <summary> mail BL - UI tell BL to show invite screen using this function. BL than initialize this screen and return to UI</summary> 
        void ShowInviteView(Blinvite inviteBl);
        /// <summary> Edit Scedule screen - UI tell BL to show Edit Schedule Conference Screen</summary>
        /// <param name="editScheduleBl"></param>
        void ShowEditScheduleView(BlScheduleEditConference editScheduleBl);
        /// <summary> Show message on UI</summary>
        /// <param name="message"></param>
        void ShowMessage(string message);
        /// <summary> Sho Join conference view</summary>
        /// <param name="blJoinConference"></param>
        void ShowJoinConferenceView(BlJoinConference blJoinConference);
    }
}
