/*
 * Prepares conference invitations for an invite view, either as SMS text or as a calendar invite.
 * AddView fills the view's start time, duration and editability from the room type and the
 * optional schedule. Each invite runs in two calls. An Ask method validates input and loads the
 * number list, plus the DTMF profile for one branding, and stores the outcome in actionResult and
 * actionMessage. The matching After method then shows the invite or that message. A number list
 * that is already on the conference is reused instead of being fetched again.
 */
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using System;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using System.Collections.Generic;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    public class Blinvite
    {
        private EnConference conference;
        private EnUser user;
        /// <summary>
        /// When set, the schedule supplies the name, start time and duration in place of the
        /// conference's own values.
        /// </summary>
        private ConferenceSchedule conferenceSchedule;
        private IViewInvite InviteView;
        private ResponseCode mailInviteResult;
        private bool validationError;
        private string validationErrorMessage = string.Empty;
        private string actionMessage = string.Empty;
        /// <summary>
        /// Holds the outcome of the last Ask step, and the After methods read it, so each After
        /// call must follow its own Ask call.
        /// </summary>
        private ResponseCode actionResult;
        private string numberListShortUrl = string.Empty;
        private string SmsTemplate;
        private ConferenceDtmfProfile modProfile;
        private ConferenceDtmfProfile partiProfile;

        public Blinvite(EnConference conference, EnUser user)
        {
            this.conference = conference;
            this.user = user;
        }
        public Blinvite(EnConference conference, ConferenceSchedule conferenceSchedule, EnUser user)
        {
			this.conference = conference;
			this.user = user;
			this.conferenceSchedule = conferenceSchedule;
        }
        public void AddView(IViewInvite InviteView)
        {
            this.InviteView = InviteView;
            this.InviteView.ConferenceStartTime = GetInviteStartTime();
            this.InviteView.ConferenceDuration = ConferenceDuration();
            this.InviteView.Conference = conference;
			// Reserved rooms take their fixed time and duration, so the view's inputs are locked;
			// other rooms get defaults that the user can edit.
			if(conference.RoomType == ConferenceRoomType.Reserved)
			{
				this.InviteView.EnableInput = false;
			}
			else
			{
				this.InviteView.EnableInput = true;
			}
        }

        public ResponseCode LoadNumberList()
        {
            // A non-null list counts as loaded, so the server is asked only the first time. A
            // failed load leaves actionMessage set for AfterAskToSendSmsInvite.
            if (conference.NumberList != null)
            {
                actionResult = ResponseCode.Ok;
                return actionResult;
            }
            actionResult = conference.LoadNumberList();
            if (actionResult != ResponseCode.Ok)
            {
                actionMessage = OsSpecific.GetString("MSG_SMS_INVITE_ERROR") + actionResult.ToString();
            }
            return actionResult;
        }

        public ResponseCode LoadDtmfProfile()
        {
			// Profiles are read from the conference only after a successful load; on failure the
			// fields keep whatever they held before.
			actionResult = conference.LoadDtmfProfile();
			if(actionResult==ResponseCode.Ok)
			{
				this.partiProfile = conference.GetParticipantDtmfProfile ();
				this.modProfile = conference.GetModeratorDtmfProfile ();
			}
			else
			{
				actionMessage = OsSpecific.GetString("MSG_SMS_INVITE_ERROR") + actionResult.ToString();
			}
            return actionResult;
        }
        public String GetConferenceNumberListUrl()
        {
            ResponseCode urlResult;
            string errorMessage;
            // The short URL is tried first and its error text is discarded. Any non-Ok result
            // falls back to the long URL, which has no result check.
            string numberListUrl = conference.GetNumberListUrlShort(out urlResult, out errorMessage);
            if (urlResult != ResponseCode.Ok)
            {
                numberListUrl = conference.GetNumberListUrlLong();
            }
            return numberListUrl;
        }

        public void AskToSendSmsInvite()
        {
            // Clearing the template first means a failed validation or number-list load leaves an
            // empty template behind.
            SmsTemplate = string.Empty;
            // ValidateInput and LoadNumberList both set actionResult, and short-circuiting means
            // the list is never loaded when the duration is negative.
            if (InviteView != null && ValidateInput() && LoadNumberList() == ResponseCode.Ok)
            {
                SmsTemplate = OsSpecific.GetInviteTemplate(InviteType.Sms);
                SmsTemplate = SmsTemplate.Replace("###CONF_ID###", conference.Id);
                SmsTemplate = SmsTemplate.Replace("###USER_NAME###", user.Name);
                SmsTemplate = SmsTemplate.Replace("###USER_EMAIL###)", user.Email);
				if (conferenceSchedule == null)
				{
					SmsTemplate = SmsTemplate.Replace ("###CONF_NAME###", conference.Name);
				}
				else
				{
					SmsTemplate = SmsTemplate.Replace ("###CONF_NAME###", conferenceSchedule.Name);
				}

                // The UTC placeholder uses the view's start time converted with ToUniversalTime,
                // while the time-zone placeholder uses the device's standard zone name.
                SmsTemplate = SmsTemplate.Replace("###CONF_SCHEDULE_TIME_UTC###", Utility.GetFormatedDateTime(InviteView.ConferenceStartTime.ToUniversalTime()));
                SmsTemplate = SmsTemplate.Replace("###USER_TIME_ZONE###", System.TimeZone.CurrentTimeZone.StandardName);
                SmsTemplate = SmsTemplate.Replace("###CONF_SCHEDULE_TIME_LOCAL###", Utility.GetFormatedDateTime(InviteView.ConferenceStartTime));
                SmsTemplate = SmsTemplate.Replace("###CONF_DURATION###", InviteView.ConferenceDuration);
                SmsTemplate = SmsTemplate.Replace("###CONF_PPIN###", conference.ParticipantPin);
				// For this branding the numbers are written inline together with the self-mute
				// digits instead of a link. A failed DTMF load leaves those placeholders
				// unreplaced and actionResult non-Ok, so the After step shows the error.
				if(OsSpecific.GetString("APP_BRANDING").ToUpper() == "MIDATIA")
				{
					if(LoadDtmfProfile()==ResponseCode.Ok)
					{
						string numberlist = string.Empty;
						if(conference.DefaultNumbers!=null)
						{
							foreach (ConferenceNumber number in conference.DefaultNumbers)
							{
								numberlist= numberlist+ number.Description + " : " + number.Number+"\r\n";
							}
							// Each entry ends with a line break, so the last one is cut off: two
							// entries "Main : 1" and "Alt : 2" end up joined by a single break
							// with none trailing. An empty list stays empty.
							if (numberlist.Length >= "\r\n".Length)
							{
								numberlist = numberlist.Substring (0, numberlist.Length - "\r\n".Length);
							}
						}

						SmsTemplate = SmsTemplate.Replace("###NUMBER_LIST_URL###", numberlist);

						var muteTag = "";
						// The first participant binding whose action is SelfMute supplies the
						// digits; with no such binding, the placeholder becomes empty.
						if (partiProfile.Bindings != null)
						{
							foreach (var binding in partiProfile.Bindings)
							{
								if (binding.Action == ConferenceDtmfAction.SelfMute)
								{
									muteTag = binding.Digits;
									break;
								}
							}
						}
						SmsTemplate = SmsTemplate.Replace ("###DTMF_PART_SELF_MUTE###", muteTag);
					}
				}
				else
				{
					SmsTemplate = SmsTemplate.Replace("###NUMBER_LIST_URL###", GetConferenceNumberListUrl());
				}
            }
        }

        public void AfterAskToSendSmsInvite()
        {
            if (actionResult == ResponseCode.Ok)
            {
                InviteView.ShowSmsInvite(SmsTemplate);
            }
            else
            {
                InviteView.ShowMessage(actionMessage);
            }
        }
        public void AskCalenderInvite()
        {
            // This is the same duration check as ValidateInput, repeated here because the calendar
            // path does not call it.
            if (int.Parse(InviteView.ConferenceDuration) < 0)
            {
                actionResult = ResponseCode.InvalidDataOrArgument;
                actionMessage = OsSpecific.GetString("MSG_INVITE_DURATION_INVALID");
                return;
            }
            actionResult = ResponseCode.Ok;
            // Unlike LoadNumberList, a failure here reports the number-list load message rather
            // than the SMS one.
            if (conference.NumberList == null)
            {
                actionResult = conference.LoadNumberList();
                if (actionResult != ResponseCode.Ok)
                {
                    actionMessage = OsSpecific.GetString("MSG_CONF_NUMBERLIST_LOAD_ERROR") + actionResult.ToString();
                    return;
                }
            }
            // Only this branding needs the DTMF profile; otherwise actionResult keeps the
            // number-list result, or Ok when the list was already loaded.
            if (BrandingSpecific.isMidaTiaBranding ())
            {
                actionResult = LoadDtmfProfile();
            }
        }
        public void AfterAskCalenderInvite()
        {

            if (actionResult == ResponseCode.Ok)
            {
                // partiProfile stays null unless a DTMF load has succeeded on this object, so
                // other brandings pass null bindings to the mail template.
                List<ConferenceDtmfBinding> partiBindings = (this.partiProfile == null ? null : this.partiProfile.Bindings);
                InviteView.ShowCalenderInvite(BrandingSpecific.GetMailTemplate (conference, 
					(conferenceSchedule == null ? conference.Name : conferenceSchedule.Name), 
					user, InviteView.ConferenceStartTime, 
                    int.Parse(InviteView.ConferenceDuration), GetConferenceNumberListUrl (), partiBindings));
            }
            else
            {
                InviteView.ShowMessage(actionMessage);
            }
        }

        /// <summary>
        /// Non-reserved rooms start at the next quarter hour from now rather than at a stored time.
        /// </summary>
        private DateTime GetInviteStartTime()
        {
            if (conference.RoomType == ConferenceRoomType.Reserved)
            {
                if (conferenceSchedule != null )
                {
                    return conferenceSchedule.StartTime;
                }
                else
                {
                    return conference.StartTime;
                }
            }
            else
            {
                return GetDefaulStartDateTime(DateTime.Now);
            }
            
        }
        /// <summary>
        /// Rounds up to the next quarter-hour mark and always moves forward, even from an exact
        /// mark: 10:07 gives 10:15, 10:15 gives 10:30, and 10:52 gives 11:00. Seconds and smaller
        /// units stay as they are, since only minutes are added.
        /// </summary>
        private DateTime GetDefaulStartDateTime(DateTime time)
        {
			int min = time.Minute;
			if (min >= 0 && min < 15)
			{
				time = time.AddMinutes(15 - min);
				return time;
			}
			else if (min >= 15 && min < 30)
			{
				time = time.AddMinutes(30 - min);
				return time;
			}
			else if (min >= 30 && min < 45)
			{
				time = time.AddMinutes(45 - min);
				return time;
			}
			else if (min >= 45)
			{
				time = time.AddMinutes(60 - min);
				return time;
			}
			return time;
        }

        /// <summary>
        /// Returns text because the view holds the duration as a string, which the Ask and After
        /// methods parse back with int.Parse; non-reserved rooms default to 60.
        /// </summary>
        private String ConferenceDuration()
        {
            if (conference.RoomType == ConferenceRoomType.Reserved)
            {
                if (conferenceSchedule != null )
                {
                    return conferenceSchedule.Duration.ToString();
                }
                else
                {
                    return conference.Duration.ToString();
                }
            }
            else
            {
                return "60";
            }
            
        }

        private bool ValidateInput()
        {
            if (int.Parse(InviteView.ConferenceDuration) < 0)
            {
                actionResult = ResponseCode.InvalidDataOrArgument;
                actionMessage = OsSpecific.GetString("MSG_INVITE_DURATION_INVALID");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike ValidateInput, this records failures in validationError and
        /// validationErrorMessage instead of actionResult, and it also requires at least one
        /// participant.
        /// </summary>
        private bool ValidationForMailInvite()
        {
            if (int.Parse(InviteView.ConferenceDuration) < 0)
            {
                validationError = true;
                validationErrorMessage = OsSpecific.GetString("MSG_INVITE_DURATION_INVALID");
                return false;
            }
            else if (conference.Participants == null || conference.Participants.Count == 0)
            {
                validationError = true;
                validationErrorMessage = OsSpecific.GetString("MSG_INVITE_NO_USER");
                return false;
            }

            return true;
        }

    }
    
}
