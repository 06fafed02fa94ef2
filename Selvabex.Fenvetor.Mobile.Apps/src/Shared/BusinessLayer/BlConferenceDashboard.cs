/*
 * Drives the conference dashboard screen. It holds the current EnUser, turns that user's
 * conferences into ConferenceInfo rows in the view's Conferences list, and answers user actions by
 * handing new business-layer objects to IViewDashboard show methods. Initialize, DeleteConference
 * and ChangePins do the work and store their results and messages in fields. AfterInitialize,
 * AfterDeleteConference and AfterChangePins read those fields to update the view, so each After
 * method must run after its partner with no other such call in between. Rows stay ordered, with
 * reservation-less rooms first and then the others by start time.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    public class BlConferenceDashboard
    {
        /// <summary>
        /// The logged-in user whose conferences and service flags drive every view. It is set by
        /// Initialize or LogedIn, and nearly every other method reads it without a null check.
        /// </summary>
        private EnUser user;
        private string actionMessage = string.Empty;
        private string actionMessage2 = string.Empty;
        private IViewDashboard dashboardView;
        private bool initStatus;
        /// <summary>
        /// Result fields shared between a work method and its After method. actionResult2 is
        /// written only by Initialize and by ChangePins when it reloads a number list, so at other
        /// times it keeps its last value.
        /// </summary>
        private ResponseCode actionResult;
        private ResponseCode actionResult2;
        /// <summary>
        /// The start time, calendar title and participant PIN captured before a delete or PIN
        /// change. The After methods need them to find the existing calendar entry.
        /// </summary>
        private DateTime ConferenceLastScheduleDate;
        private string InviteTitleLast = string.Empty;
        private string conferenceLastPPin = string.Empty;

        /// <summary>
        /// Replaces the view's row list with an empty one, so InitDataToview and SortedPosition
        /// always have a list to insert into.
        /// </summary>
        public BlConferenceDashboard(IViewDashboard dashboardViewBL)
        {
            dashboardView = dashboardViewBL;
            dashboardView.Conferences = new List<ConferenceInfo>();
        }
        
        /// <summary>
        /// Loads the stored user and then its upcoming conferences and conference settings. The
        /// rows are built even when a load fails. initStatus becomes true only when both loads
        /// return Ok. If LoadUser fails, initStatus keeps its earlier value, which is false on a
        /// fresh instance, so AfterInitialize shows the login view.
        /// </summary>
        public void Initialize()
        {
            user = new EnUser();
            if (user.LoadUser())
            {
				actionResult = user.LoadUpCommingConference();
                actionResult2 = user.LoadConferenceSettings();
                InitDataToview();

                if (actionResult == ResponseCode.Ok && actionResult2 == ResponseCode.Ok)
                    initStatus = true;
                else
                    initStatus = false;

            }
        }

        /// <summary>
        /// Chooses the first screen after Initialize. Conferencing users get the conference list,
        /// PBX-only users get the call log, and users with neither get the change-password view.
        /// </summary>
        public void AfterInitialize()
        {
            if (initStatus)
            {
                dashboardView.SetServices(user.ConferencingAllowed,user.ConferencingRecordingDisallowed,user.PbxAllowed,user.IsAnonymous);
                if (user.ConferencingAllowed)
                {
                    if (actionResult != ResponseCode.Ok)
                        dashboardView.ShowMessage(OsSpecific.GetString("MSG_CONFERENCE_LOAD_ERROR") + actionResult.ToString());

                    if (actionResult2 != ResponseCode.Ok)
                        dashboardView.ShowMessage(OsSpecific.GetString("MSG_USER_CONF_SETTING_LOAD_ERROR") + actionResult2.ToString());

                    dashboardView.ShowConferenceList();
                }
                else if (user.PbxAllowed)
                {
                    AskToShowPbxCallLogView();
                }
                else
                {
                    AskToShowChangePassword();
                }
                    
            }
            else
                dashboardView.ShowLoginView();
        }

        /// <summary>
        /// Takes the user that has just logged in. Anonymous users go to the upcoming-event view
        /// before any service flag is checked. InitDataToview adds rows to the current list, which
        /// AskToLogout has cleared when it showed the login view.
        /// </summary>
        public void LogedIn(EnUser user)
        {
            this.user = user;
            dashboardView.SetServices(user.ConferencingAllowed, user.ConferencingRecordingDisallowed, user.PbxAllowed, user.IsAnonymous);
			if (user.IsAnonymous)  {
				AskToShowUpcomingEvent ();
			} else if (user.ConferencingAllowed) {
                InitDataToview();
                dashboardView.ShowConferenceList();
            } else if (user.PbxAllowed) {
                AskToShowPbxCallLogView();
            } else {
                AskToShowChangePassword();
            }
        }

        /// <summary>
        /// Finds the conference by Id with a linear scan and opens the first match. When no
        /// conference matches, nothing is shown.
        /// </summary>
        public void AskToViewDetail(string conferenceId)
        {
            foreach (var conference in user.Conferences)
            {
                if (conference.Id == conferenceId)
                {
                    dashboardView.ShowConferenceDetailView(new BlConferenceDetail(conference, user));
                    break;
                }
            }
        }

        /// <summary>
        /// Empties or recreates the row list before rebuilding it, because InitDataToview only
        /// inserts rows and never removes them.
        /// </summary>
        public void ReloadData()
        {
            if (dashboardView.Conferences == null)
                dashboardView.Conferences = new List<ConferenceInfo>();
            else
                dashboardView.Conferences.Clear();

            InitDataToview();
        }

        /// <summary>
        /// A non-recurring conference always gets one row, whatever its time. A null Conferences
        /// list swaps in a new empty list instead of clearing the old one.
        /// </summary>
        private void InitDataToview()
        {
            if (user.Conferences != null)
            {
                ConferenceInfo conference = null;
                foreach (var item in user.Conferences)
                {
                    // Each future schedule of a recurring conference becomes its own row. A
                    // schedule is dropped once start plus Duration (in minutes) is before the
                    // local time now.
                    if (item.Recurring)
                    {
                        if (item.Schedules != null)
                        {
                            foreach (var schedule in item.Schedules)
                            {
                                if (schedule.StartTime.AddMinutes(schedule.Duration) < DateTime.Now)
                                    continue;

                                conference = new ConferenceInfo(item, schedule);
                                dashboardView.Conferences.Insert(SortedPosition(conference, dashboardView.Conferences), conference);
                            }
                        }
                    }
                    else
                    {
                        conference = new ConferenceInfo(item);
                        dashboardView.Conferences.Insert(SortedPosition(conference, dashboardView.Conferences), conference);
                    }
                }
            }
            else
            {
                dashboardView.Conferences = new List<ConferenceInfo>();
            }
        }

        /// <summary>
        /// Returns the insert index that keeps the list ordered. Reservation-less rows always go to
        /// index 0, so the newest one comes first. Other rows walk past every reservation-less row
        /// and stop before the first row that starts later. For example, with [RL, 10:00, 12:00], a
        /// new 11:00 row moves i to 1, then 2, and returns 2, giving [RL, 10:00, 11:00, 12:00]. An
        /// equal start time is placed after the existing row.
        /// </summary>
        private int SortedPosition(ConferenceInfo conference,List<ConferenceInfo> conferenceList)
        {
            if (conference.RoomType == ConferenceRoomType.ReservationLess)
                return 0;

            int i = 0;
            foreach (var item in conferenceList)
            {
                if (item.RoomType == ConferenceRoomType.ReservationLess)
                {
                    i++;
                    continue;
                }

                if (conference.StartTime < item.StartTime)
                    return i;
                i++;
            }

            return i;
        }

        /// <summary>
        /// The rows are cleared here so the next login's InitDataToview starts from an empty list.
        /// </summary>
        public void AskToLogout()
        {
            user.Logout();
            dashboardView.Conferences.Clear();
            dashboardView.ShowLoginView();
        }

        public void AskToScheduleConference()
        {
            dashboardView.ShowSchedleConferenceView(new BlScheduleEditConference(user));
        }

        public void AskToShowAudioProfileDashBoard() {
            dashboardView.ShowAudioProfileDashboard (new BlAudioProfileDashboard ());
        }

        public void AskToShowUserContactsGroupView()
        {
            dashboardView.ShowUserContactsGroupView(new BlUserContactsGroups(user),new BlUserContact(user));
        }

        /// <summary>
        /// A row holds only Ids, so the source conference is looked up again. For a recurring row,
        /// RecurringId picks the single schedule that the invite is for.
        /// </summary>
        public void AskToShowInviteView(ConferenceInfo conference)
        {
            var item = user.Conferences.Find(obj => obj.Id == conference.Id);

            if (conference.Recurring)
            {
                var single = item.Schedules.Find(obj => obj.Id == conference.RecurringId);
                var blInvite = new Blinvite(item, single, user);
                dashboardView.ShowInviteView(blInvite);
            }
            else
            {
                var blInvite = new Blinvite(item, user);
                dashboardView.ShowInviteView(blInvite);
            }
        }

        public void AskToShowDtmfProfileView(ConferenceInfo conference)
        {
            var item = user.Conferences.Find(obj => obj.Id == conference.Id);
            dashboardView.ShowDtmfProfileView(new BlDtmfProfile(item));
        }

        /// <summary>
        /// The dial-out object gets the row's RecurringId as well as the conference.
        /// </summary>
        public void AskToShowDialoutView(ConferenceInfo conference)
        {
            var item = user.Conferences.Find(obj => obj.Id == conference.Id);
            var dialout = new BlDialout(user, item, conference.RecurringId);
            dashboardView.ShowDialoutView(dialout);

        }

        /// <summary>
        /// Recurring rows go to the recurring editor for their RecurringId without the
        /// reservation-less check. Non-recurring rows must pass ValidateForEditSchedule, and the
        /// editor receives item.GetClone() rather than the stored conference.
        /// </summary>
        public void AskToShowEditScheduleview(ConferenceInfo conference)
        {
            var item = user.Conferences.Find(obj => obj.Id == conference.Id);

            if (conference.Recurring)
            {
                var blEditSChedule = new BlRecurringConferenceEdit(item, conference.RecurringId, user);
                dashboardView.ShowEditRecurringConferenceView(blEditSChedule);   
            }
            else
            {
                if (ValidateForEditSchedule(item))
                {
                    var blEditConference = new BlScheduleEditConference(user, item.GetClone());
                    dashboardView.ShowEditScheduleView(blEditConference);
                }
            }
                
        }

        /// <summary>
        /// Reservation-less rooms cannot be edited. The view shows a message and the edit screen
        /// does not open.
        /// </summary>
        private bool ValidateForEditSchedule(EnConference conference)
        {
            if (conference.RoomType == ConferenceRoomType.ReservationLess)
            {
                dashboardView.ShowMessage(OsSpecific.GetString("MSG_RL_NOT_EDIT"));
                return false;
            }

            return true;
        }

        public void AskToShowJoinConferenceView(ConferenceInfo conference)
        {
            var item = user.Conferences.Find(obj => obj.Id == conference.Id);
            dashboardView.ShowJoinConferenceView(new BlJoinConference(item, user));
        }

        /// <summary>
        /// A recurring row deletes only its own schedule through the conference. A non-recurring
        /// row deletes the whole conference through the user. In both cases the start time and
        /// calendar title are kept for AfterDeleteConference. The title has the form name |
        /// passcode label: PIN#, for example "Weekly | &lt;label&gt;: 1234#".
        /// </summary>
        public void DeleteConference(ConferenceInfo conference)
        {

            if (conference.Recurring)
            {
                var item = user.Conferences.Find(obj => obj.Id == conference.Id);
                actionResult = item.DeleteRecurringSchedule(conference.RecurringId);
                ConferenceLastScheduleDate = conference.StartTime;
                InviteTitleLast = conference.Name + " | " + OsSpecific.GetString("PARTICIPNAT_PASSCODE") + ": " + conference.ParticipantPin + "#";
            }
            else
            {
                actionResult = user.DeleteConference(conference.Id);
                ConferenceLastScheduleDate = conference.StartTime;
                InviteTitleLast = conference.Name + " | " + OsSpecific.GetString("PARTICIPNAT_PASSCODE") + ": " + conference.ParticipantPin + "#";
            }

            // Maps the result to the message that AfterDeleteConference shows. Codes without a
            // case get the generic text with the code name appended.
            switch (actionResult)
            {
                case ResponseCode.Ok:
                    actionMessage = OsSpecific.GetString("MSG_CONF_DELETED");
                    break;
                case ResponseCode.ConferenceRunning:
                    actionMessage = OsSpecific.GetString("MSG_CONF_NOT_DELETED_RUNNING");
                    break;
                case ResponseCode.AuthenticationError:
                    actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
                    break;
                case ResponseCode.LoginPasswordExpired:
                    actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                    break;
                default:
                    actionMessage = OsSpecific.GetString("MSG_CONF_NOT_DELETED") + actionResult.ToString();
                    break;
            }
        }

        /// <summary>
        /// The message is shown for every result. The calendar entry is removed and the rows
        /// rebuilt only when the delete returned Ok.
        /// </summary>
        public void AfterDeleteConference()
        {
            dashboardView.ShowMessage(actionMessage);
            if (actionResult == ResponseCode.Ok)
            {
                dashboardView.DeleteCalenderInvite(ConferenceLastScheduleDate, InviteTitleLast);
                ReloadData();
                dashboardView.ReloadConferenceList();
            }
        }

        /// <summary>
        /// This is the only view opener here that checks for a null user.
        /// </summary>
        public void AskToShowPreferenceView()
        {
            if (user != null)
                dashboardView.ShowPreferenceView(new BlUserPreferences(user));
        }

        /// <summary>
        /// Logs the user out and returns to login without clearing the row list.
        /// </summary>
        public void AfterPBXUserLoging()
        {
            user.Logout();
            dashboardView.ShowLoginView();
        }

        /// <summary>
        /// AskToLogout is passed as a callback, so the password object can end the session itself.
        /// </summary>
        public void AskToShowChangePassword() {
            BlChangeUserPassword blChangePassword = new BlChangeUserPassword (user, AskToLogout);
            dashboardView.ShowChangePassword (blChangePassword);
        }

		public void AskToShowUpcomingEvent() {
			BlUpcomingEvent blUpcomingEvent = new BlUpcomingEvent (user);
			dashboardView.ShowUpcomingEvent (blUpcomingEvent);		
		}
		/// <summary>
		/// The old start time, title and PIN are captured before conference.ChangePins runs,
		/// because AfterChangePins builds the new title from the same conference object afterwards.
		/// When the change succeeds and no number list is loaded yet, one is loaded, and a failure
		/// there is kept in actionResult2 and actionMessage2. On Ok, actionMessage is not set.
		/// </summary>
		public void ChangePins(ConferenceInfo conf)
        {
            var conference = user.Conferences.Find(obj => obj.Id == conf.Id);
            ConferenceLastScheduleDate = conference.StartTime;
            InviteTitleLast = conference.Name + " | " + OsSpecific.GetString("PARTICIPNAT_PASSCODE") + ": " + conference.ParticipantPin + "#";
            conferenceLastPPin = conference.ParticipantPin;
            actionResult = conference.ChangePins(user.Id);


            switch (actionResult)
            {
                case ResponseCode.Ok:
                    {
                        if (conference.NumberList == null)
                        {
                            actionResult2 = conference.LoadNumberList();
                            if (actionResult2 != ResponseCode.Ok)
                                actionMessage2 = OsSpecific.GetString("MSG_CONF_NUMBERLIST_LOAD_ERROR") + actionResult2.ToString();
                        }

                        break;
                    }
                case ResponseCode.AuthenticationError:
                    actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
                    break;
                case ResponseCode.LoginPasswordExpired:
                    actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                    break;
                case ResponseCode.ReservedConferencingNotAllowed:
                    actionMessage = OsSpecific.GetString("MSG_RD_CONF_NOT_ALLOWED");
                    break;
                case ResponseCode.ConferenceRunning:
                    actionMessage = OsSpecific.GetString("MSG_CONF_RESET_PIN_FAILED_RUNNING");
                    break;
                default:
                    actionMessage = OsSpecific.GetString("MSG_CONF_RESET_PIN_FAILED") + actionResult.ToString();
                    break;
            }
        }

        /// <summary>
        /// Shows any number-list error first. On success it moves the calendar entry from the old
        /// title and PIN to the new ones. Reservation-less rooms pass the current time and true
        /// instead of the stored start time. The rows are then rebuilt. On failure only the stored
        /// message is shown.
        /// </summary>
        public void AfterChangePins(ConferenceInfo conf)
        {
            var conference = user.Conferences.Find(obj => obj.Id == conf.Id);
            if (actionResult2 != ResponseCode.Ok)
                dashboardView.ShowMessage(actionMessage2);

            if (actionResult == ResponseCode.Ok)
            {
                var inviteTitle = conference.Name + " | " + OsSpecific.GetString("PARTICIPNAT_PASSCODE") + ": " + conference.ParticipantPin + "#";

                dashboardView.UpdateCalenderInvite(InviteTitleLast, conference.RoomType == ConferenceRoomType.ReservationLess ? DateTime.Now : ConferenceLastScheduleDate,
                                                    conference.RoomType == ConferenceRoomType.ReservationLess ? true : false, inviteTitle, conferenceLastPPin, conference.ParticipantPin);
                
                ReloadData();

                dashboardView.ReloadConferenceList();
           
            }else
                dashboardView.ShowMessage(actionMessage);

        }


        public void AskToShowConferenceLogsView()
        {
            dashboardView.ShowConferenceLogsView(new BlConferenceLog(user));
        }

        public void AskToShowConferenceRecordingLogsView()
        {
            dashboardView.ShowConferenceRecordingLogsView(new BlConferenceRecordingLog(user));
        }
            
        public void AskToShowPbxCallLogView()
        {
            dashboardView.ShowPbxCallLogView(new BlPbxCallLog(user));
        }

        public void AskToShowPbxCallRecordingLogView()
        {
            dashboardView.ShowPbxCallRecordingLogView(new BlPbxCallRecordingLog(user));
        }

        public void AskToShowPbxVoiceMailLogView()
        {
            dashboardView.ShowPbxVoiceMailLogView(new BlPbxVoiceMailLog(user));
        }

        public void AskToShowUserSipDetailView()
        {
            dashboardView.ShowUserSipDetail(new BlUserSipDetail(user));
        }

        public void AskToShowUserAcdView()
        {
            dashboardView.ShowUserAcdView(new BlUserAcd(user));
        }

        public void AskToShowPbxPreferencesView()
        {
            dashboardView.ShowUserPbxPreferenceView(new BlUserPbxPreferences(user));
        }

        public void AskToShowPbxDirectoryView()
        {
            dashboardView.ShowPbxDirectoryView(new BlPbxDirectory(user));
        }
    }
}
