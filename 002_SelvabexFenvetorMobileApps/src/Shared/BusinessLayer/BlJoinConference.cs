/*
 * Backs the join-conference screen: it loads the conference's dial-in numbers into parallel number
 * and description lists on the view, lets the user dial in with the moderator pin, and filters the
 * list by search text. It can also ask the conference to dial out to the user's own phone. Each
 * action method stores a result code and a localized message in fields, and the matching After
 * method reads them to update the view. So AddIViewJoinConference must come first, and each action
 * must run before its After call. Dial-out is gated by conference and user settings and, for
 * normal rooms, by a time window around the start.
 */
using System;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    public class BlJoinConference
    {
        #region Variables
        EnConference conference;
        EnUser user;

        IViewJoinConference joinConferenceView;
        /// <summary>
        /// Starts as Error, so an After method called before its action reports failure.
        /// </summary>
        ResponseCode actionResult = ResponseCode.Error;
        string actionMessage = string.Empty;
        /// <summary>
        /// Identifies which occurrence of a recurring conference is being joined; used by
        /// ValidateDialout.
        /// </summary>
        string scheduleId = string.Empty;
        #endregion

        #region Constructor

        public BlJoinConference(EnConference conference, EnUser user,string scheduleId)
        {
            this.conference = conference;
            this.user = user;
            this.scheduleId = scheduleId;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Replaces the view's number lists with new empty ones; AfterLoadNumberList and
        /// AskToFilterLogs add to them, so this must run first.
        /// </summary>
        public void AddIViewJoinConference(IViewJoinConference view)
        {
            joinConferenceView = view;
            joinConferenceView.Numbers = new List<string>();
            joinConferenceView.NumberDescription = new List<string>();
        }

        public void LoadNumberList()
        {
            // The list is loaded once per conference object; a later call reuses it and reports
            // Success without asking again.
            if (conference.NumberList != null)
            {
                actionResult = ResponseCode.Success;
                return;
            }
            actionResult = conference.LoadNumberList();
            if (actionResult!=ResponseCode.Success)
            {
                // Expired gets its own password message; other failures show the code name after a
                // generic load error.
                if (actionResult == ResponseCode.Expired)
                    actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                else
                    actionMessage = OsSpecific.GetString("MSG_CONF_NUMBERLIST_LOAD_ERROR") + actionResult.ToString();
            }
        }

        /// <summary>
        /// Returns false and closes the view when loading failed. Otherwise it fills the view from
        /// the loaded list and the user's saved local number, keeping Numbers and NumberDescription
        /// aligned by index.
        /// </summary>
        public bool AfterLoadNumberList()
        {
            if(actionResult!=ResponseCode.Success)
            {
                joinConferenceView.ShowError(actionMessage);
                joinConferenceView.Close();
                return false;
            }
            joinConferenceView.LocalNumber = user.GetLocalPhoneNumber();
            foreach (ConferenceNumber number in conference.NumberList.Numbers)
            {
                joinConferenceView.Numbers.Add(number.Number);
                joinConferenceView.NumberDescription.Add(number.Description);
            }
            joinConferenceView.ReloadView();
            return true;
        }

        public void AskToJoinConference(string number)
        {
            if (joinConferenceView != null)
            {
                // The moderator pin and a trailing # are appended after two commas, so number
                // "100" with pin "42" becomes "100,,42#". A non-empty return from the view is an
                // error text to show.
                string error= joinConferenceView.CallToConference(number + ",," + conference.ModeratorPin + "#");
                if (error.Length>0)
                {
                    joinConferenceView.ShowError(error);
                }
            }
        }

        public void AskToCallMe()
        {
            // The local number typed in the view is converted through Utility with the user before
            // use; a blank result stops here with an Error.
            string lnumber = Utility.GetSelvabexPhoneNumber(joinConferenceView.LocalNumber,user);

            if (string.IsNullOrEmpty(lnumber) ||string.IsNullOrWhiteSpace(lnumber))
            {
                actionResult = ResponseCode.Error;
                actionMessage = OsSpecific.GetString("MSG_SPECIFY_DIALOUT_NUM");
                return;
            }
            // ValidateDialout sets its own result and message on failure.
            if (!ValidateDialout())
                return;

            // A single external-number participant carrying the user's name is sent, so the
            // conference is asked to call only this number.
            ConferenceParticipant partic = new ConferenceParticipant();
            partic.Name = user.Name;
            partic.Type = ConferenceParticipantType.ExternalNumber;
            partic.DialOutNumber = lnumber;
            List<ConferenceParticipant> participants = new List<ConferenceParticipant>();
            participants.Add(partic);

            actionResult = conference.Dialout(participants);
            switch (actionResult)
            {
                case ResponseCode.Success:
                    // Only after a successful dial-out is a changed local number saved to the
                    // user, so a number whose call failed is not remembered.
                    if (joinConferenceView.LocalNumber != user.GetLocalPhoneNumber())
                    {
                        user.SetLocalPhoneNumber(joinConferenceView.LocalNumber);
                    }
                    actionMessage = OsSpecific.GetString("MSG_CALL_ME_CLEAR");
                    break;
                case ResponseCode.Gateway_Login_Error:
                    actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
                    break;
                case ResponseCode.Expired:
                    actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                    break;
                case ResponseCode.Dialout_ConferenceNotAllowed:
                    actionMessage = OsSpecific.GetString("MSG_RD_CONF_NOT_ALLOWED");
                    break;
                case ResponseCode.Dialout_WebcastConferenceNotAllowed:
                    actionMessage = OsSpecific.GetString("MSG_RL_CONF_NOT_ALLOWED");
                    break;
                case ResponseCode.Dialout_ConferenceTimeExpired:
                    actionMessage = OsSpecific.GetString("MSG_CONF_DIALOUT_TIME_ERROR");
                    break;
                default:
                    actionMessage = OsSpecific.GetString("MSG_CALL_ME_FAILED") + actionResult.ToString();
                    break;
            }
        }

        /// <summary>
        /// On failure the view stays open and shows the error; on success it shows the message and
        /// closes.
        /// </summary>
        public void AfterCallMe()
        {
            if (actionResult != ResponseCode.Success)
            {
                joinConferenceView.ShowError(actionMessage);
            }
            else
            {
                joinConferenceView.ShowMessage(actionMessage);
                joinConferenceView.Close();
            }
        }

        /// <summary>
        /// Both the conference's settings and the user's configuration must allow dial-out. Normal
        /// rooms are also limited to a time window. With start 14:00, duration 60 and now 13:45,
        /// the call is 15 minutes early and fails; at 13:52 it passes; at 15:05 the end at 15:00 is
        /// past and it fails. Other room types skip the time check.
        /// </summary>
        private bool ValidateDialout()
        {
            if (!conference.Settings.Dialout || !user.ConferenceConfiguration.Dialout)
            {
                actionResult = ResponseCode.Error;
                actionMessage = OsSpecific.GetString("MSG_DIALOUT_NOT_ALLOWED");
                return false;
            }

            //allow dialout only if group conference starts within 10 minutes and is not past
            if (conference.RoomType == ConferenceRoomType.Normal)
            {
                if (conference.Recurring)
                {
                    // Recurring conferences use the schedule whose Id matches the one given to the
                    // constructor rather than the conference's own start and duration.
                    ConferenceSchedule schedule = conference.Schedules.Find(obj => obj.Id == scheduleId);
                    // Durations are added as minutes and times are compared with local
                    // DateTime.Now.
                    if (schedule.StartTime.Subtract(DateTime.Now).TotalMinutes > 10)
                    {
                        actionResult = ResponseCode.Error;
                        actionMessage = OsSpecific.GetString("MSG_GROUP_DIALOUT_NOT_SCHEDULE_FOR_THIS_TIME");
                        return false;
                    }
                    else if (schedule.StartTime.AddMinutes(schedule.Duration) < DateTime.Now)
                    {
                        actionResult = ResponseCode.Error;
                        actionMessage = OsSpecific.GetString("MSG_DIALOUT_FAIL_CONF_PAST_TIME");
                        return false;
                    }
                }
                else
                {
                    if (conference.StartTime.Subtract(DateTime.Now).TotalMinutes > 10)
                    {
                        actionResult = ResponseCode.Error;
                        actionMessage = OsSpecific.GetString("MSG_GROUP_DIALOUT_NOT_SCHEDULE_FOR_THIS_TIME");
                        return false;
                    }
                    else if (conference.StartTime.AddMinutes(conference.Duration) < DateTime.Now)
                    {
                        actionResult = ResponseCode.Error;
                        actionMessage = OsSpecific.GetString("MSG_DIALOUT_FAIL_CONF_PAST_TIME");
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Rebuilds both view lists from the loaded number list, so the list must have been loaded
        /// first; the view is reloaded after either branch.
        /// </summary>
        public void AskToFilterLogs()
        {
            if (joinConferenceView != null)
            {
                joinConferenceView.Numbers.Clear();
                joinConferenceView.NumberDescription.Clear();
                if (string.IsNullOrEmpty(joinConferenceView.SearchText))
                {
                    foreach (ConferenceNumber call in conference.NumberList.Numbers)
                    {
                        joinConferenceView.Numbers.Add(call.Number);
                        joinConferenceView.NumberDescription.Add(call.Description);
                    }
                }
                else
                {
                    // Descriptions are compared case-insensitively by lowering both sides; numbers
                    // are matched as they are against the lowered search text.
                    string searchText = joinConferenceView.SearchText.ToLower();
                    foreach (ConferenceNumber call in conference.NumberList.Numbers)
                    {
                        if (call.Number.Contains(searchText) || call.Description.ToLower().Contains(searchText))
                        {
                            joinConferenceView.Numbers.Add(call.Number);
                            joinConferenceView.NumberDescription.Add(call.Description);
                        }
                    }
                }
                joinConferenceView.ReloadView();
            }

        }
        #endregion
    }
}
