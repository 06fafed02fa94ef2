/*
 * Builds conference invitations: an SMS text from a localized template, a calendar invite from the
 * branding layer, and an email invite sent through the conference. AddView registers the main view
 * and seeds its start time and duration. SMS and calendar invites each run as an Ask step, which
 * loads number lists or DTMF profiles and records the outcome in the shared actionResult and
 * actionMessage fields, then an After step that reads those fields to show the invite or an error.
 * Email invites use two more views: an invitee address list seeded from conference participants,
 * and a contact picker cached on first use and filterable by a key.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;
    public class Blinvite
    {
        EnConference conference;
        EnUser user;
        /// <summary>
        /// Optional. When set, its name replaces the conference name in invites, and for scheduled
        /// meetings its start time and duration replace the conference's.
        /// </summary>
        ConferenceSchedule conferenceSchedule;
        IViewInvite InviteView;
        ResponseCode mailInviteResult;
        bool validationError;
        string validationErrorMessage = string.Empty;
        /// <summary>
        /// Message for the last failed step; shown by the After methods only when actionResult is
        /// not SUCCESS.
        /// </summary>
        string actionMessage = string.Empty;
        /// <summary>
        /// Outcome of the last Ask step. LoadNumberList, LoadDtmfProfile and the Ask methods
        /// overwrite it and the After methods read it, so each Ask call must come before its
        /// matching After call.
        /// </summary>
        ResponseCode actionResult;
        string numberListShortUrl = string.Empty;
        /// <summary>
        /// Filled SMS text; reset to empty at the start of each AskToSendSmsInvite so a failed
        /// attempt leaves no stale text.
        /// </summary>
        string SmsTemplate;

        ConferenceDtmfProfile modProfile;
        ConferenceDtmfProfile partiProfile;

        /// <summary>
        /// Working list of participant addresses, rebuilt on each AddInviteEmailView; the email
        /// view receives a copy, not this list.
        /// </summary>
        List<string> inviteeEmails = new List<string>();

        IViewInviteEmail emailInvite;
        IViewInviteEmailAddInvitee addEmailInvite;
        /// <summary>
        /// Device contacts that have an email address, loaded on the first AddInviteeAddView and
        /// reused afterwards, also as the source for filtering.
        /// </summary>
        List<ConferenceParticipant> allEmailParticipant;
        string filterKey;


        public Blinvite(EnConference conference, EnUser user)
        {
            this.conference = conference;
            this.user = user;

        }

        /// <summary>
        /// Use this overload when inviting to one occurrence of a schedule, so GetInviteStartTime
        /// and ConferenceDuration read the schedule instead of the conference.
        /// </summary>
        public Blinvite(EnConference conference,ConferenceSchedule conferenceSchedule, EnUser user)
        {
            this.conference = conference;
            this.user = user;
            this.conferenceSchedule = conferenceSchedule;
        }

        #region Sms Invite

        /// <summary>
        /// Seeds the view before it is shown: scheduled meetings get their fixed start and duration
        /// and a read-only form, while other room types get the next quarter hour, a default
        /// duration and an editable form.
        /// </summary>
        public void AddView(IViewInvite InviteView)
        {
            this.InviteView = InviteView;
            InviteView.ConferenceStartTime = GetInviteStartTime();
            InviteView.ConferenceDuration = ConferenceDuration();
            InviteView.Conference = this.conference;

            if (conference.RoomType == ConferenceRoomType.OneOffScheduledMeeting)
            {
                InviteView.EnableInput = false; //For Scheduled Conf the view will not be editable
            }
            else
            {
                InviteView.EnableInput = true; //For Instant Conf the view will  be editable
            }
        }

        /// <summary>
        /// Loads the dial-in number list only when the conference has none yet; an already loaded
        /// list counts as success with no request. On failure the message is the localized SMS
        /// error text followed by the response code name.
        /// </summary>
        public ResponseCode LoadNumberList()
        {
            if (conference.NumberList == null)
            {
                this.actionResult = conference.LoadNumberList();
                if (this.actionResult != ResponseCode.SUCCESS)
                {
                    actionMessage = OsSpecific.GetString("MSG_SMS_INVITE_ERROR") + this.actionResult.ToString();
                }
            }
            else
            {
                this.actionResult = ResponseCode.SUCCESS; 
            }
            return this.actionResult;
        }

        /// <summary>
        /// Reloads the profiles on every call. On success it caches the participant and moderator
        /// profiles; on failure they keep their earlier values, which are null before any
        /// successful load.
        /// </summary>
        public ResponseCode LoadDtmfProfile()
        {
            this.actionResult = conference.LoadDtmfProfile();
            if (this.actionResult == ResponseCode.SUCCESS)
            {
                this.partiProfile = conference.GetParticipantDtmfProfile();
                this.modProfile = conference.GetModeratorDtmfProfile();
            }
            else
            {
                actionMessage = OsSpecific.GetString("MSG_SMS_INVITE_ERROR") + this.actionResult.ToString();
            }

            return this.actionResult;
        }
        


        /// <summary>
        /// Prefers the short number-list URL. If that request reports anything other than SUCCESS,
        /// it falls back to the long URL.
        /// </summary>
        public string GetConferenceNumberListUrl() 
        {
            ResponseCode actionResult;
            string url;
            string urlFull = conference.GetNumberListUrlShort(out actionResult, out url);
            if (actionResult != ResponseCode.SUCCESS)
            {
                urlFull = conference.GetNumberListUrlLong();
            }

            return urlFull;

        }

        /// <summary>
        /// Checks run in order and stop at the first failure: no registered view, invalid duration,
        /// number list not loadable. Only then are the template placeholders filled. The start time
        /// goes in twice, once converted to UTC and once as local time, next to the device's
        /// standard time-zone name.
        /// </summary>
        public void AskToSendSmsInvite()
        {
            this.SmsTemplate = string.Empty;
            if (this.InviteView == null)
            {
                return;
            }
            else if (!this.ValidateInput())
            {
                return;
            }
            else if (this.LoadNumberList() != ResponseCode.SUCCESS)
            {
                return;
            }
            else
            {
                this.SmsTemplate = OsSpecific.GetInviteTemplate(InviteType.Sms); ;
                SmsTemplate = SmsTemplate.Replace("###CONF_ID###", conference.Id);
                SmsTemplate = SmsTemplate.Replace("###USER_NAME###", user.Name);
                SmsTemplate = SmsTemplate.Replace("###USER_EMAIL###)", user.Email);
                SmsTemplate = SmsTemplate.Replace("###CONF_NAME###", (conferenceSchedule == null ? conference.Name : conferenceSchedule.Name));
                SmsTemplate = SmsTemplate.Replace("###CONF_SCHEDULE_TIME_UTC###", Utility.GetFormatedDateTime(InviteView.ConferenceStartTime.ToUniversalTime())); //UTC time
                SmsTemplate = SmsTemplate.Replace("###USER_TIME_ZONE###", TimeZone.CurrentTimeZone.StandardName);
                SmsTemplate = SmsTemplate.Replace("###CONF_SCHEDULE_TIME_LOCAL###", Utility.GetFormatedDateTime(InviteView.ConferenceStartTime)); //Local Time
                SmsTemplate = SmsTemplate.Replace("###CONF_DURATION###", InviteView.ConferenceDuration);
                SmsTemplate = SmsTemplate.Replace("###CONF_PPIN###", conference.ParticipantPin);

                // Under the branding named here, the number-list placeholder receives the
                // conference's default numbers written out, plus the participant self-mute digits;
                // other brandings get a number-list URL. If the DTMF profile fails to load here,
                // both placeholders stay unreplaced and actionResult holds the failure.
                if (OsSpecific.GetString("APP_BRANDING").ToUpper() == "MIDATIA") 
                {
                    if (this.LoadDtmfProfile() == ResponseCode.SUCCESS)
                    {
                        string defaultNumbers = string.Empty;
                        if ((conference.DefaultNumbers != null) && (conference.DefaultNumbers.Count > 0))
                        {
                            foreach (ConferenceNumber number in conference.DefaultNumbers)
                            {
                                // Each number becomes one line of the form "Description : Number".
                                defaultNumbers = defaultNumbers + number.Description + " : " + number.Number + "\r\n";
                            }

                            // Drops the trailing line break. For example, two numbers build "A :
                            // 1\r\nB : 2\r\n", which becomes "A : 1\r\nB : 2". With no default
                            // numbers this step is skipped and the placeholder is replaced by an
                            // empty string.
                            defaultNumbers = defaultNumbers.Substring(0, defaultNumbers.Length - "\r\n".Length);
                        }
                        
                        SmsTemplate = SmsTemplate.Replace("###NUMBER_LIST_URL###", defaultNumbers);

                        string partSelfMute = string.Empty;

                        if (partiProfile.Bindings != null)
                        {
                            // Takes the digits of the first self-mute toggle binding. With no such
                            // binding, or no bindings at all, the placeholder is replaced by an
                            // empty string.
                            foreach (ConferenceDtmfBinding binding in partiProfile.Bindings)
                            {
                                if (binding.Action == ConferenceDtmfAction.SelfMuteToggle)
                                {
                                    partSelfMute = binding.Digits;
                                    break;
                                }
                            }
                        }

                        SmsTemplate = SmsTemplate.Replace("###DTMF_PART_SELF_MUTE###", partSelfMute);
                    }
                }
                else
                {
                    SmsTemplate = SmsTemplate.Replace("###NUMBER_LIST_URL###", this.GetConferenceNumberListUrl());
                }
            }
        }

        /// <summary>
        /// Must follow AskToSendSmsInvite. A non-success result shows the stored message; otherwise
        /// the filled template goes to the view.
        /// </summary>
        public void AfterAskToSendSmsInvite()
        {
            if (this.actionResult != ResponseCode.SUCCESS)
            {               
                InviteView.ShowMessage(actionMessage);
            }
            else 
            {
                InviteView.ShowSmsInvite(SmsTemplate);   
            }
        }


        #endregion

        #region Calender Invite

        /// <summary>
        /// Resets the result to SUCCESS first so a failure from an earlier attempt does not carry
        /// over. A duration failure or a number-list failure each returns early with its own
        /// message.
        /// </summary>
        public void AskCalenderInvite()
        {
            this.actionResult = ResponseCode.SUCCESS;
            // A non-numeric or negative duration sets an error result.
            int duration;
            if (!int.TryParse(InviteView.ConferenceDuration, out duration) || duration < 0)
            {
                this.actionResult = ResponseCode.SERVER_ERROR;
                this.actionMessage = OsSpecific.GetString("MSG_INVITE_DURATION_INVALID");
                return;
            }
            else if (conference.NumberList == null)
            {
                this.actionResult = conference.LoadNumberList();
                if (this.actionResult != ResponseCode.SUCCESS)
                {
                    this.actionMessage = OsSpecific.GetString("MSG_CONF_NUMBERLIST_LOAD_ERROR") + this.actionResult.ToString();
                    return;
                }
            }
            
            if (BrandingSpecific.isMidaTiaBranding())
            {
                // Its result replaces actionResult, so a profile failure blocks the invite even
                // after the number list loaded.
                this.actionResult = this.LoadDtmfProfile();
            }
        }

        public void AfterAskCalenderInvite()
        {
            if (actionResult != ResponseCode.SUCCESS)
            {
                InviteView.ShowMessage(actionMessage);
            }
            else 
            {
                // Null when no profile has been loaded. A profile loaded earlier by the SMS path
                // is reused here.
                List<ConferenceDtmfBinding> partiBindings = (this.partiProfile == null) ? null : this.partiProfile.Bindings;

                // Passes the schedule name when present, the view's start time and parsed
                // duration, the short or long number-list URL, and the participant bindings.
                InviteView.ShowCalenderInvite(BrandingSpecific.GetMailTemplate(conference, (conferenceSchedule == null) ? conference.Name : conferenceSchedule.Name, user, InviteView.ConferenceStartTime, int.Parse(InviteView.ConferenceDuration), this.GetConferenceNumberListUrl(), partiBindings));
            }            
        }
      
        #endregion

        #region Mail Invite

        /// <summary>
        /// Scheduled meetings use the schedule's start, or the conference's own start when no
        /// schedule was given. Any other room type starts at the next quarter hour from now.
        /// </summary>
        DateTime GetInviteStartTime()
        {
            if (conference.RoomType == ConferenceRoomType.OneOffScheduledMeeting)
            {
                if (conferenceSchedule != null)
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
        /// Rounds forward to the next quarter-hour boundary and never returns the input time
        /// unchanged for minutes 0 to 59. For example, 10:07 gives 10:15, 10:52 gives 11:00, and
        /// 10:00 gives 10:15 because minute 0 falls in the first range. Seconds are kept, so
        /// 10:07:30 gives 10:15:30.
        /// </summary>
        DateTime GetDefaulStartDateTime(DateTime time)
        {
            int minute = time.Minute;

            if (minute >= 0 && minute < 15)
            {
                time = time.AddMinutes(15 - minute);
                return time;
            }
            else if (minute >= 15 && minute < 30)
            {
                time = time.AddMinutes(30 - minute);
                return time;
            }
            else if (minute >= 30 && minute < 45)
            {
                time = time.AddMinutes(45 - minute);
                return time;
            }
            else if (minute >= 45)
            {
                time = time.AddMinutes(60 - minute);
                return time;
            }
            else
            {
                return time;
            }
        }

        /// <summary>
        /// Returned as text because the view holds the duration as a string; non-scheduled rooms
        /// get a fixed "60".
        /// </summary>
        string ConferenceDuration()
        {
            if (conference.RoomType == ConferenceRoomType.OneOffScheduledMeeting)
            {
                if (conferenceSchedule !=  null)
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

        /// <summary>
        /// Reports a negative duration through actionResult and actionMessage, which
        /// AfterAskToSendSmsInvite then shows.
        /// </summary>
        bool ValidateInput()
        {
            if (int.Parse(InviteView.ConferenceDuration) < 0)
            {
                this.actionResult = ResponseCode.SERVER_ERROR;
                this.actionMessage = OsSpecific.GetString("MSG_INVITE_DURATION_INVALID");
                return false;
            }            
            return true;
        }

        /// <summary>
        /// Like ValidateInput, but it reports through validationError and validationErrorMessage,
        /// and it also fails when the conference has no participants.
        /// </summary>
        bool ValidationForMailInvite()
        {
            if (int.Parse(InviteView.ConferenceDuration) < 0)
            {
                validationError = true;
                validationErrorMessage = OsSpecific.GetString("MSG_INVITE_DURATION_INVALID");
                return false;
            }
            if (conference.Participants == null || conference.Participants.Count == 0)
            {
                validationError = true;
                validationErrorMessage = OsSpecific.GetString("MSG_INVITE_NO_USER");
                return false;
            }
            return true;
        } 
      
        /// <summary>
        /// Passes this object to the view so the email view it opens can register back through
        /// AddInviteEmailView.
        /// </summary>
        public void AskToShowEmailInviteView()
        {
            this.InviteView.ShowEmailInviteView(this);
        }

        /// <summary>
        /// Skips participants with blank addresses but keeps duplicates. Later additions go into
        /// the view's own list through emailInvite.Emails.
        /// </summary>
        public void AddInviteEmailView(IViewInviteEmail iViewInviteEmail)
        {
            this.emailInvite = iViewInviteEmail;

            inviteeEmails.Clear();

            if (conference.Participants != null)
            {
                foreach (ConferenceParticipant item in conference.Participants)
                {
                    if (!string.IsNullOrWhiteSpace(item.Email))
                    {
                        inviteeEmails.Add(item.Email);
                    }
                }
            }

            this.emailInvite.Emails = new List<string>(inviteeEmails);
        }

        /// <summary>
        /// Opens the contact picker, which registers back through AddInviteeAddView.
        /// AddInviteEmailView must have run first, because the picker reads emailInvite.Emails.
        /// </summary>
        public void AsktoShowInviteeAddView()
        {
            this.emailInvite.ShowInviteeAddView(this);
        }

        public void SendMailInvite()
        {
            // RequestSendMailInvite is the work run under the progress bar, and
            // AfterRequestSendMailInvite is its completion step.
            this.emailInvite.ExecuteInProgressBar(RequestSendMailInvite, AfterRequestSendMailInvite, "");
        }

        /// <summary>
        /// Success is signalled by actionMessage staying empty, not by actionResult. An empty
        /// address list sets a message and returns without sending. Expired conference artifacts
        /// get their own message, and any other failure appends the response code.
        /// </summary>
        void RequestSendMailInvite()
        {
            this.actionMessage = string.Empty;
            if (this.emailInvite.Emails == null || this.emailInvite.Emails.Count == 0)
            {
                this.actionMessage = OsSpecific.GetString("MSG_ADD_EMAIL_INVITEE");
                return;
            }

            this.actionResult = this.conference.SendEmailInvite(this.emailInvite.Emails, this.InviteView.ConferenceStartTime, int.Parse(this.InviteView.ConferenceDuration));

            if (this.actionResult != ResponseCode.SUCCESS)
            {
                if (this.actionResult == ResponseCode.CONF_ARTIFACTS_EXPIRED)
                {
                    this.actionMessage = OsSpecific.GetString("MSG_EMAIL_INVITE_ERR");
                }
                else 
                {
                    this.actionMessage = OsSpecific.GetString("MSG_SEND_EMAIL_INVITE_ERR") + this.actionResult;
                }   
            }            
        }

        void AfterRequestSendMailInvite()
        {
            if (string.IsNullOrEmpty(this.actionMessage))
            {
                this.emailInvite.ShowMessageAndCloseView(OsSpecific.GetString("MSG_EMAIL_INVITE_SENT"));
            }
            else
            {
                this.emailInvite.ShowError(this.actionMessage);
            }
        }
        
        /// <summary>
        /// AllContacts receives a copy of the cache so that filtering can clear it without losing
        /// contacts. Selected contacts are rebuilt from the current addresses by exact,
        /// case-sensitive match, so typed addresses that match no contact are not selected.
        /// </summary>
        public void AddInviteeAddView(IViewInviteEmailAddInvitee iViewInviteEmailAddInvitee)
        {
            this.addEmailInvite = iViewInviteEmailAddInvitee;

            if (this.allEmailParticipant == null)
            {
                this.allEmailParticipant = new List<ConferenceParticipant>();
                List<ConferenceParticipant> allParticipant = OsSpecific.GetAllContacts();
                foreach (ConferenceParticipant item in allParticipant)
                {
                    if (!string.IsNullOrWhiteSpace(item.Email))
                    {
                        this.allEmailParticipant.Add(item);
                    }                     
                }
            }
            
            this.addEmailInvite.AllContacts = new List<ConferenceParticipant>(this.allEmailParticipant);

            this.addEmailInvite.SelectedContacts = new List<ConferenceParticipant>();

            foreach (string email in this.emailInvite.Emails)
            {
                ConferenceParticipant participant = this.allEmailParticipant.Find((ConferenceParticipant obj) => { return obj.Email.Equals(email); });
                if (participant != null)
                {
                    this.addEmailInvite.SelectedContacts.Add(participant);
                }
            }
        }

        /// <summary>
        /// Needs both email views registered. The duplicate test runs before the format test, so a
        /// repeated invalid string reports "already added". A new valid address is always added to
        /// the list, and it is also marked selected when it matches a cached contact.
        /// </summary>
        public bool AddInvite(string email)
        {
            email = email.Trim();

            if (this.emailInvite.Emails.Contains(email) || this.addEmailInvite.SelectedContacts.Find((ConferenceParticipant obj) => { return obj.Email.Equals(email); }) != null)
            {
                this.addEmailInvite.ShowError(OsSpecific.GetString("MSG_EMAIL_ALREADY_ADDED"));
                return false;
            }

            if (!Utility.IsValidEmail(email))
            {
                this.addEmailInvite.ShowError(OsSpecific.GetString("MSG_SPECIFY_EMAIL"));
                return false;
            }

            this.emailInvite.Emails.Add(email);
            ConferenceParticipant participant = this.allEmailParticipant.Find((ConferenceParticipant obj) => { return obj.Email.Equals(email); });
            if (participant != null) 
            {
                this.addEmailInvite.SelectedContacts.Add(participant);
            }
            
            this.emailInvite.ReloadEmails();

            return true;
        }

        /// <summary>
        /// Adds each contact's address unless the list already has it, refreshing the view after
        /// each addition. Addresses are neither trimmed nor validated here, and a null list does
        /// nothing.
        /// </summary>
        public void AddInvite(List<ConferenceParticipant> invitees)
        {
            if (invitees != null)
            {
                foreach (ConferenceParticipant item in invitees)
                {
                    if (!this.emailInvite.Emails.Contains(item.Email))
                    {
                        this.emailInvite.Emails.Add(item.Email);
                        this.emailInvite.ReloadEmails();
                    }
                }
            }
        }

        /// <summary>
        /// A blank key restores a full copy of the cache. Otherwise a contact is kept when its name
        /// or email contains the key, ignoring case; for example, "ann" keeps both "Anne" and
        /// "Joanna".
        /// </summary>
        public void AskToFilterEmailInvitee(string key)
        {
            this.filterKey = key;

            if (string.IsNullOrWhiteSpace(this.filterKey))
            {
                this.addEmailInvite.AllContacts = new List<ConferenceParticipant>(this.allEmailParticipant);
            }
            else
            {
                this.filterKey = this.filterKey.ToLower();
                // Clears the copy handed to the picker, not the cached list.
                this.addEmailInvite.AllContacts.Clear();
                foreach (ConferenceParticipant item in this.allEmailParticipant)
                {
                    if ((!string.IsNullOrWhiteSpace(item.Name) && item.Name.ToLower().Contains(this.filterKey)) || (!string.IsNullOrWhiteSpace(item.Email) && item.Email.ToLower().Contains(this.filterKey)))
                    {
                        this.addEmailInvite.AllContacts.Add(item);
                    }
                }
            }

            this.addEmailInvite.ReloadContacts();
        }

        #endregion

    }
    
    
}
