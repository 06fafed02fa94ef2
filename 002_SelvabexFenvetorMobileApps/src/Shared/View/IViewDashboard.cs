namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

    /// <summary>
    /// View inteface of dasboard
    /// </summary>
    public interface IViewDashboard
    {
        /// <summary>
        /// To show login view
        /// </summary>
        void ShowLoginView();

        /// <summary>
        /// To start conference list view
        /// </summary>
        void ShowConferenceList();

        /// <summary>
        /// To refresh the conference list view
        /// </summary>
        void ReloadConferenceList();

        /// <summary>
        /// To list of conference
        /// </summary>
        List<ConferenceInfo> Conferences { get; set; }

        /// <summary>
        /// To show conference detail view
        /// </summary>
        /// <param name="conferenceDetailBL">modal conference detail view</param>
        void ShowConferenceDetailView(BlConferenceDetail conferenceDetailBL);

        /// <summary>
        /// To show schedule conference edit view
        /// </summary>
        /// <param name="scheduleBl">modal schedule conference edit view</param>
        void ShowSchedleConferenceView(BlScheduleEditConference scheduleBl);

        /// <summary>
        /// To show audio profile view
        /// </summary>
        /// <param name="blAudioProfileDashboard">modal Audio Profile dashboard view</param>
        void ShowAudioProfileDashboard(BlAudioProfileDashboard blAudioProfileDashboard);

        /// <summary>
        /// To view contacts and groups view
        /// </summary>
        /// <param name="blUserContactsGroups">user contact group</param>
        /// <param name="blUserContact">user contact</param>
        void ShowUserContactsGroupView(BlUserContactsGroups blUserContactsGroups, BlUserContact blUserContact);

        /// <summary>
        /// To show invite view
        /// </summary>
        /// <param name="inviteBl">modal view</param>
        void ShowInviteView(Blinvite inviteBl);

        /// <summary>
        /// To show edit conference view
        /// </summary>
        /// <param name="editScheduleBl">modal schedule conference edit view</param>
        void ShowEditScheduleView(BlScheduleEditConference editScheduleBl);

        /// <summary>
        /// To show/edit recurring conference view
        /// </summary>
        /// <param name="blRecurringConferenceEdit">recurring conference edit</param>
        void ShowEditRecurringConferenceView(BlRecurringConferenceEdit blRecurringConferenceEdit);

        /// <summary>
        /// To show message
        /// </summary>
        /// <param name="message">message to show on ui</param>
        void ShowMessage(string message);

        /// <summary>
        /// To show join conference view
        /// </summary>
        /// <param name="blJoinConference">Blj conferencejoin view</param>
        void ShowJoinConferenceView(BlJoinConference blJoinConference);

        /// <summary>
        /// To show preference view
        /// </summary>
        /// <param name="blPreferences">Bl Preference</param>
        void ShowPreferenceView(BlUserPreferences blPreferences);

        /// <summary>
        /// Delete Conference started in between
        /// </summary>
        /// <param name="InviteDate">date of invitation</param>
        /// <param name="inviteTitleLast">title of invitation </param>
        /// <returns>Return true if remove from calender else false</returns>
        bool DeleteCalenderInvite(DateTime InviteDate, string inviteTitleLast);

        /// <summary>
        /// To show message to PBX user
        /// </summary>
        /// <param name="message">message to show on ui</param>
        void ShowPBXUserMessage(string message);

        /// <summary>
        /// To show change password view
        /// </summary>
        /// <param name="blChangeUserPassword">modal change user password view</param>
        void ShowChangePassword(BlChangeUserPassword blChangeUserPassword);

        /// <summary>
        /// Update conference started in between
        /// </summary>
        /// <param name="inviteTitleLast">title in last with respect to conferece</param>
        /// <param name="conferenceLastScheduleDate">schedule date</param>
        /// <param name="RlConference">if conference normal</param>
        /// <param name="newTitle">new edited title</param>
        /// <param name="conferenceLastPPin">last edited access code</param>
        /// <param name="conferenceCurrentPPin">newly edited access code</param>
        /// <returns>Return true if remove from calender and update</returns>
        bool UpdateCalenderInvite(string inviteTitleLast, DateTime conferenceLastScheduleDate, bool RlConference, string newTitle, string conferenceLastPPin, string conferenceCurrentPPin);

        /// <summary>
        /// Show conferenece logs view
        /// </summary>
        /// <param name="blConferenceLogs">conferance log view</param>
        void ShowConferenceLogsView(BlConferenceLog blConferenceLogs);

        /// <summary>
        /// Show conference recording logs
        /// </summary>
        /// <param name="blConferenceRecordingLog">confrence recording logs</param>
        void ShowConferenceRecordingLogsView(BlConferenceRecordingLog blConferenceRecordingLog);

        /// <summary>
        /// Set Services allowed/not allowed in comparison to PBX OR Cms depends on running environment
        /// </summary>
        /// <param name="conferencingAllowed">flag to detremine conferencing is allowed</param>
        /// <param name="conferencingRecordingDisallowed"> allowed means recording allowed or not</param>
        /// <param name="pbxAllowed">flag to detremine pbx is allowed</param>
        /// <param name="anonymousUser">flag to determine anonymous user</param>
        void SetServices(bool conferencingAllowed, bool conferencingRecordingDisallowed, bool pbxAllowed, bool anonymousUser);

        /// <summary>
        /// To show PBX call logs
        /// </summary>
        /// <param name="blPbxCallLog">modal Call Log</param>
        void ShowPbxCallLogView(BlPbxCallLog blPbxCallLog);

        /// <summary>
        /// Show PBX call recording log
        /// </summary>
        /// <param name="blPbxCallRecordingLog">modal Call recording log</param>
        void ShowPbxCallRecordingLogView(BlPbxCallRecordingLog blPbxCallRecordingLog);

        /// <summary>
        /// Show PBX voice mail log
        /// </summary>
        /// <param name="blPbxVoiceMailLog">modal view</param>
        void ShowPbxVoiceMailLogView(BlPbxVoiceMailLog blPbxVoiceMailLog);

        /// <summary>
        /// Show User Sip detail
        /// </summary>
        /// <param name="blUserSipDetail">modal view</param>
        void ShowUserSipDetail(BlUserSipDetail blUserSipDetail);

        /// <summary>
        /// Show user ACD view
        /// </summary>
        /// <param name="blUserAcd">modal view</param>
        void ShowUserAcdView(BlUserAcd blUserAcd);

        /// <summary>
        /// Show user preference view
        /// </summary>
        /// <param name="blUserPbxPreferences">preference modal view</param>
        void ShowUserPbxPreferenceView(BlUserPbxPreferences blUserPbxPreferences);

        /// <summary>
        /// Show pbx directory view
        /// </summary>
        /// <param name="blPbxDirectory">modal view </param>
        void ShowPbxDirectoryView(BlPbxDirectory blPbxDirectory);

        /// <summary>
        /// Showss the dialout view.
        /// </summary>
        /// <param name="blDialout">The bl dialout.</param>
        void ShowDialoutView(BlDialout blDialout);

        /// <summary>
        /// Shows the upcoming event.
        /// </summary>
        /// <param name="blUpcomingEvent">The bl upcoming event.</param>
        void ShowUpcomingEvent(BlUpcomingEvent blUpcomingEvent);

        /// <summary>
        /// Shows the audio console view.
        /// </summary>
        /// <param name="blAudioConsole">The bl audio console.</param>
        void ShowAudioConsoleView(BlAudioConsole blAudioConsole);

        /// <summary>
        /// Show DTMF profile view
        /// </summary>
        /// <param name="blDtmfProfile">DTMF profile modal view</param>
        void ShowDtmfProfileView(BlDtmfProfile blDtmfProfile);
    }
}
