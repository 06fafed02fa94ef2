/*
 * Main screen contract that the business layer drives: it sets Conferences and asks the screen to
 * show or reload the list. For each feature the business layer builds a business object and passes
 * it to a Show method that opens the matching screen. SetServices tells the screen which service
 * areas the user may reach, and the two calendar methods report success as bool.
 */
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    /// <summary>
    /// Main accessor for Dashboard view
    /// </summary>
    public interface IViewDashboard
    {
        /// <summary>
        /// Open Login View
        /// </summary>
        void ShowLoginView();
        /// <summary>
        /// Show conference list
        /// </summary>
        void ShowConferenceList();
        /// <summary>
        /// Reload conference list
        /// </summary>
        void ReloadConferenceList();
        /// <summary>
        /// List of conferences
        /// </summary>
        List<ConferenceInfo> Conferences { get; set; }
        void ShowConferenceDetailView(BlConferenceDetail conferenceDetailBL);
        void ShowSchedleConferenceView(BlScheduleEditConference scheduleBl);
        void ShowAudioProfileDashboard(BlAudioProfileDashboard blAudioProfileDashboard);
        /// <summary>
        /// Receives two business objects, one for contact groups and one for contacts.
        /// </summary>
        void ShowUserContactsGroupView(BlUserContactsGroups blUserContactsGroups, BlUserContact blUserContact);
        void ShowInviteView(Blinvite inviteBl);
        void ShowEditScheduleView(BlScheduleEditConference editScheduleBl);
        void ShowEditRecurringConferenceView(BlRecurringConferenceEdit blRecurringConferenceEdit);
        void ShowMessage(string message);
        void ShowJoinConferenceView(BlJoinConference blJoinConference);
        void ShowPreferenceView(BlUserPreferences blPreferences);
        bool DeleteCalenderInvite(System.DateTime InviteDate, string inviteTitleLast);
        void ShowPBXUserMessage(string message);
        void ShowChangePassword(BlChangeUserPassword blChangeUserPassword);
        /// <summary>
        /// Receives the old title, last schedule date and last PPin alongside newTitle and the
        /// current PPin, plus the RlConference flag, and returns a bool.
        /// </summary>
        bool UpdateCalenderInvite(string inviteTitleLast, System.DateTime conferenceLastScheduleDate, bool RlConference, string newTitle, string conferenceLastPPin, string conferenceCurrentPPin);
        void ShowConferenceLogsView(BlConferenceLog blConferenceLogs);
        void ShowConferenceRecordingLogsView(BlConferenceRecordingLog blConferenceRecordingLog);
        /// <summary>
        /// Four flags in order: conferencing allowed, conference recording disallowed (a negative
        /// sense), PBX allowed and anonymous user.
        /// </summary>
        void SetServices(bool conferencingAllowed, bool conferencingRecordingDisallowed, bool pbxAllowed, bool anonymousUser);
        void ShowPbxCallLogView(BlPbxCallLog blPbxCallLog);
        void ShowPbxCallRecordingLogView(BlPbxCallRecordingLog blPbxCallRecordingLog);
        void ShowPbxVoiceMailLogView(BlPbxVoiceMailLog blPbxVoiceMailLog);
        void ShowUserSipDetail(BlUserSipDetail blUserSipDetail);
        void ShowUserAcdView(BlUserAcd blUserAcd);
        void ShowUserPbxPreferenceView(BlUserPbxPreferences blUserPbxPreferences);
        void ShowPbxDirectoryView(BlPbxDirectory blPbxDirectory);
        void ShowDialoutView(BlDialout blDialout);
        void ShowDtmfProfileView(BlDtmfProfile blDtmfProfile);
        void ShowUpcomingEvent(BlUpcomingEvent blUpcomingEvent);
    }
}
