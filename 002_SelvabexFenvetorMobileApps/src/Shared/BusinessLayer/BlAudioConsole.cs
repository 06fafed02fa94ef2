/*
 * Drives a live audio-conference console: it opens a live view on a conference, keeps a local
 * participant list and talker list in step with server notifications, and relays moderator
 * commands to the conference. The caller constructs it, calls AddView, then StartAudioConsole
 * followed by AfterStartAudioConsole. Each command is a Request/After pair: the Request method
 * makes a blocking call and leaves its code in actionResult1 and any error text in actionMessage,
 * and the matching After method reads them to show an error. Because every pair shares those two
 * fields, each After call must come before the next Request. Notification handlers update the
 * running-conference info and lists, sharing the participant list under participantListLockObj and
 * handing view redraws to ExecuteInMainThread.
 */
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Notification;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Threading;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    #region public class BlAudioConsole...
    /// <summary>
    /// One instance serves one conference for one user. The handler dictionary built at start
    /// refers to this instance, so notifications keep updating it for as long as the live view
    /// runs.
    /// </summary>
    public class BlAudioConsole
    {
        #region Variables Declaration

        private EnConference conference;
        private EnUser user;
        private IViewAudioConsole view;
        /// <summary>
        /// Passed on to the join, dial-out and invite views. AskToShowInviteView uses it to pick
        /// the matching schedule when the conference is recurring.
        /// </summary>
        private string recurringId = string.Empty;
        /// <summary>
        /// Result code of the most recent call. Every Request method writes it, and so do
        /// StopAudioConsole and ConfStart's subscription, so an After method reads whatever call
        /// ran last.
        /// </summary>
        private ResponseCode actionResult1;
        /// <summary>
        /// Set only through StartLiveView's second out value, and read only inside
        /// StartAudioConsole.
        /// </summary>
        private ResponseCode actionResult2;
        /// <summary>
        /// Localized error text followed by the response code. Request methods set it only when the
        /// call fails. StartAudioConsole can also reset it to empty through LoadConferenceSettings.
        /// </summary>
        private string actionMessage;
        /// <summary>
        /// Written by the background thread that ConfStart launches. AskToShowSettingView shows it
        /// when no settings are cached.
        /// </summary>
        private string confSettingLoadMessage;
        /// <summary>
        /// Master list of live participants, with non-User entries kept ahead of User entries. It
        /// stays null until StartLiveView returns one. It is read and written under
        /// participantListLockObj, while the view receives copies or filtered subsets of it.
        /// </summary>
        List<ConferenceLiveParticipant> participants;
        /// <summary>
        /// Set by RequestToStopRunningConference. ConfStop then closes the console instead of just
        /// marking the conference as stopped.
        /// </summary>
        private bool doCloseView;
        /// <summary>
        /// True from a successful StartRecording call until ConfRecordStart or ConfRecordStartFail
        /// arrives. It tells ConfRecordStartFail whether this client asked for the recording and so
        /// should see the failure message.
        /// </summary>
        private bool recordingStartInit;
        /// <summary>
        /// Guards the participants field against the notification handlers and SearchParticipants
        /// touching it at the same time.
        /// </summary>
        private object participantListLockObj = new object();
        /// <summary>
        /// Cached settings of the running conference. It comes from GetRunningConferenceSettigns
        /// and is then patched by ConfSettingEdit and by a successful RequestToSetNewSettings.
        /// </summary>
        private ResConfSettingsGet resConfSettingGet;
        /// <summary>
        /// Set by AddSettingview. RequestToSetNewSettings and AfterRequestToSetNewSettings both
        /// read it, so it must be set before either runs.
        /// </summary>
        private IViewRunningConferenceSettings confSettingView;

        #endregion Variables Declaration

        #region Public Method

        /// <summary>
        /// Only stores its arguments and makes no server call. AddView must follow before
        /// StartAudioConsole, because starting writes straight to the view.
        /// </summary>
        public BlAudioConsole(EnUser user, EnConference conf, string recurringId)
        {
            conference = conf;
            this.user = user;
            this.recurringId = recurringId;
        }

        /// <summary>
        /// Seeds the view with empty lists so that later handlers can Add, AddRange and RemoveAll
        /// on them without null checks. Recording is disabled in the view according to the user's
        /// flag.
        /// </summary>
        public void AddView(IViewAudioConsole view)
        {
            this.view = view;
            this.view.ConferenceName = conference.Name;
            this.view.Participants = new List<ConferenceLiveParticipant>();
            this.view.TalkerParticipantsId = new List<string>();
            this.view.RecordingDisallowed = user.ConferencingRecordingDisallowed;
        }

        // A function to add a new conference participant to the list pList
        private void AddParticipantToList(List<ConferenceLiveParticipant> pList, ConferenceLiveParticipant parti)
        {
            // Keeps the ordering rule: User entries go at the end, and every other type goes just
            // before the first User entry. For example, [A, U1] plus non-User B gives [A, B, U1],
            // and then adding User U2 gives [A, B, U1, U2].
            if (parti.Type == ConferenceParticipantType.User)
            {
                pList.Add(parti);
                return;
            }
            // Stays false when the list is empty or holds no User entry. In that case a non-User
            // participant is simply appended.
            var added = false;
            for (var i = 0; i < pList.Count; i++)
            {
                if (pList[i].Type == ConferenceParticipantType.User)
                {
                    pList.Insert(i, parti);
                    added = true;
                    break;
                }
            }
            if (added == false)
                pList.Add(parti);
        }

        public void StartAudioConsole()
        {
            // Subscribing to receive Notifications on a conference on GetNotificatoinHandler()
            // If successfully subscribed to all( /or selected list of) notifications then we get a beginning state of a conference is stored into ConferenceLiveDetail, and all participant list into participants
            var conferenceLiveDetail = this.conference.StartLiveView(this.GetNotificatoinHandler(), this.SeverConnectionError, out this.actionResult1, out this.actionResult2, out this.participants);  //here out participans is a list of conference participants 
            // The running flag is only raised here, never lowered. A failed start leaves whatever
            // value the view already had.
            if (this.actionResult1 == ResponseCode.Success && conferenceLiveDetail != null)
            {
                this.view.IsConferenceRunning = true;
            }
            // Assigned even when the start failed, so the running info can be null at this point.
            this.view.ConferenceRunningInfo = conferenceLiveDetail;
            // When the server returns no list, the master list stays null and the view keeps the
            // empty list from AddView.
            if (this.participants != null)
            {
                // Rebuilding through AddParticipantToList imposes the non-User-first order on the
                // server's list. The view gets its own copy, so search filtering never clears the
                // master list.
                var newList = new List<ConferenceLiveParticipant>();
                foreach (ConferenceLiveParticipant parti in this.participants)
                {
                    this.AddParticipantToList(newList, parti);
                }
                this.participants = newList;
                this.view.Participants = new List<ConferenceLiveParticipant>(this.participants);
            }
            
            // If any of the above server request end up with error code, appropriate error message is set into actionMessage
            if (this.actionResult1 != ResponseCode.Success)
            {
                // Concatenating the ResponseCode appends its enum name to the localized text.
                this.actionMessage = OsSpecific.GetString("MSG_SERVER_ERROR") + this.actionResult1;
            }


            // SelvabexActionExtentionInfo is not shown as an error, but it also stops the settings
            // load below, which needs both results to be exactly Success.
            if (this.actionResult2 != ResponseCode.Success && this.actionResult2 != ResponseCode.SelvabexActionExtentionInfo)
            {
                // When both results fail, this message replaces the one built from the first
                // result.
                this.actionMessage = OsSpecific.GetString("MSG_SERVER_ERROR") + this.actionResult2;
            }

            // If above server requests are success, requesting for conference setting
            if (this.actionResult1 == ResponseCode.Success && this.actionResult2 == ResponseCode.Success)
            {
                // LoadConferenceSettings returns an empty string on success, which clears the
                // message. Settings are loaded only when both results are exactly Success.
                this.actionMessage = this.LoadConferenceSettings();
            }
        }

        // When receives a server connection error, close audio console view and asks to re-StartAudioConsole
        private void SeverConnectionError(object errorObj)
        {
            // The error object is ignored. The view is told on its main thread to restart the
            // console.
            this.view.ExecuteInMainThread(this.view.ReStartAudioConsole);
        }

        // A function to Load Conference Settings
        private string LoadConferenceSettings()
        {
            // The response is cached even when its code is a failure. A null response is reported
            // as NetworkTransportError, and an empty return string signals success to the caller.
            // This runs synchronously from StartAudioConsole and on a new thread from ConfStart.
            this.resConfSettingGet = this.conference.GetRunningConferenceSettigns();
            if (this.resConfSettingGet == null || this.resConfSettingGet.Code != ResponseCode.Success)
            {
                return OsSpecific.GetString("MSG_USER_CONF_SETTING_LOAD_ERROR") + (this.resConfSettingGet == null ? ResponseCode.NetworkTransportError : this.resConfSettingGet.Code);
            }

            return string.Empty;
        }

        // A function to start response after StartAudioConsoler() has performed
        public void AfterStartAudioConsole()
        {
            // Only the message text is checked. Any non-empty message left by the start steps
            // closes the console; otherwise the conference panel and the participant list are
            // redrawn.
            if (!string.IsNullOrWhiteSpace(this.actionMessage)) // check for actionMessage has no entry error
            {
                this.view.ShowErrorAndClose(this.actionMessage);
                return;
            }
            this.view.ReloadConference();
            this.view.ReloadParticipants();
        }

        #region Stop Live Audio Console
        public void StopAudioConsole()
        {
            // A null response is treated as NetworkTransportError, so the After step always has a
            // code to test.
            var resStopRecieving = this.conference.StopRecevingConferenceLiveStates();
            this.actionResult1 = resStopRecieving == null ? ResponseCode.NetworkTransportError : resStopRecieving.Code;
            if (this.actionResult1 != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_AUDIO_CONSOLE_STOP_ERROR") + this.actionResult1;
            }
        }

        public void AfterStopAudioConsole()
        {
            // The console closes either way: with the error text on failure, or quietly through
            // CloseView on success.
            if (this.actionResult1 != ResponseCode.Success)
            {
                this.view.ShowErrorAndClose(this.actionMessage);
                return;
            }
            this.view.CloseView();
        }
        #endregion

        #region Perform Search Action
        public void SearchParticipants()
        {
            // The lock is held only for the null check. Before StartAudioConsole supplies a list,
            // the search returns without redrawing.
            lock (participantListLockObj)
            {
                if (this.participants == null)
                {
                    return;
                }
            }
            // An empty or whitespace-only search restores a fresh copy of the whole master list.
            if (string.IsNullOrWhiteSpace(this.view.ParticipantSearchText)) //check if participant search text is empty
            {
                lock (participantListLockObj)
                {
                    this.view.Participants = new List<ConferenceLiveParticipant>(this.participants);
                }
            }
            else
            {
                // The view's list is emptied and refilled from the master list. Names are compared
                // after ToLower on both sides, while phone numbers are compared against the raw
                // search text. The phone field depends on direction: CallerPhone for inbound
                // calls, CalledPhone otherwise. A phone is checked only when the name does not
                // match. For example, with search "55", participant "Ann" calling in from "+1555"
                // fails on name, is inbound, and is added because CallerPhone contains "55".
                this.view.Participants.Clear();
                string lowerCaseSearchText = this.view.ParticipantSearchText.ToLower();
                lock (participantListLockObj)
                {
                    foreach (var parti in this.participants) 
                    {
                        if (!string.IsNullOrWhiteSpace(parti.Name) && parti.Name.ToLower().Contains(lowerCaseSearchText))
                        {
                            view.Participants.Add(parti);
                        }
                        else if (parti.IsInbound)
                        {
                            if (!string.IsNullOrWhiteSpace(parti.CallerPhone) && parti.CallerPhone.Contains(this.view.ParticipantSearchText))
                            {
                                view.Participants.Add(parti);
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrWhiteSpace(parti.CalledPhone) && parti.CalledPhone.Contains(this.view.ParticipantSearchText))
                            {
                                view.Participants.Add(parti);
                            }
                        }
                    }
                }
            }
            // Redraws on both paths once a master list exists, so new, changed or filtered
            // participants appear.
            this.view.ReloadParticipants(); // ReloadParticipants and search results
        }

        #endregion Perform Search Action

        #region Perform Conference Action Syn Call

        public void AskToShowJoinConferenceView()
        {
            // A new join business object is built on each request, sharing this console's
            // conference, user and recurringId.
            this.view.ShowJoinConferenceView(new BlJoinConference(this.conference, this.user, this.recurringId));
        }

        public void AskToShowDialoutView()
        {
            // Both the user's configuration and the conference settings must allow dial-out. A
            // null configuration or null settings also leads to the error message.
            if (user.ConferenceConfiguration != null && user.ConferenceConfiguration.Dialout && conference.Settings != null && conference.Settings.Dialout) //check whether user and conference both have dialout permission
            {
                this.view.ShowDialoutView(new BlDialout(this.user, this.conference, this.recurringId));  //redirect to show dialout view
            }
            else
            {
                this.view.ShowError(OsSpecific.GetString("MSG_DIALOUT_NOT_ALLOWED"));
            }
        }

        public void AskToShowInviteView()
        {
            // The invite uses the entry with the same Id from the user's own conferences, not
            // this.conference itself.
            EnConference conf = user.Conferences.Find(obj => obj.Id == conference.Id); // find conference from user's created conference

            if (conference.Recurring)
            {
                // For a recurring conference, the schedule whose Id equals recurringId is passed
                // along with the conference.
                ConferenceSchedule schedule = this.conference.Schedules.Find(obj => obj.Id == this.recurringId);
                view.ShowInviteView(new Blinvite(conf, schedule, user));
            }
            else
            {
                Blinvite invite = new Blinvite(conf, user);
                view.ShowInviteView(invite);
            }
        }

        #region Lock Conference Action
        public void RequestToLockConferecne()
        {
            // A blocking call. The conference's locked flag in the view changes only when the
            // ConfLocked notification arrives, not from this result.
            var resLock = this.conference.LockRunningConference();  //is a syn call, check for server response error with response code 
            this.actionResult1 = resLock.Code;
            if (resLock.Code != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_LOCK_CONF_ERROR") + this.actionResult1;
            }
        }

        public void AfterRequestToLockConferecne()
        {
            // Failures are shown without closing the console. The same shape is repeated by every
            // After method that follows.
            if (this.actionResult1 != ResponseCode.Success)
            {
                this.view.ShowError(this.actionMessage); // show error message for request invalid
            }
        }
        #endregion

        #region Unlock Conference Action
        public void RequestToUnLockConferecne()
        {
            // The unlocked state is shown when ConfUnLocked arrives. This method only records
            // whether the server accepted the request.
            var resUnLock = this.conference.UnLockRunningConfernce();
            this.actionResult1 = resUnLock.Code;
            if (resUnLock.Code != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_UNLOCK_CONF_ERROR") + this.actionResult1;
            }
        }

        public void AfterRequestToUnLockConferecne()
        {
            if (this.actionResult1 != ResponseCode.Success)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion

        #region Mute All
        public void RequestToMuteAllParticipant()
        {
            // Mutes every line in the running conference. The result is recorded here, but the
            // running-info flags are not changed.
            var resMute = this.conference.MuteAllParticipant();
            this.actionResult1 = resMute.Code;
            if (resMute.Code != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_MUTE_ALL_CONF_ERROR") + this.actionResult1;
            }
        }

        public void AfterRequestToMuteAllParticipant()
        {
            if (this.actionResult1 != ResponseCode.Success)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion

        #region UnMute All
        public void RequestToUnMuteAllParticipant()
        {
            // Counterpart of mute-all. The ConfUnMuteAll handler clears the MuteAll flag when the
            // server confirms.
            var resUnMute = this.conference.UnMuteAllParticipant();
            this.actionResult1 = resUnMute.Code;
            if (resUnMute.Code != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_UNMUTE_ALL_CONF_ERROR") + this.actionResult1;
            }
        }

        public void AfterRequestToUnMuteAllParticipant()
        {
            if (this.actionResult1 != ResponseCode.Success)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion

        #region Lecture Mode Start
        public void RequestToLectureModeStart()
        {
            // When lecture mode is turned on, ConfLectureModeOn clears User-type entries from the
            // talker list.
            var resLectureOn = this.conference.LectureModeStart();
            this.actionResult1 = resLectureOn.Code;
            if (resLectureOn.Code != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_LEC_MODE_ERROR") + this.actionResult1;
            }
        }

        public void AfterRequestToLectureModeStart()
        {
            if (this.actionResult1 != ResponseCode.Success)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion

        #region Lecture Mode Stop
        public void RequestToLectureModeStop()
        {
            // Lecture mode is shown as off when ConfLectureModeOff arrives.
            var resLectureOff = this.conference.LectureModeStop();
            this.actionResult1 = resLectureOff.Code;
            if (resLectureOff.Code != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_LEC_MODE_STOP_ERROR") + this.actionResult1;
            }
        }

        public void AfterRequestToLectureModeStop()
        {
            if (this.actionResult1 != ResponseCode.Success)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion

        #region Hold All
        public void RequestToHoldAllParticipant()
        {
            // The hold state and talker clean-up come from the ConfHoldAll notification.
            var resHoldAll = this.conference.HoldAllParticipant();
            this.actionResult1 = resHoldAll.Code;
            if (resHoldAll.Code != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_HOLD_ALL_ERR") + this.actionResult1;
            }
        }

        public void AfterRequestToHoldAllParticipant()
        {
            if (this.actionResult1 != ResponseCode.Success)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion

        #region UnHold All
        public void RequestToUnHoldAllParticipant()
        {
            // HoldAll is cleared in the running info by ConfUnHoldAll.
            var resUnHoldAll = this.conference.UnHoldAllParticipant();
            this.actionResult1 = resUnHoldAll.Code;
            if (resUnHoldAll.Code != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_UNHOLD_ALL_ERR") + this.actionResult1;
            }
        }

        public void AfterRequestToUnHoldAllParticipant()
        {
            if (this.actionResult1 != ResponseCode.Success)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion

        #region Start Recording
        public void RequestToStartRecording()
        {
            // A user who is not allowed to record gets no server call. A non-Success code is
            // stored so that AfterRequestToStartRecording shows the refusal.
            if (this.user.ConferencingRecordingDisallowed)
            {
                this.actionResult1 = ResponseCode.NetworkTransportError; // usercant start recording
                this.actionMessage = OsSpecific.GetString("MSG_CONF_REC_NOT_ALLOWED");
                return;
            }
            var resStartRec = this.conference.StartRecording();
            this.actionResult1 = resStartRec.Code;
            switch (resStartRec.Code)
            {
                case ResponseCode.Success:
                    // Success only means the request was accepted. The Record flag waits for
                    // ConfRecordStart or ConfRecordStartFail.
                    this.recordingStartInit = true; // user start recording successfully
                    break;
                case ResponseCode.RecordingNotAllowed:
                    // This case shows the plain refusal text without a code appended.
                    this.actionMessage = OsSpecific.GetString("MSG_CONF_REC_NOT_ALLOWED"); // recording does not allow
                    break;
                default:
                    this.actionMessage = OsSpecific.GetString("MSG_REC_START_ERR") + this.actionResult1;
                    break;
            }
        }

        public void AfterRequestToStartRecording()
        {
            if (this.actionResult1 != ResponseCode.Success)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion

        #region Stop Recording
        public void RequestToStopRecording()
        {
            // The Record flag is cleared by ConfRecordStop, not here.
            var resStopRec = this.conference.StopRecording(); // stop Recording
            this.actionResult1 = resStopRec.Code;
            if (resStopRec.Code != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_REC_STOP_ERR") + this.actionResult1;
            }
        }

        public void AfterRequestToStopRecording()
        {
            if (this.actionResult1 != ResponseCode.Success)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion Stop Recording

        #region Stop Conference
        public void RequestToStopRunningConference()
        {
            // Set before the call and not reset if the call fails. Any later ConfStop for this
            // conference will therefore close the console with a message.
            this.doCloseView = true;
            var resStopCnf = this.conference.StopRunningConference();
            this.actionResult1 = resStopCnf.Code;
            if (resStopCnf.Code != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_CONF_STOP_ERR") + this.actionResult1;
            }
        }

        public void AfterRequestToStopRunningConference()
        {
            if (this.actionResult1 != ResponseCode.Success)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion
        #endregion Perform Conference Action Sync Call

        #region  Perform Conference Participant Action Syn Call (in view User list: Are you want to do this?)
        #region Drop Participant
        public void RequestToDropParticipant(ConferenceLiveParticipant participant)
        {
            // Participant actions address the line by its CallId. The entry leaves the list
            // through ConfParticipantExit, not here.
            var res = this.conference.DropParticipant(participant.CallId);
            this.actionResult1 = res.Code;
            if (res.Code != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_DROP_PARTI_ERR") + this.actionResult1;
            }
        }

        public void AfterRequestToDropParticipant()
        {
            // ConferenceParticipantNotFound is not shown, because the participant is already gone
            // from the conference.
            if (this.actionResult1 != ResponseCode.Success && this.actionResult1 != ResponseCode.ConferenceParticipantNotFound)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion Drop Participant

        #region Hold Participant
        public void RequestToHoldParticipant(ConferenceLiveParticipant participant)
        {
            var res = this.conference.HoldParticipant(participant.CallId);
            this.actionResult1 = res.Code;
            if (res.Code != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_HOLD_PARTI_ERR") + this.actionResult1;
            }
        }

        public void AfterRequestToHoldParticipant()
        {
            // Hold also stays silent on ConferenceActionInvalid, as well as on a participant that
            // is no longer found.
            if (this.actionResult1 != ResponseCode.Success && this.actionResult1 != ResponseCode.ConferenceParticipantNotFound && this.actionResult1 != ResponseCode.ConferenceActionInvalid)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion Hold Participant

        #region Mute Participant
        public void RequestToMuteParticipant(ConferenceLiveParticipant participant)
        {
            // The mute state and talker clean-up come from ConfParticipantState once the server
            // applies the change.
            var res = this.conference.MuteParticipant(participant.CallId);
            this.actionResult1 = res.Code;
            if (res.Code != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_HOLD_PARTI_ERR") + this.actionResult1;
            }
        }

        public void AfterRequestToMuteParticipant()
        {
            if (this.actionResult1 != ResponseCode.Success && this.actionResult1 != ResponseCode.ConferenceParticipantNotFound)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion Mute Participant

        #region UnHold Participant
        public void RequestToUnHoldParticipant(ConferenceLiveParticipant participant)
        {
            // The participant's new status arrives through ConfParticipantState.
            var res = this.conference.UnHoldParticipant(participant.CallId);
            this.actionResult1 = res.Code;
            if (res.Code != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_UNHOLD_PARTI_ERR") + this.actionResult1;
            }
        }

        public void AfterRequestToUnHoldParticipant()
        {
            if (actionResult1 != ResponseCode.Success && this.actionResult1 != ResponseCode.ConferenceParticipantNotFound)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion UnHold Participant

        #region UnMute Participant
        public void RequestToUnMuteParticipant(ConferenceLiveParticipant participant)
        {
            // Unmute by CallId. As with the other participant actions, a missing participant is
            // not reported.
            var res = this.conference.UnMuteParticipant(participant.CallId);
            this.actionResult1 = res.Code;
            if (res.Code != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_UNMUTE_PARTI_ERR") + this.actionResult1;
            }
        }

        public void AfterRequestToUnMuteParticipant()
        {
            if (this.actionResult1 != ResponseCode.Success && this.actionResult1 != ResponseCode.ConferenceParticipantNotFound)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion UnMute Participant

        #region Rename Participant
        public void RequestToRenameParticipant(ConferenceLiveParticipant participant, string name)
        {
            // The whole participant object is passed along with the new name. The new name reaches
            // the list through ConfParticipantDetailsUpdated.
            var res = this.conference.ReNameParticipant(participant, name);
            this.actionResult1 = res.Code;
            if (res.Code != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_RENAME_PARTI_ERR") + this.actionResult1;
            }
        }

        public void AfterRequestToRenameParticipant()
        {
            if (this.actionResult1 != ResponseCode.Success && this.actionResult1 != ResponseCode.ConferenceParticipantNotFound)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion Rename Participant

        #region OperatorAssistance
        public void RequestToOperatorAssistanceParticipant(ConferenceLiveParticipant participant)
        {
            var res = conference.OpratorAssistanceParticipant(participant.CallId); 
            this.actionResult1 = res.Code;
            // A participant already in the queue gets its own message without a code. That code is
            // still not Success, so the After step shows it.
            switch (res.Code)
            {
                case ResponseCode.Success:
                    break;
                case ResponseCode.ConferenceParticipantAlreadyInQ:
                    this.actionMessage = OsSpecific.GetString("MSG_ALREADY_IN_Q");
                    break;
                default:
                    this.actionMessage = OsSpecific.GetString("MSG_CONF_SUPPORT_ERR") + this.actionResult1;
                    break;
            }
        }

        public void AfterRequestToOperatorAssistanceParticipant()
        {
            if (this.actionResult1 != ResponseCode.Success && this.actionResult1 != ResponseCode.ConferenceParticipantNotFound)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion OperatorAssistance
        #endregion Perform Conference Participant Action Syn Call

        #region Perform Other Action Syn Call

        #region Open Gate
        public void RequestToOpenParticipantGate()
        {
            // This call returns a ResponseCode directly instead of a response object.
            // ConfParticipantGateOpened later updates the gate flag.
            this.actionResult1 = this.conference.OpenParticipantGate();
            if (this.actionResult1 != ResponseCode.Success)
            {
                this.actionMessage = OsSpecific.GetString("MSG_OPEN_PARTI_GATE_ERR") + this.actionResult1;
            }
        }

        public void AfterRequestToOpenParticipantGate()
        {
            if (this.actionResult1 != ResponseCode.Success)
            {
                this.view.ShowError(this.actionMessage);
            }
        }
        #endregion

        #endregion Perform Other Action Syn Call

        #region Asyn call for pereform different role : Notification called in response of request to conference server


        #region Notification Handlers

        #region System.Collections.Generic.Dictionary<System.Type, System.Action<object>> GetNotificatoinHandler()
        // A method to subscribe Notifications on a conference and Returns a dictionary of type Notification and Action
        private Dictionary<Type, Action<object>> GetNotificatoinHandler()
        {
            // Each notification type maps to the handler that casts its object argument back to
            // that type. Dictionary.Add throws on a repeated key, so each type can be registered
            // only once.
            var handlers = new Dictionary<Type, Action<object>>();
            handlers.Add(typeof(NotifConfActiveTalker), this.ConfActiveTalker);  //active_talker-- talking participants callids
            handlers.Add(typeof(NotifConfDialoutResult), this.ConfDialoutResult);
            handlers.Add(typeof(NotifConfEventFlagChange), this.ConfEventFlagChange);
            handlers.Add(typeof(NotifConfHoldAll), this.ConfHoldAll);
            handlers.Add(typeof(NotifConfLectureModeOff), this.ConfLectureModeOff);
            handlers.Add(typeof(NotifConfLectureModeOn), this.ConfLectureModeOn);
            handlers.Add(typeof(NotifConfLocked), this.ConfLocked); // in cnf->locked=true
            handlers.Add(typeof(NotifConfMuteAll), this.ConfMuteAll);
            handlers.Add(typeof(NotifConfParticipantEntry), this.ConfParticipantEntry); // add new parti in participant list
            handlers.Add(typeof(NotifConfParticipantExit), this.ConfParticipantExit); // remove new parti from participant list
            handlers.Add(typeof(NotifConfParticipantState), this.ConfParticipantState);
            handlers.Add(typeof(NotifConfPollAnswer), this.ConfPollAnswer);
            handlers.Add(typeof(NotifConfPollStart), this.ConfPollStart);
            handlers.Add(typeof(NotifConfPollStop), this.ConfPollStop);
            handlers.Add(typeof(NotifConfQnaStateUpdate), this.ConfQnaStateUpdate);
            handlers.Add(typeof(NotifConfQnaStart), this.ConfQnaStart);
            handlers.Add(typeof(NotifConfQnaStop), this.ConfQnaStop);
            handlers.Add(typeof(NotifConfRecordStart), this.ConfRecordStart);
            handlers.Add(typeof(NotifConfRecordStartFail), this.ConfRecordStartFail);
            handlers.Add(typeof(NotifConfRecordStop), this.ConfRecordStop);
            handlers.Add(typeof(NotifConfParticipantDetailsUpdated), this.ConfParticipantDetailsUpdated);
            handlers.Add(typeof(NotifConfSettingEdit), this.ConfSettingEdit);
            handlers.Add(typeof(NotifConfStart), this.ConfStart);  //on start, conf cnf->cnf_state=RUNNING
            handlers.Add(typeof(NotifConfStop), this.ConfStop);
            handlers.Add(typeof(NotifConfSyncKey), this.ConfSyncKey);
            handlers.Add(typeof(NotifConfUnHoldAll), this.ConfUnHoldAll);
            handlers.Add(typeof(NotifConfUnLocked), this.ConfUnLocked);
            handlers.Add(typeof(NotifConfUnMuteAll), this.ConfUnMuteAll);
            handlers.Add(typeof(NotifConfParticipantGateOpened), this.ConfParticipantGateOpened);
            return handlers;
        }
        #endregion System.Collections.Generic.Dictionary<System.Type, System.Action<object>> GetNotificatoinHandler()

        #region Conf Start
        private void ConfStart(object objOfNotifConfStart)
        {
            // Acts only for this conference and only while the view is not already running, so a
            // repeated start notification does nothing.
            var notif = (NotifConfStart)objOfNotifConfStart;
            if (notif.ConferenceId == this.conference.Id)
            {
                if (!this.view.IsConferenceRunning)
                {
                    this.view.IsConferenceRunning = true; //set conference running var to true
                    this.view.ConferenceRunningInfo = notif.ConferenceDetail; //conference data set to notificatio conference result

                    // Subscribes to per-participant live states. On failure the error is shown,
                    // but the conference stays marked as running.
                    this.conference.StartRecevingParticipantLiveState(out this.actionResult1);
                    if (this.actionResult1 != ResponseCode.Success)
                    {
                        this.view.ExecuteInMainThread(() => { this.view.ShowError(OsSpecific.GetString("MSG_CONF_SUBSCRIBE_ERR") + this.actionResult1); return; });
                        return;
                    }

                    // Settings are loaded on a separate thread so this handler does not wait on
                    // the server. Until that thread writes its result, the settings view may find
                    // no cached settings.
                    Thread loadCnfSettings = new Thread(() =>
                    {
                        this.confSettingLoadMessage = this.LoadConferenceSettings();
                    });
                    loadCnfSettings.Start();

                    // The redraw is queued without waiting for the settings thread.
                    this.view.ExecuteInMainThread(() => { this.view.ReloadConference(); this.view.ReloadParticipants(); return; });
                    return;
                }
            }
        }
        #endregion Conf Start

        #region Conf Stop
        private void ConfStop(object objOfNotifConfStop)
        {
            // Notifications for other conferences are ignored.
            var notif = (NotifConfStop)objOfNotifConfStop;
            if (notif.ConferenceId != this.conference.Id)
            {
                return;
            }
            // When this client asked to stop the conference, the console closes with a notice
            // instead of staying open in the stopped state.
            if (this.doCloseView)
            {
                this.view.ExecuteInMainThread(() => { this.view.ShowMessageAndClose(OsSpecific.GetString("MSG_CONF_STOPED")); return; });
                return;
            }
            // Otherwise the console stays open, with the running info removed and both panels
            // redrawn.
            this.view.IsConferenceRunning = false;
            this.view.ConferenceRunningInfo = null;
            this.view.ExecuteInMainThread(() => { this.view.ReloadConference(); this.view.ReloadParticipants(); return; });
        }
        #endregion Conf Stop

        #region Conf Locked
        private void ConfLocked(object objOfNotifConfLocked)
        {
            if (((NotifConfLocked)objOfNotifConfLocked).ConferenceId != this.conference.Id)
            {
                return;
            }
            // The flag is changed on the notifying thread, and only the redraw goes to the main
            // thread.
            this.view.ConferenceRunningInfo.Locked = true; // set conf running info locked true
            this.view.ExecuteInMainThread(this.view.ReloadConference);
        }
        #endregion Conf Locked

        #region Conf UnLocked
        private void ConfUnLocked(object objOfNotifConfUnLocked)
        {
            if (((NotifConfUnLocked)objOfNotifConfUnLocked).ConferenceId != this.conference.Id)
            {
                return;
            }
            this.view.ConferenceRunningInfo.Locked = false;
            this.view.ExecuteInMainThread(this.view.ReloadConference);
        }
        #endregion Conf UnLocked

        #region Conf UnMute All
        private void ConfUnMuteAll(object objOfNotifConfUnMuteAll)
        {
            if (((NotifConfUnMuteAll)objOfNotifConfUnMuteAll).ConferenceId != this.conference.Id)
            {
                return;
            }
            // Only the flag is changed. The conference panel shows it at its next redraw.
            this.view.ConferenceRunningInfo.MuteAll = false; //muteal:false
        }
        #endregion Conf UnMute All

        #region Conf Participant Entry
        // notification for participant entries in conference
        private void ConfParticipantEntry(object objOfNotifConfParticipantEntry)
        {
            var notif = (NotifConfParticipantEntry)objOfNotifConfParticipantEntry;
            if (notif.ConferenceId != this.conference.Id)
            {
                return;
            }
            // Both the insertion and the search run on the main thread. The search re-applies the
            // current filter, so a newcomer appears only if it matches.
            this.view.ExecuteInMainThread(() => {
                lock (this.participantListLockObj)
                {
                    AddParticipantToList(this.participants, notif.ParticipantDetail);
                }
                this.SearchParticipants();
                return;
            });
        }
        #endregion Conf Participant Entry

        #region Conf Participant Exit
        // notification for participant exits from conference
        private void ConfParticipantExit(object objOfNotifConfParticipantExit)
        {
            // Exit events are matched by CallId. An unknown CallId changes nothing and causes no
            // redraw.
            var notif = (NotifConfParticipantExit)objOfNotifConfParticipantExit;
            if (notif.ConferenceId != this.conference.Id)
            {
                return;
            }
            ConferenceLiveParticipant parti;
            lock (this.participantListLockObj)
            {
                // The entry is found under the lock, but removal is deferred to the main thread.
                // The same object is then taken out of both the view list and the master list.
                parti = this.participants.Find(obj => obj.CallId == notif.CallId);
            }
            if (parti != null)
            {
                this.view.ExecuteInMainThread(() => {
                    lock (this.participantListLockObj)
                    {
                        this.view.Participants.Remove(parti);
                        this.participants.Remove(parti);
                    }
                    this.view.ReloadParticipants();
                    return;
                });
            }
        }
        #endregion Conf Participant Exit

        #region Conf Record Stop
        private void ConfRecordStop(object objOfNotifConfRecordStop)
        {
            if (((NotifConfRecordStop)objOfNotifConfRecordStop).ConferenceId != this.conference.Id)
            {
                return;
            }
            this.view.ConferenceRunningInfo.Record = false;
            this.view.ExecuteInMainThread(this.view.ReloadConference);
        }
        #endregion Conf Record Stop

        #region Conf Record Start
        private void ConfRecordStart(object objOfNotifConfRecordStart)
        {
            // Unlike most handlers, this one does not compare conference ids. It clears
            // recordingStartInit so that a later failure notice is not tied to this request.
            var notif = (NotifConfRecordStart)objOfNotifConfRecordStart;
            this.view.ConferenceRunningInfo.Record = true;
            this.recordingStartInit = false;
            this.view.ExecuteInMainThread(this.view.ReloadConference);
        }
        #endregion Conf Record Start

        #region Conf Record Start Fail
        private void ConfRecordStartFail(object objOfNotifConfRecordStartFail)
        {
            var notif = (NotifConfRecordStartFail)objOfNotifConfRecordStartFail;
            // The Record flag is cleared for any failure. The message and the redraw happen only
            // when this client started the recording.
            this.view.ConferenceRunningInfo.Record = false; // Recording flag is stopped
            if (this.recordingStartInit)// recording was requested by this user
            {
                this.recordingStartInit = false;
                this.view.ExecuteInMainThread(() => { view.ShowMessage(OsSpecific.GetString("MSG_CONF_REC_START_FAIL")); this.view.ReloadConference(); return; });
            }
        }
        #endregion Conf Record Start Fail

        #region Conf ActiveTalker
        // notification for talking participants in a conference
        private void ConfActiveTalker(object objOfNotifConfActiveTalker)
        {
            // Started ids are appended and stopped ids are removed, all on the main thread. For
            // example, starting [c1] and then stopping [c1, c2] leaves no c1, and the absent c2 is
            // simply skipped.
            var notif = (NotifConfActiveTalker)objOfNotifConfActiveTalker;
            this.view.ExecuteInMainThread(() =>
            {
                if (notif.StartedSpeakerCallIds != null)
                {
                    this.view.TalkerParticipantsId.AddRange(notif.StartedSpeakerCallIds); // start speaker have callids speaking
                }
                if (notif.StoppedSpeakerCallIds != null) //no of speaker stopped
                {
                    foreach (string callId in notif.StoppedSpeakerCallIds)
                    {
                        // RemoveAll drops every copy of the id, including repeats added by earlier
                        // start events.
                        this.view.TalkerParticipantsId.RemoveAll(obj => obj.ToString() == callId);
                    }
                }
                this.view.ReloadParticipants(); //view to reload participant
                return;
            });
        }
        #endregion Conf ActiveTalker

        #region Conf Lecture mode OFF
        private void ConfLectureModeOff(object objOfNotifConfLectureModeOff)
        {
            // No conference id is compared before lecture mode is cleared.
            var notif = (NotifConfLectureModeOff)objOfNotifConfLectureModeOff;
            this.view.ConferenceRunningInfo.LectureMode = false;
            this.view.ExecuteInMainThread(this.view.ReloadConference);
        }

        #endregion Conf Lecture 0 mode OFF

        #region Conf Lecture ON mode
        private void ConfLectureModeOn(object objOfNotifConfLectureModeOn)
        {
            // In lecture mode, User-type lines are treated as no longer talking, so their ids are
            // removed from the talker list.
            if (((NotifConfLectureModeOn)objOfNotifConfLectureModeOn).ConferenceId != this.conference.Id)
            {
                return;
            }
            this.view.ConferenceRunningInfo.LectureMode = true;
            this.view.ExecuteInMainThread(
                () =>
                {
                    // Walks the view's participant list, which holds the current search result
                    // rather than the full master list.
                    foreach (ConferenceLiveParticipant parti in this.view.Participants)
                    {
                        if (parti.Type == ConferenceParticipantType.User)
                        {
                            this.view.TalkerParticipantsId.RemoveAll(obj => obj.ToString() == parti.CallId);
                        }
                    }
                    this.view.ReloadConference();
                    this.view.ReloadParticipants();
                    return;
                }
            );
        }

        #endregion Conf Lecture ON mode

        #region Conf Hold All
        private void ConfHoldAll(object objOfNotifConfHoldAll)
        {
            // Holding everyone silences User-type lines, so, as in lecture mode, their talker ids
            // are removed before both panels are redrawn.
            var notif = (NotifConfHoldAll)objOfNotifConfHoldAll;
            if (notif.ConferenceId != this.conference.Id)
            {
                return;
            }
            this.view.ConferenceRunningInfo.HoldAll = true;
            this.view.ExecuteInMainThread(
                () =>
                {
                    foreach (ConferenceLiveParticipant parti in this.view.Participants)
                    {
                        if (parti.Type == ConferenceParticipantType.User)
                        {
                            this.view.TalkerParticipantsId.RemoveAll(obj => obj.ToString() == parti.CallId);
                        }
                    }
                    this.view.ReloadConference();
                    this.view.ReloadParticipants();
                    return;
                }
            );
        }
        #endregion Conf Hold All

        #region Conf UnHold All
        private void ConfUnHoldAll(object objOfNotifConfUnHoldAll)
        {
            // Only the HoldAll flag is cleared. The talker list refills as ConfActiveTalker events
            // arrive.
            var notif = (NotifConfUnHoldAll)objOfNotifConfUnHoldAll;
            if (notif.ConferenceId != this.conference.Id)
            {
                return;
            }
            this.view.ConferenceRunningInfo.HoldAll = false;
            this.view.ExecuteInMainThread(this.view.ReloadConference);
        }
        #endregion Conf UnHold All

        #region Conf Participant State
        // notification when participant is holding and unholding, or mute and unmute
        private void ConfParticipantState(object objOfNotifConfParticipantState)
        {
            // The matching entry is updated under the lock. No conference id is compared, and a
            // CallId that is not in the list changes nothing.
            var notif = (NotifConfParticipantState)objOfNotifConfParticipantState;

            lock (this.participantListLockObj)
            {
                if (this.participants != null) //participant list
                {
                    var parti = this.participants.Find(obj => obj.CallId == notif.CallId);
                    if (parti != null) // find participant with callid
                    {
                        parti.Status = notif.State;
                        parti.Mute = notif.Mute;
                        parti.MicVolume = notif.MicVolume;
                        parti.SpeakerVolume = notif.SpeakerVolume; // set participant response from notification
                    }
                }
            }
            this.view.ExecuteInMainThread(() =>
            {
                // A line that is muted, or whose state is not Talking, drops out of the talker
                // list. For example, Mute false with state Talking keeps the id, while Mute true
                // removes it.
                if (notif.Mute || notif.State != ConferenceParticipantStatus.Talking)
                {
                    this.view.TalkerParticipantsId.RemoveAll(obj => obj.ToString() == notif.CallId);
                }
                this.view.ReloadParticipants();
                return;
            });
        }
        #endregion Conf Participant State

        #region Conf Participant Details Updated
        // notification for to update participant details in conference
        private void ConfParticipantDetailsUpdated(object objOfNotifConfParticipantDetailsUpdated)
        {
            // Only this conference's updates apply. The entry is overwritten field by field, and
            // then the search is re-run on the main thread so that a changed name or phone is
            // filtered again.
            var notif = (NotifConfParticipantDetailsUpdated)objOfNotifConfParticipantDetailsUpdated;
            if (notif.ConferenceId == this.conference.Id)
            {
                lock (this.participantListLockObj)
                {
                    if (this.participants != null) //check participant list
                    {
                        var parti = this.participants.Find(obj => obj.CallId == notif.CallId);
                        if (parti != null) //check participnat with callid exist or not
                        {
                            parti.Address = notif.Address;
                            parti.City = notif.City;
                            parti.Country = notif.Country;
                            parti.Custom1 = notif.Custom1;
                            parti.Custom2 = notif.Custom2;
                            parti.Department = notif.Department;
                            parti.Email = notif.Email;
                            parti.EmployeeId = notif.EmployeeId;
                            parti.Fax = notif.Fax;
                            parti.Name = notif.Name;
                            parti.Organization = notif.Organization;
                            parti.Phone = notif.Phone;
                            parti.PhoneExtn = notif.PhoneExtn;
                            parti.StateCounty = notif.StateCounty; // all participant data
                            this.view.ExecuteInMainThread(this.SearchParticipants);
                        }
                    }
                }
            }
        }
        #endregion Conf Participant Details Updated

        #region Conf Setting Edit

        private void ConfSettingEdit(object objOfNotifConfSettingEdit)
        {
            var notif = (NotifConfSettingEdit)objOfNotifConfSettingEdit;
            // A cache is created when none exists, so an edit notification can make the settings
            // view available even without a successful load.
            if (this.resConfSettingGet == null)
            {
                this.resConfSettingGet = new ResConfSettingsGet();
            }
            // Copies the edited values into the cache that AddSettingview and
            // RequestToSetNewSettings read.
            this.resConfSettingGet.CloseOnModeratorExit = notif.CloseOnModeratorExit;
            this.resConfSettingGet.Dialout = notif.Dialout;
            this.resConfSettingGet.Duration = notif.Duration;
            this.resConfSettingGet.EnterTone = notif.EnterTone;
            this.resConfSettingGet.ExitTone = notif.ExitTone;
            this.resConfSettingGet.LectureMode = this.resConfSettingGet.LectureMode;
            this.resConfSettingGet.PlayParticipantCount = notif.PlayParticipantCount;
            this.resConfSettingGet.RollCall = notif.RollCall;
            this.resConfSettingGet.RollCallNameOnEntry = notif.RollCallNameOnEntry;
            this.resConfSettingGet.RollCallNameOnExit = notif.RollCallNameOnExit;
            this.resConfSettingGet.RoomSize = notif.RoomSize;
            this.resConfSettingGet.AllowDialledInConfUserOnly = notif.AllowDialledInConfUserOnly;
        }
        #endregion Conf Setting Edit

        #region Conf Participant Gate Opened
        private void ConfParticipantGateOpened(object objOfNotifConfParticipantGateOpened)
        {
            // Opening the gate is recorded as the ParticipantGate setting becoming false on the
            // running info.
            this.view.ConferenceRunningInfo.Settings.ParticipantGate = false;
        }
        #endregion Conf Participant Gate Opened

        #region Conf Dialout result
        /// <summary>
        /// Empty body: the dial-out result notification is accepted and ignored.
        /// </summary>
        private void ConfDialoutResult(object objOfNotifConfDialoutResult)
        {
            
        }
        #endregion Conf Dialout result

        #region Conf Event Flag Change
        private void ConfEventFlagChange(object objOfNotifConfEventFlagChange)
        {
            
        }
        #endregion Conf Event Flag Change

        #region Conf Mute All
        private void ConfMuteAll(object objOfNotifConfMuteAll)
        {
        }
        #endregion Conf Mute All

        #region Conf Poll Answer
        private void ConfPollAnswer(object objOfNotifConfPollAnswer)
        {
        }
        #endregion Conf Poll Answer

        #region Conf Poll Start
        private void ConfPollStart(object objOfNotifConfPollStart)
        {
            
        }
        #endregion Conf Poll Start

        #region Conf Poll Stop
        private void ConfPollStop(object objOfNotifConfPollStop)
        {
        }
        #endregion Conf Poll Stop

        #region Conf Qna Start
        private void ConfQnaStart(object objOfNotifConfQnaStart)
        {
            
        }
        #endregion Conf Qna Start

        #region Conf Qna State update
        private void ConfQnaStateUpdate(object objOfNotifConfQnaStateUpdate)
        {
            
        }
        #endregion Conf Qna State update

        #region Conf Qna Stop
        private void ConfQnaStop(object objOfNotifConfQnaStop)
        {
            
        }
        #endregion Conf Qna Stop

        #region Conf Set Volume
        private void ConfSetVolume(object objOfNotifConfSetVolume)
        {
        }
        #endregion Conf Set Volume

        #region Conf Sync Key
        private void ConfSyncKey(object objOfNotifConfSyncKey)
        {
            
        }
        #endregion Conf Sync Key

        #endregion Notification Handlers

        #endregion

        #region Perform conference Setting Action

        public void AskToShowSettingView()
        {
            // Opens the settings view only when a settings cache exists, because AddSettingview
            // reads it without a null check.
            if (this.resConfSettingGet != null)
            {
                this.view.ShowSettingView(this);
            }
            else
            {
                // Shows the text left by ConfStart's settings thread. Only that thread writes this
                // field.
                this.view.ShowError(this.confSettingLoadMessage);
            }
        }

        /// <summary>
        /// Fills the settings view from the cache. The room-size limit comes from the user's
        /// ConfRoomSize, not from the conference settings.
        /// </summary>
        public void AddSettingview(IViewRunningConferenceSettings iViewRunningConferenceSettings)
        {
            this.confSettingView = iViewRunningConferenceSettings;
            this.confSettingView.EnterTone = this.resConfSettingGet.EnterTone;
            this.confSettingView.ExitTone = this.resConfSettingGet.ExitTone;
            this.confSettingView.RollCall = this.resConfSettingGet.RollCall;
            this.confSettingView.RollCallNameOnEntry = this.resConfSettingGet.RollCallNameOnEntry;
            this.confSettingView.RollCallNameOnExit = this.resConfSettingGet.RollCallNameOnExit;
            this.confSettingView.RoomSize = this.resConfSettingGet.RoomSize;
            this.confSettingView.MaxRoomSize = this.user.ConfRoomSize;
            this.confSettingView.StopConferenceOnModeratorExit = this.resConfSettingGet.CloseOnModeratorExit;
        }

        public void RequestToSetNewSettings()
        {
            // The request starts from the cached values, and the editable fields are then
            // overwritten from the view. Dialout, LectureMode, PlayParticipantCount and
            // AllowDialledInConfUserOnly keep their cached values. Duration is not set.
            var settings = new ReqConfSettingsEdit();
            //Initilaize all these dialouts,enterTone, Exittone etc, with the current conference settting vlue which is saved in reqConfSettingsEdit
            settings.CloseOnModeratorExit = this.resConfSettingGet.CloseOnModeratorExit;
            settings.Dialout = this.resConfSettingGet.Dialout;
            settings.EnterTone = this.resConfSettingGet.EnterTone;
            settings.ExitTone = this.resConfSettingGet.ExitTone;
            settings.LectureMode = this.resConfSettingGet.LectureMode;
            settings.PlayParticipantCount = this.resConfSettingGet.PlayParticipantCount;
            settings.RollCall = this.resConfSettingGet.RollCall;
            settings.RollCallNameOnEntry = this.resConfSettingGet.RollCallNameOnEntry;
            settings.RollCallNameOnExit = this.resConfSettingGet.RollCallNameOnExit;
            settings.AllowDialledInConfUserOnly = this.resConfSettingGet.AllowDialledInConfUserOnly;

            //Set the conferece setting togle vlue of several dialouts, entertone , exit tone etc
            settings.EnterTone = this.confSettingView.EnterTone;
            settings.ExitTone = this.confSettingView.ExitTone;
            settings.RollCall = this.confSettingView.RollCall;
            settings.RollCallNameOnEntry = this.confSettingView.RollCallNameOnEntry;
            settings.RollCallNameOnExit = this.confSettingView.RollCallNameOnExit;
            settings.CloseOnModeratorExit = this.confSettingView.StopConferenceOnModeratorExit;
            settings.RoomSize = this.confSettingView.RoomSize;
            // Only a Success result copies the edited values into the cache. After a failure the
            // cache keeps the last values the server confirmed.
            this.actionResult1 = this.conference.SetRunningConferenceSettings(settings);
            if (this.actionResult1 == ResponseCode.Success)
            {
                // Update value and stored again those value, in  resConfSettingGet
                this.resConfSettingGet.EnterTone = this.confSettingView.EnterTone;
                this.resConfSettingGet.ExitTone = this.confSettingView.ExitTone;
                this.resConfSettingGet.RollCall = this.confSettingView.RollCall;
                this.resConfSettingGet.RollCallNameOnEntry = this.confSettingView.RollCallNameOnEntry;
                this.resConfSettingGet.RollCallNameOnExit = this.confSettingView.RollCallNameOnExit;
                this.resConfSettingGet.RoomSize = this.confSettingView.RoomSize;
                this.resConfSettingGet.CloseOnModeratorExit = this.confSettingView.StopConferenceOnModeratorExit;
                return;
            }
            this.actionMessage = OsSpecific.GetString("MSG_RUNNING_CONF_SETTING_ERR") + this.actionResult1;
        }

        public void AfterRequestToSetNewSettings()
        {
            // On success the settings view closes with a confirmation. On failure it shows the
            // error and stays open so the user can retry.
            if (this.actionResult1 == ResponseCode.Success)
            {
                this.confSettingView.ShowMessageAndClose(OsSpecific.GetString("MSG_RUNNING_CONF_SETTING_UPDATED"));
            }
            else
            {
                this.confSettingView.ShowError(this.actionMessage);
            }
        }


        #endregion Perform conference Setting Action

        #endregion
        /// <summary>
        /// Shows the recording-start failure notice and redraws the conference panel, the same two
        /// steps ConfRecordStartFail queues on the main thread.
        /// </summary>
        void em()
        {
            this.view.ShowMessage(OsSpecific.GetString("MSG_CONF_REC_START_FAIL"));
            this.view.ReloadConference();
        }
    }
    #endregion public class BlAudioConsole...
}
