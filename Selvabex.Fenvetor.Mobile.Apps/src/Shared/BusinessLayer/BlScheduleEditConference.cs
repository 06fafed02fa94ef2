/*
 * Holds one conference while it is scheduled, edited or deleted, and moves its data between the
 * main schedule screen and its sub-screens for participants, auto dial-out, conference settings,
 * mail settings and adding participants. Which constructor is used decides new versus edit mode,
 * and AddView must run before any action because ScheduleConference, EditSchedule and
 * ValidateInput read the view. Each action stores a result code and message in fields, and its
 * matching After method shows that message and closes the screen on Ok. Each sub-screen is
 * registered by an Add method that pushes conference state into it, and a close or update method
 * later copies that state back onto the same conference.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    /// <summary>
    /// The shared conference field is the single working copy: every registered view reads from it,
    /// and the close and update methods write back into it before it is sent to the user object.
    /// </summary>
    public class BlScheduleEditConference
    {
        EnUser user;
        EnConference conference;
        /// <summary>
        /// Three message slots: the first is for the main action, the second for loading the number
        /// list and the third for loading the DTMF profile. The After methods show them.
        /// </summary>
        string actionMessage = string.Empty;
        string actionMessage2 = string.Empty;
        string actionMessage3 = string.Empty;
        IViewScheduleEditConference view;
        bool isNewScheduling;
        /// <summary>
        /// Result codes that match the message slots above. The After methods compare them with Ok
        /// to decide which messages to show and whether to close the screen.
        /// </summary>
        ResponseCode actionResult;
        ResponseCode actionResult2;
        ResponseCode actionResult3;
        /// <summary>
        /// The start time, duration and invite title as they were when an existing conference was
        /// opened in AddView. They identify the old calendar invite when it is replaced after an
        /// edit or removed after a delete.
        /// </summary>
        DateTime ConferenceLastScheduleDate;
        int conferenceLastDuration;
        string InviteTitleLast = string.Empty;
        /// <summary>
        /// Set by ValidateInput when a check fails, and cleared by the After method that shows
        /// ValidationErorMessage, so a failed attempt does not affect the next one.
        /// </summary>
        bool isValidationError;
        string ValidationErorMessage = string.Empty;
        /// <summary>
        /// The number-list link filled in after a successful edit and passed into the mail template
        /// for the updated calendar invite.
        /// </summary>
        string conferenceNumberListUrl = string.Empty;
        /// <summary>
        /// DTMF profiles cached by LoadDtmfProfile. Only the participant profile's bindings feed
        /// the invite mail template.
        /// </summary>
        ConferenceDtmfProfile modProfile;
        ConferenceDtmfProfile partiProfile;

        /// <summary>
        /// Sub-screens registered by their Add methods. The auto dial-out and settings references
        /// are set back to null when those screens close, and the mailer reference is cleared by
        /// ConferenceMailerViewClose.
        /// </summary>
        IViewConferenceParticipnat confParticipantView;
        IViewAutoDialout autoDialoutView;
        IViewConferenceSettings conferenceSettingView;
        IViewConferenceMailSettings mailerSettingView;
        IViewConferenceParticipantAdd viewConfParityAdd;
        /// <summary>
        /// Unfiltered sources for the add-participant screen: the contact snapshot and a private
        /// copy of the user's groups, used to rebuild the full lists when a filter key is cleared.
        /// </summary>
        List<ConferenceParticipant> allContacts;
        List<ConferenceContactGroup> userGroup;

        /// <summary>
        /// Leaves the user, the conference and every other field at their defaults.
        /// </summary>
        public BlScheduleEditConference()
        {
        }

        /// <summary>
        /// New-conference mode: fresh settings and mail settings are seeded from the user's stored
        /// defaults, so the settings screens open with those values. Participants stay null until
        /// AddView.
        /// </summary>
        public BlScheduleEditConference(EnUser user)
        {
            this.user = user;

            this.conference = new EnConference();
            this.conference.Settings = new ConferenceSettings();
            this.conference.Settings.AutoRecord = this.user.ConferenceConfiguration.AutoRecord;
            this.conference.Settings.CloseOnModeratorExit = this.user.ConferenceConfiguration.CloseOnModeratorExit;
            this.conference.Settings.Dialout = this.user.ConferenceConfiguration.Dialout;
            this.conference.Settings.EnterTone = this.user.ConferenceConfiguration.EnterTone;
            this.conference.Settings.ExitTone = this.user.ConferenceConfiguration.ExitTone;
            this.conference.Settings.LectureMode = this.user.ConferenceConfiguration.LectureMode;
            this.conference.Settings.RollCall = this.user.ConferenceConfiguration.RollCall;
            this.conference.Settings.WaitForModerator = this.user.ConferenceConfiguration.WaitForModerator;
            this.conference.Settings.PlayParticipantCount = this.user.ConferenceConfiguration.PlayParticipantCount;

            this.conference.AutoMailSettings = new ConferenceMailSettings();
            this.conference.AutoMailSettings.LockedReminder = this.user.MailSettings.ConferenceLockedReminder;
            this.conference.AutoMailSettings.PostCallReport = this.user.MailSettings.ConferencePostCallReport;
            this.conference.AutoMailSettings.RecordingReport = this.user.MailSettings.ConferenceRecordingReport;
            this.conference.AutoMailSettings.ReservedConferenceStartReminder = this.user.MailSettings.ReservedConferenceStartReminder;
            this.conference.AutoMailSettings.ReservedConfereneStartReminderMinutes = this.user.MailSettings.ReservedConfereneStartReminderMinutes;
            this.conference.AutoMailSettings.StartNotification = this.user.MailSettings.ConferenceStartNotification;
            this.conference.AutoMailSettings.WaitForModeratorReminder = this.user.MailSettings.ConferenceWaitForModeratorReminder;

            isNewScheduling = true;
        }

        /// <summary>
        /// Edit mode: the given conference is kept as the working copy. AddView later records its
        /// current time, duration and title so the old calendar invite can be found.
        /// </summary>
        public BlScheduleEditConference(EnUser user, EnConference conference)
        {
            this.user = user;
            this.conference = conference;

            isNewScheduling = false;
        }

        /// <summary>
        /// Fills the main screen. In new mode it uses defaults: the user as moderator, 60 minutes,
        /// a capped room size and the next quarter hour. In edit mode it copies the conference,
        /// records the values needed to update the invite, and orders the participants.
        /// </summary>
        public void AddView(IViewScheduleEditConference view)
        {
            this.view = view;

            if (isNewScheduling)
            {
                // A moderator entry is created only when the user has a phone number. Otherwise
                // Participants stays null and the count shows 0 until the participant screen
                // creates the list.
                if (!string.IsNullOrEmpty(this.user.Phone))
                {
                    conference.Participants = new List<ConferenceParticipant>();
                    conference.Participants.Add(new ConferenceParticipant() { Name = this.user.Name, DialOutNumber = Utility.GetSelvabexPhoneNumber(this.user.Phone, user), Phone = this.user.Phone, PhoneExtn = this.user.PhoneExtn, Type = ConferenceParticipantType.Moderator, DialOutExtn = this.user.PhoneExtn });
                }

                this.view.AddedParticipantCount = conference.Participants == null ? 0 : conference.Participants.Count;
                this.view.AutoDialout = false;
                this.view.AutoDialoutStatus = OsSpecific.GetString("DISABLED");
                this.view.Duration = 60;
                this.view.EnableAutoDialout = user.ConferenceConfiguration.Dialout;
                this.view.MaxNoOfParticipant = this.user.ConfRoomSize;
                this.view.Name = this.user.Name + "'s Conference ";
                // The default room size is the user's limit capped at 50: a limit of 200 gives 50,
                // a limit of 20 gives 20.
                this.view.NoOfParticipant = user.ConfRoomSize < 50 ? user.ConfRoomSize : 50; 
                this.view.RepitationType = RecurringType.Never;
                // The next quarter hour after now, for example 10:07 becomes 10:15.
                this.view.StartDateTime = GetDefaultScheduleStartDateTime(System.DateTime.Now);
                this.view.SendInviteSms = true;
                this.view.SendEmailInvite = true;
            }
            else
            {                
                // Auto dial-out counts as on exactly when a settings object is present.
                // CloseAutoDialoutView keeps to this by setting the object to null when the
                // feature is turned off.
                this.view.AutoDialout = conference.AutoDialoutSettings == null ? false : true;
                this.view.AddedParticipantCount = conference.Participants == null ? 0 : conference.Participants.Count;
                this.view.AutoDialoutStatus = conference.AutoDialoutSettings == null ? OsSpecific.GetString("DISABLED") : OsSpecific.GetString("ENABLED");
                this.view.Duration = conference.Duration;
                this.view.EnableAutoDialout = user.ConferenceConfiguration.Dialout;
                this.view.MaxNoOfParticipant = this.user.ConfRoomSize;
                this.view.Name = conference.Name;
                this.view.NoOfParticipant = conference.RoomSize;
                this.view.RepitationType = RecurringType.Never;
                this.view.StartDateTime = conference.StartTime;
                this.view.SendInviteSms = true;
                this.view.SendEmailInvite = true;

                ConferenceLastScheduleDate = conference.StartTime;
                conferenceLastDuration = conference.Duration;
                // Built in the same format as the new title in AfterEditSchedule, so the calendar
                // invite created earlier can be matched by its title.
                InviteTitleLast = conference.Name + " | " + OsSpecific.GetString("PARTICIPNAT_PASSCODE") + ": " + conference.ParticipantPin + "#";

                // The sort and search below need a list, so a missing one is replaced with an
                // empty list.
                if (conference.Participants == null)
                    conference.Participants = new List<ConferenceParticipant>();
                conference.Participants.Sort(delegate(ConferenceParticipant x, ConferenceParticipant y)
                {
                    return x.Name.CompareTo(y.Name);
                });

                // Finds the user's own entry. It matches when the user has a phone, the dial-out
                // number ends with that phone (so extra leading digits still match) and the
                // extensions agree, with two blanks counting as equal. For example, user phone
                // 5551234 with no extension matches dial-out 15551234 with no extension.
                ConferenceParticipant moderator = conference.Participants.Find(delegate(ConferenceParticipant x)
                {
                    return !string.IsNullOrEmpty(this.user.Phone) && x.DialOutNumber.EndsWith(this.user.Phone) && (string.IsNullOrWhiteSpace(user.PhoneExtn) ? string.IsNullOrWhiteSpace(x.DialOutExtn) : x.DialOutExtn == user.PhoneExtn);
                });

                // Moves the first match to the top, after the name sort, so the user's own entry
                // is listed first.
                if (moderator != null)
                {
                    conference.Participants.Remove(moderator);
                    conference.Participants.Insert(0, moderator);
                }

            }
        }

        /// <summary>
        /// Rounds up to the next quarter-hour mark, and a time already on a mark moves forward a
        /// full step: 10:00 becomes 10:15, 10:15 becomes 10:30 and 10:52 becomes 11:00. Seconds are
        /// kept, so 10:07:40 becomes 10:15:40. Minute is always 0 to 59, so one of the four
        /// branches returns.
        /// </summary>
        private DateTime GetDefaultScheduleStartDateTime(DateTime time)
        {
            int min = time.Minute;
            if (min >= 0 && min < 15)
            {
                time = time.AddMinutes(15 - min);
                return time;
            }
            if (min >= 15 && min < 30)
            {
                time = time.AddMinutes(30 - min);
                return time;
            }
            if (min >= 30 && min < 45)
            {
                time = time.AddMinutes(45 - min);
                return time;
            }
            if (min >= 45)
            {
                time = time.AddMinutes(60 - min);
                return time;
            }
            return time;
        }

        /// <summary>
        /// Validates first. On failure only the validation fields change, and
        /// AfterScheduleConference reports them. On success it copies the screen values, forces a
        /// closed, non-recurring conference, sends it with the invite choices, and turns the result
        /// code into a message.
        /// </summary>
        public void ScheduleConference()
        {
            if (ValidateInput())
            {
                conference.UserId = user.Id;
                conference.Name = view.Name;
                conference.EntryType = ConferenceEntryType.Closed;
                conference.StartTime = view.StartDateTime;
                conference.Duration = view.Duration;
                conference.RoomSize = view.NoOfParticipant;
                conference.Recurring = false;
                conference.RecurrenceInfo = null;
                conference.RecurrenceString = string.Empty;
                string errorMessage, warningMessage;
               actionResult = user.ScheduleConference(conference, view.SendInviteSms, view.SendEmailInvite, out errorMessage, out warningMessage);
                // Known codes get their own text. Any other code gets the generic failure text
                // with the code name appended, for example the not-created text followed by
                // ConfNotFound.
                switch (actionResult)
                {
                    case ResponseCode.Ok:
                        actionMessage = OsSpecific.GetString("MSG_CONF_CREATED");
                        break;

                    case ResponseCode.AuthenticationError:
                        actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
                        break;

                    case ResponseCode.LoginPasswordExpired:
                        actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                        break;
                    case ResponseCode.ReservedConferencingNotAllowed:
                        actionMessage = OsSpecific.GetString("MSG_RD_CONF_NOT_ALLOWED");
                        break;
                    case ResponseCode.ReservationLessConferencingNotAllowed:
                        actionMessage = OsSpecific.GetString("MSG_RL_CONF_NOT_ALLOWED");
                        break;
                    case ResponseCode.ConcurrentConferenceSchedulingNotAllowed:
                        actionMessage = OsSpecific.GetString("MSG_CONCURRENT_CONF_SCH_ERR");
                        break;


                    default:
                        actionMessage = OsSpecific.GetString("MSG_CONF_NOT_CREATED") + actionResult.ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// Run after ScheduleConference. A validation error is shown first and its flag reset, and
        /// nothing else happens; otherwise the action message is shown and the screen closes only
        /// on Ok.
        /// </summary>
        public void AfterScheduleConference()
        {
            if (isValidationError)
            {
                this.view.ShowMessage(ValidationErorMessage);
                isValidationError = false;
                return;
            }

            this.view.ShowMessage(actionMessage);

            if (actionResult == ResponseCode.Ok)
            {
                this.view.Close();
            }
        }

        /// <summary>
        /// Same validation as scheduling, but it keeps the existing entry type and recurrence
        /// fields. On Ok it also prepares the data for the updated invite: the number-list link,
        /// the number list itself and, under the branding check, the DTMF profile. Each step
        /// records its own result for AfterEditSchedule.
        /// </summary>
        public void EditSchedule()
        {
            if (ValidateInput())
            {
                conference.Name = view.Name;
                conference.EntryType = conference.EntryType;
                conference.StartTime = view.StartDateTime;
                conference.Duration = view.Duration;
                conference.RoomSize = view.NoOfParticipant;

                actionResult = user.EditSchedule(conference, view.SendInviteSms, view.SendEmailInvite);
               switch (actionResult)
                {
                    case ResponseCode.Ok:

                        actionMessage = OsSpecific.GetString("MSG_CONF_UPDATED");

                        ResponseCode temp;
                        string message;

                        // The short link is tried first. If its code is not Ok, the long form is
                        // used instead, so the mail template still gets a link.
                        conferenceNumberListUrl = conference.GetNumberListUrlShort(out temp, out message);

                        if (temp != ResponseCode.Ok)
                        {
                            conferenceNumberListUrl = conference.GetNumberListUrlLong();
                        }

                        // The number list is loaded only when it is not already present. A failed
                        // load fills the second message slot, which AfterEditSchedule shows after
                        // the main message.
                        if (conference.NumberList == null)
                        {
                            actionResult2 = conference.LoadNumberList();
                            if (actionResult2 != ResponseCode.Ok)
                            {
                                actionMessage2 = OsSpecific.GetString("MSG_CONF_NUMBERLIST_LOAD_ERROR") + actionResult2.ToString();
                            }
                        }

                        // The DTMF profile is loaded only when this branding check passes. Its
                        // result goes into the third slot through LoadDtmfProfile.
                        if (BrandingSpecific.isMidaTiaBranding())
                            LoadDtmfProfile();
                        break;

                    case ResponseCode.ConferenceRunning:
                        actionMessage = OsSpecific.GetString("MSG_CONF_NOT_UPDATED_RUNNING");
                        break;

                    case ResponseCode.AuthenticationError:
                        actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
                        break;

                    case ResponseCode.LoginPasswordExpired:
                        actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                        break;
                    case ResponseCode.ReservedConferencingNotAllowed:
                        actionMessage = OsSpecific.GetString("MSG_RD_CONF_NOT_ALLOWED");
                        break;
                    case ResponseCode.ReservationLessConferencingNotAllowed:
                        actionMessage = OsSpecific.GetString("MSG_RL_CONF_NOT_ALLOWED");
                        break;
                    case ResponseCode.ConcurrentConferenceSchedulingNotAllowed:
                        actionMessage = OsSpecific.GetString("MSG_CONCURRENT_CONF_SCH_ERR");
                        break;

                    case ResponseCode.ConfNotFound:
                        actionMessage = OsSpecific.GetString("MSG_EDIT_CONF_NOT_FOUND");
                        break;

                    default:
                        actionMessage = OsSpecific.GetString("MSG_CONF_NOT_UPDATED") + actionResult.ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// The extra number-list and DTMF messages are shown whenever their result codes are not
        /// Ok. When the step did not run, the result keeps its default value, so this relies
        /// on that default being Ok.
        /// </summary>
        public void AfterEditSchedule()
        {
            if (isValidationError)
            {
                this.view.ShowMessage(ValidationErorMessage);
                isValidationError = false;
                return;
            }
            this.view.ShowMessage(actionMessage);

            if (actionResult2 != ResponseCode.Ok)
            {
                this.view.ShowMessage(actionMessage2);
            }

            if (actionResult3 != ResponseCode.Ok)
            {
                this.view.ShowMessage(actionMessage3);
            }


            if (actionResult == ResponseCode.Ok)
            {
                // The new title uses the same format as InviteTitleLast, built from the name and
                // participant pin after the edit.
                string title = conference.Name + " | " + OsSpecific.GetString("PARTICIPNAT_PASSCODE") + ": " + conference.ParticipantPin + "#";

                // Null when no participant DTMF profile was loaded, so the template is built
                // without bindings.
                List<ConferenceDtmfBinding> participantDtmfBindings = partiProfile == null ? null : partiProfile.Bindings;

                // The old invite is found by its original start, its start plus the original
                // duration and its original title, and it is replaced with the new times. For
                // example, a start of 10:00 with 45 minutes gives an end of 10:45.
                view.UpdateCalenderInvite(ConferenceLastScheduleDate, ConferenceLastScheduleDate.AddMinutes(conferenceLastDuration), view.StartDateTime, view.StartDateTime.AddMinutes(view.Duration), InviteTitleLast, title, BrandingSpecific.GetMailTemplate(conference, conference.Name, user, conference.StartTime, conference.Duration, conferenceNumberListUrl, participantDtmfBindings));
                this.view.Close();
            }
        }

        /// <summary>
        /// Loads the conference's DTMF profiles and records the result in actionResult3. On Ok both
        /// profiles are cached; otherwise the third message slot is filled for AfterEditSchedule.
        /// </summary>
        private ResponseCode LoadDtmfProfile()
        {
            actionResult3 = conference.LoadDtmfProfile();
            if (actionResult3 == ResponseCode.Ok)
            {
                partiProfile = conference.GetParticipantDtmfProfile();
                modProfile = conference.GetModeratorDtmfProfile();     
            }
            else
            {
                actionMessage3 = OsSpecific.GetString("MSG_SMS_INVITE_ERROR") + actionResult3.ToString();
            }

            return actionResult3;
        }


        /// <summary>
        /// Deletes by conference Id without running ValidateInput, then maps the result code to a
        /// message the same way as the other actions.
        /// </summary>
        public void DeleteConference()
        {
            actionResult = user.DeleteConference(conference.Id);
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
                case ResponseCode.ReservedConferencingNotAllowed:
                    actionMessage = OsSpecific.GetString("MSG_RD_CONF_NOT_ALLOWED");
                    break;
                case ResponseCode.ReservationLessConferencingNotAllowed:
                    actionMessage = OsSpecific.GetString("MSG_RL_CONF_NOT_ALLOWED");
                    break;

                default:
                    actionMessage = OsSpecific.GetString("MSG_CONF_NOT_DELETED") + actionResult.ToString();
                    break;
            }
        }

        /// <summary>
        /// On Ok the calendar invite is removed using the start time and title captured in AddView,
        /// and the screen closes.
        /// </summary>
        public void AfterDeleteConference()
        {
            this.view.ShowMessage(actionMessage);

            if (actionResult == ResponseCode.Ok)
            {
                view.DeleteCalenderInvite(ConferenceLastScheduleDate, InviteTitleLast);
                this.view.Close();
            }
        }

        /// <summary>
        /// Checks run in a fixed order and the first failure wins; it stores its message and sets
        /// the flag. The name must not be blank, the room size must be from 3 to the user's limit
        /// inclusive, dial-out and dial-in-only each need at least one participant, the duration
        /// must not be zero and the start must not be earlier than now.
        /// </summary>
        bool ValidateInput()
        {
            if (string.IsNullOrEmpty(view.Name) || string.IsNullOrWhiteSpace(view.Name))
            {
                ValidationErorMessage = OsSpecific.GetString("MSG_SPECIFY_CONF_NAME");
                isValidationError = true;
                return false;
            }

            if (view.NoOfParticipant < 3)
            {
                ValidationErorMessage = OsSpecific.GetString("MSG_INVALID_LESS_PART");
                isValidationError = true;
                return false;
            }

            // With a limit of 25, a room size of 30 fails here and the message ends with 25
            // followed by a period.
            if (view.NoOfParticipant > user.ConfRoomSize)
            {
                ValidationErorMessage = OsSpecific.GetString("MSG_INVALID_BIGGER_PART") + user.ConfRoomSize + ".";
                isValidationError = true;
                return false;
            }
            if (conference.AutoDialoutSettings != null)
            {
                if (conference.Participants == null || conference.Participants.Count == 0)
                {
                    ValidationErorMessage = OsSpecific.GetString("MSG_PARTI_FOR_DIALOUT");
                    isValidationError = true;
                    return false;
                }
            }

            if (view.Duration == 0)
            {
                ValidationErorMessage = OsSpecific.GetString("MSG_INVALID_DURATION");
                isValidationError = true;
                return false;
            }

            // Compared with the current local time, so a start set to exactly now still passes.
            if (view.StartDateTime < DateTime.Now)
            {
                ValidationErorMessage = OsSpecific.GetString("MSG_INVALID_START_DATE");
                isValidationError = true;
                return false;
            }

            if (conference.Settings.AllowDialledInConfUserOnly)
            {
                if (conference.Participants == null || conference.Participants.Count == 0)
                {
                    ValidationErorMessage = OsSpecific.GetString("MSG_VALIDATION_ALLOW_UPLOADED_PARTICIPANT_ONLY");
                    isValidationError = true;
                    return false;
                }
            }


            return true;
        }

        public void AskToShowAutoDialoutView()
        {
            if (this.view != null)
            {
                this.view.ShowAutoDialoutView(this);
            }
        }

        public void AskToShowParticipantView()
        {
            if (this.view != null)
            {
                this.view.ShowParticipantView(this);
            }
        }

        public void AskToShowConferenceSettingView()
        {
            this.view.ShowConferenceSettingView(this);
        }

       /// <summary>
       /// The screen and the conference are given the same list object, so adds and removes made
       /// through the participant screen change conference.Participants directly. A missing list is
       /// created first.
       /// </summary>
       public void AddConferenceParticipantView(IViewConferenceParticipnat confPartiView)
        {
            confParticipantView = confPartiView;
            if (conference.Participants == null)
            {
                this.confParticipantView.Participnats = this.conference.Participants = new List<ConferenceParticipant>();
            }
            else
            {
                this.confParticipantView.Participnats = this.conference.Participants;
            }
        }

        /// <summary>
        /// Refreshes the count on the main screen after participants change. It needs the list that
        /// AddConferenceParticipantView guarantees.
        /// </summary>
        public void BeforeCloseConferenceParticipantView()
        {
            this.view.AddedParticipantCount = this.conference.Participants.Count;
        }

        /// <summary>
        /// Returns false and closes the screen at once when the user may not dial out, and also
        /// switches the conference's dial-out setting off. Otherwise it fills the screen with fixed
        /// defaults when no settings exist, or with the stored values converted for display.
        /// </summary>
        public bool AddAutoDialoutView(IViewAutoDialout iViewAutoDialout)
        {
            if (!user.ConferenceConfiguration.Dialout)
            {
                autoDialoutView = iViewAutoDialout;
                iViewAutoDialout.ShowMessage(OsSpecific.GetString("MSG_DIALOUT_NOT_ALLOWED"));
                conference.Settings.Dialout = false;
                iViewAutoDialout.AutoDialout = false;
                iViewAutoDialout.Close();
                return false;
            }
            else
            {
                autoDialoutView = iViewAutoDialout;
                if (user.ConferenceConfiguration.Dialout)
                {
                    if (conference.AutoDialoutSettings == null)
                    {
                        autoDialoutView.AutoDialout = false;
                        autoDialoutView.MailAlert = false;
                        autoDialoutView.MailAlertMinute = 5;
                        autoDialoutView.SmsAlert = false;
                        autoDialoutView.SmsAlertMinute = 5;

                        autoDialoutView.AutoDialoutType = ConferenceAutoDialoutType.ModeratorEntry;
                        autoDialoutView.AutoDialoutTime = 5;
                        autoDialoutView.AutoDialoutParticipantCount = 1;
                    }
                    else
                    {
                        autoDialoutView.AutoDialout = true;
                        autoDialoutView.MailAlert = conference.AutoDialoutSettings.MailAlert;
                        autoDialoutView.MailAlertMinute = conference.AutoDialoutSettings.MailAlertBeforeMinutes;
                        autoDialoutView.SmsAlert = conference.AutoDialoutSettings.SmsAlert;
                        autoDialoutView.SmsAlertMinute = conference.AutoDialoutSettings.SmsAlertBeforeMinutes;                        
                        autoDialoutView.AutoDialoutType = conference.AutoDialoutSettings.Type;
                        // Seconds become whole minutes by integer division, with a floor of 1: 600
                        // seconds shows 10, 90 shows 1 and 30 shows 0, which is raised to 1.
                        autoDialoutView.AutoDialoutTime = conference.AutoDialoutSettings.Seconds / 60;
                        if (autoDialoutView.AutoDialoutTime < 1)
                        {
                            autoDialoutView.AutoDialoutTime = 1;
                        }
                        autoDialoutView.AutoDialoutParticipantCount = conference.AutoDialoutSettings.ParticipantCount;
                        if (autoDialoutView.AutoDialoutParticipantCount < 1)
                        {
                            autoDialoutView.AutoDialoutParticipantCount = 1;
                        }
                    }
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Needs the screen registered by AddAutoDialoutView. Off removes the settings object,
        /// which the other methods read as disabled. On creates the object if needed and copies the
        /// screen values back. The screen reference is then cleared.
        /// </summary>
        public void CloseAutoDialoutView()
        {
            if (autoDialoutView.AutoDialout == false) // auto dialout off 
            {

                conference.AutoDialoutSettings = null;

                if (view != null)
                {
                    this.view.AutoDialoutStatus = OsSpecific.GetString("DISABLED");
                }
                 
            }
            else
            {
                if (conference.AutoDialoutSettings == null)
                {
                    conference.AutoDialoutSettings = new ConferenceAutoDialoutSettings();

                }

                conference.AutoDialoutSettings.Type = ConferenceAutoDialoutType.ModeratorEntry;
                conference.AutoDialoutSettings.MailAlert = autoDialoutView.MailAlert;
                conference.AutoDialoutSettings.MailAlertBeforeMinutes = autoDialoutView.MailAlertMinute;
                conference.AutoDialoutSettings.SmsAlert = autoDialoutView.SmsAlert;
                conference.AutoDialoutSettings.SmsAlertBeforeMinutes = autoDialoutView.SmsAlertMinute;                      
                conference.AutoDialoutSettings.Type = autoDialoutView.AutoDialoutType;

                // Seconds is written only for the time type, for example 3 minutes becomes 180.
                // Under the other types it keeps whatever value it had.
                if (autoDialoutView.AutoDialoutType == ConferenceAutoDialoutType.Time)
                {
                    conference.AutoDialoutSettings.Seconds = autoDialoutView.AutoDialoutTime * 60;
                }

                // Likewise, the participant count is written only for its own type.
                if (autoDialoutView.AutoDialoutType == ConferenceAutoDialoutType.ParticipantCount)
                {
                    conference.AutoDialoutSettings.ParticipantCount = autoDialoutView.AutoDialoutParticipantCount;
                }

                if (this.view != null)
                {
                    this.view.AutoDialoutStatus = OsSpecific.GetString("ENABLED");
                }
            }           
            autoDialoutView = null;
        }

        /// <summary>
        /// Copies the current settings into the screen. The auto-record option is hidden when the
        /// user may not record, although its value is still loaded.
        /// </summary>
        public void AddConferenceSettingView(IViewConferenceSettings iViewConferenceSettings)
        {
            conferenceSettingView = iViewConferenceSettings;

            conferenceSettingView.AutoRecord = conference.Settings.AutoRecord;
            conferenceSettingView.ShowAutoRecord = !user.ConferencingRecordingDisallowed;
            conferenceSettingView.StopConferenceOnModeratorExit = conference.Settings.CloseOnModeratorExit;            
            conferenceSettingView.EnterTone = conference.Settings.EnterTone;
            conferenceSettingView.ExitTone = conference.Settings.ExitTone;
            conferenceSettingView.LectureMode = conference.Settings.LectureMode;
            conferenceSettingView.RollCall = conference.Settings.RollCall;
            conferenceSettingView.WaitForModerator = conference.Settings.WaitForModerator;
            conferenceSettingView.PlayParticipantCount = conference.Settings.PlayParticipantCount;
            conferenceSettingView.AllowDialledInConfUserOnly = conference.Settings.AllowDialledInConfUserOnly;
        }

        /// <summary>
        /// Copies every value back, including auto-record even when it was hidden, then drops the
        /// screen reference. It needs a prior AddConferenceSettingView.
        /// </summary>
        public void AskToCloseConferenceSettingView()
        {
            conference.Settings.AutoRecord = conferenceSettingView.AutoRecord;
            conference.Settings.CloseOnModeratorExit = conferenceSettingView.StopConferenceOnModeratorExit;
            conference.Settings.EnterTone = conferenceSettingView.EnterTone;
            conference.Settings.ExitTone = conferenceSettingView.ExitTone;
            conference.Settings.LectureMode = conferenceSettingView.LectureMode;
            conference.Settings.RollCall = conferenceSettingView.RollCall;
            conference.Settings.WaitForModerator = conferenceSettingView.WaitForModerator;
            conference.Settings.PlayParticipantCount = conferenceSettingView.PlayParticipantCount;
            conference.Settings.AllowDialledInConfUserOnly = conferenceSettingView.AllowDialledInConfUserOnly;
            conferenceSettingView = null;
        }

        public void AskToShowMailerSettingsView()
        {
            view.ShowMailerSettingsView(this);
        }

        /// <summary>
        /// The parameter named view hides the field of the same name, so inside this method view
        /// means the mail settings screen, not the schedule screen.
        /// </summary>
        public void AddConferenceMailerSettingsView(IViewConferenceMailSettings view)
        {
            mailerSettingView = view;
            view.ConferenceLockedReminder = conference.AutoMailSettings.LockedReminder;
            view.ConferencePostCallReport = conference.AutoMailSettings.PostCallReport;
            view.ConferenceRecordingReport = conference.AutoMailSettings.RecordingReport;
            view.ShowConferenceRecordingReport = !user.ConferencingRecordingDisallowed;
            view.ConferenceStartNotification = conference.AutoMailSettings.StartNotification;
            view.ConferenceWaitForModeratorReminder = conference.AutoMailSettings.WaitForModeratorReminder;
            view.ReservedConferenceStartReminder = conference.AutoMailSettings.ReservedConferenceStartReminder;
            view.ReservedConfereneStartReminderMinutes = conference.AutoMailSettings.ReservedConfereneStartReminderMinutes;
            // A stored reminder time of 0 is shown as 5 minutes, so the field has a usable value
            // if the reminder is switched on.
            if (view.ReservedConfereneStartReminderMinutes == 0)
            {
                view.ReservedConfereneStartReminderMinutes = 5;
            }
            
        }

        /// <summary>
        /// Writes back only while a mail settings screen is registered. ConferenceMailerViewClose
        /// clears it, after which this does nothing.
        /// </summary>
        public void UpdateMailerSettings()
        {
            if (mailerSettingView != null)
            {
                conference.AutoMailSettings.LockedReminder = mailerSettingView.ConferenceLockedReminder;
                conference.AutoMailSettings.PostCallReport = mailerSettingView.ConferencePostCallReport;
                conference.AutoMailSettings.RecordingReport = mailerSettingView.ConferenceRecordingReport;
                conference.AutoMailSettings.StartNotification = mailerSettingView.ConferenceStartNotification;
                conference.AutoMailSettings.WaitForModeratorReminder = mailerSettingView.ConferenceWaitForModeratorReminder;
                conference.AutoMailSettings.ReservedConferenceStartReminder = mailerSettingView.ReservedConferenceStartReminder;
                // With the reminder off, the minutes are forced to 0 on both the screen and the
                // conference. Reopening the screen then shows 5 again through
                // AddConferenceMailerSettingsView.
                if (!mailerSettingView.ReservedConferenceStartReminder) {
                     mailerSettingView.ReservedConfereneStartReminderMinutes = 0;
                }
                conference.AutoMailSettings.ReservedConfereneStartReminderMinutes = mailerSettingView.ReservedConfereneStartReminderMinutes;
              
            }
        }

        public void ConferenceMailerViewClose()
        {
            mailerSettingView = null;
        }

        /// <summary>
        /// Needs the participant screen registered by AddConferenceParticipantView.
        /// </summary>
        public void AskToShowAddParticipantView()
        {            
            confParticipantView.ShowAddParticipantView(this);
        }

        /// <summary>
        /// Here too the parameter view hides the field, and here it is the same object as
        /// viewConfParityAdd. NumberStatus maps each contact id to null (not picked) or to the
        /// picked contact, and BeforeClose later turns it back into the participant list.
        /// </summary>
        public void AddPariticipnatAddView(IViewConferenceParticipantAdd view)
        {
            viewConfParityAdd = view;


            if (user.ConfContactGroups != null)
            {
                // Separate copies for the screen and for userGroup, so a filtered list on the
                // screen never shrinks the source used to rebuild it.
                viewConfParityAdd.AllGroups = new List<ConferenceContactGroup>(user.ConfContactGroups);
                userGroup = new List<ConferenceContactGroup>(user.ConfContactGroups);
            }
            else
            {
                userGroup = viewConfParityAdd.AllGroups = new List<ConferenceContactGroup>();
            }
            
            viewConfParityAdd.SelectedGroups = new List<ConferenceContactGroup>();
            // Two separate contact lists: allContacts stays the unfiltered source for filtering
            // and lookups, while the screen gets its own copy.
            allContacts = new List<ConferenceParticipant>(OsSpecific.GetAllContacts());
            view.AllContacts = new List<ConferenceParticipant>(OsSpecific.GetAllContacts());
            view.NumberStatus = new Dictionary<string, ConferenceParticipant>();

            foreach (ConferenceParticipant parti in allContacts)
            {
                // When contacts share an id, only the first one adds a key.
                if (!view.NumberStatus.ContainsKey(Utility.GetContactId(parti)))
                {
                    view.NumberStatus.Add(Utility.GetContactId(parti), null);
                }
            }

            // Existing participants are shown as picked by storing the contact with the same
            // number and extension. If none matches, Find returns null and the entry stays
            // unpicked.
            if (conference.Participants != null && conference.Participants.Count > 0)
            {               
                foreach (ConferenceParticipant parti in conference.Participants)
                {
                    if (view.NumberStatus.ContainsKey(Utility.GetContactId(parti)))
                    {
                        view.NumberStatus[Utility.GetContactId(parti)] = allContacts.Find(delegate(ConferenceParticipant obj)
                          {
                              return obj.DialOutNumber == parti.DialOutNumber && obj.DialOutExtn == parti.DialOutExtn;                              
                          }
                            );
                    }
                }
            }
        }

        /// <summary>
        /// Redraws both lists after the add-participant screen has been filled.
        /// </summary>
        public void AfterAddPariticipnatAddView()
        {
            viewConfParityAdd.ReloadGroups();
            viewConfParityAdd.ReloadContacts();
        }

        /// <summary>
        /// A blank key restores a fresh copy of all groups. Otherwise names are compared in upper
        /// case as substrings, so "sal" matches "Sales Team".
        /// </summary>
        public void AskToFilterGroup(string key)
        {
            if (viewConfParityAdd != null)
            {
                if (string.IsNullOrWhiteSpace(key) || string.IsNullOrEmpty(key))
                {
                    viewConfParityAdd.AllGroups = new List<ConferenceContactGroup>(userGroup);
                    viewConfParityAdd.ReloadGroups();
                    return;
                }

                key = key.ToUpper();

                List<ConferenceContactGroup> filterList = new List<ConferenceContactGroup>();
                foreach (ConferenceContactGroup con in userGroup)
                {
                    if (con.Name.ToUpper().Contains(key))
                    {
                        filterList.Add(con);
                    }
                }

                viewConfParityAdd.AllGroups = filterList;
                viewConfParityAdd.ReloadGroups();
            }
        }

        /// <summary>
        /// Works like the group filter, but also matches on the dial-out number, so "555" finds any
        /// contact whose number contains 555.
        /// </summary>
        public void AskToFilterContacts(string key)
        {
            if (viewConfParityAdd != null)
            {
                if (string.IsNullOrWhiteSpace(key) || string.IsNullOrEmpty(key))
                {
                    viewConfParityAdd.AllContacts = new List<ConferenceParticipant>(allContacts);
                    viewConfParityAdd.ReloadContacts();
                    return;
                }

                key = key.ToUpper();

                List<ConferenceParticipant> filterList = new List<ConferenceParticipant>();
                foreach (ConferenceParticipant con in allContacts)
                {
                    if (con.Name.ToUpper().Contains(key) || con.DialOutNumber.ToUpper().Contains(key))
                    {
                        filterList.Add(con);
                    }
                }

                viewConfParityAdd.AllContacts = filterList;
                viewConfParityAdd.ReloadContacts();
            }
        }

        /// <summary>
        /// Returns false without adding anything when no add-participant screen is registered or a
        /// check fails. The phone is checked first, then the name, and the email only when one was
        /// given.
        /// </summary>
        public bool AddSingalParticipant(string name, string email, string phone, string extension)
        {
            if (viewConfParityAdd != null)
            {
                if (string.IsNullOrWhiteSpace(phone))
                {
                    viewConfParityAdd.ShowMessage(OsSpecific.GetString("MSG_SPECIFY_PARTI_NUM"));
                    return false;
                }

                if (string.IsNullOrWhiteSpace(name))
                {
                    viewConfParityAdd.ShowMessage(OsSpecific.GetString("MSG_SPECIFY_PARTI_NAME"));
                    return false;
                }
                if (!(string.IsNullOrWhiteSpace(email)) && !Utility.IsValidEmail(email))
                {
                    viewConfParityAdd.ShowMessage(OsSpecific.GetString("MSG_SPECIFY_EMAIL"));
                    return false;
                }

                // A duplicate is either a known contact id that is already picked, or a
                // participant with exactly the same number and extension already in the
                // conference.
                if ((viewConfParityAdd.NumberStatus.ContainsKey(Utility.GetContactId(phone, extension)) && viewConfParityAdd.NumberStatus[Utility.GetContactId(phone, extension)] != null)
                   || (conference.Participants.Find(delegate(ConferenceParticipant obj)
                   {
                       return obj.DialOutNumber == phone && obj.DialOutExtn == extension;                       
                   }) != null))
                {
                    viewConfParityAdd.ShowMessage(OsSpecific.GetString("MSG_NUM_EXTIST"));
                    return false;
                }

                // Typed-in entries always get the ordinary participant type. This needs
                // conference.Participants, which the participant screen creates.
                ConferenceParticipant temp = new ConferenceParticipant() { Name = name, Email = email, DialOutNumber = phone, DialOutExtn = extension, Type = ConferenceParticipantType.Participant };
                conference.Participants.Add(temp);
                // If the new entry's id is a known contact, it is marked picked with this new
                // object. BeforeClose then keeps it and clears the key, so it is not added a
                // second time as a contact copy.
                if (viewConfParityAdd.NumberStatus.ContainsKey(Utility.GetContactId(temp)))
                {
                    viewConfParityAdd.NumberStatus[Utility.GetContactId(temp)] = temp;
                }
                viewConfParityAdd.ShowMessage(OsSpecific.GetString("MSG_PARTI_ADDED"));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the participant list from what the add-participant screen picked, then sorts
        /// it, moves the user's own entry to the top and gives the list to the participant screen.
        /// The sort and reorder also run when no add-participant screen is registered.
        /// </summary>
        public void BeforeClose()
        {
            if (viewConfParityAdd != null)
            {
                // Contacts of each selected group are marked picked, but only those whose id is
                // already a key, using the matching entry from allContacts.
                foreach (ConferenceContactGroup group in viewConfParityAdd.SelectedGroups)
                {

                    if (group.Contacts != null)
                    {
                        foreach (ConferenceParticipant parti in group.Contacts)
                        {
                            if (viewConfParityAdd.NumberStatus.ContainsKey(Utility.GetContactId(parti)))
                            {
                                viewConfParityAdd.NumberStatus[Utility.GetContactId(parti)] = allContacts.Find(delegate(ConferenceParticipant obj)
                                {
                                    return obj.DialOutNumber == parti.DialOutNumber && obj.DialOutExtn == parti.DialOutExtn;                                                                    
                                });
                            }
                        }
                    }
                }

                List<ConferenceParticipant> previous = new List<ConferenceParticipant>();
                List<ConferenceParticipant> exitst = new List<ConferenceParticipant>();

                // Sorts the current participants. A picked id is kept and its key cleared so it is
                // not added again. An id with no key (typed-in) is kept. An id whose key is null
                // was unpicked and is dropped.
                foreach (ConferenceParticipant cp in conference.Participants)
                {
                    if (viewConfParityAdd.NumberStatus.ContainsKey(Utility.GetContactId(cp)) && viewConfParityAdd.NumberStatus[Utility.GetContactId(cp)] != null)
                    {
                        exitst.Add(cp);
                        viewConfParityAdd.NumberStatus[Utility.GetContactId(cp)] = null;
                    }
                    else if (!viewConfParityAdd.NumberStatus.ContainsKey(Utility.GetContactId(cp)))
                    {
                        previous.Add(cp);
                    }
                }

                // Participants that were added by hand and have no matching contact are kept, not
                // dropped.
                conference.Participants.Clear();
                // Example: A is picked and already present, B was typed in, C was unpicked and D
                // is newly picked. The result is A, B and then a copy of D, with C removed before
                // the name sort.
                conference.Participants.AddRange(exitst);
                conference.Participants.AddRange(previous);
                // Keys still non-null are newly picked contacts. They are added as copies rather
                // than the shared contact objects.
                foreach (string num in viewConfParityAdd.NumberStatus.Keys)
                {
                    if (viewConfParityAdd.NumberStatus[num] != null)
                    {
                        conference.Participants.Add(Utility.GetParticipantCopy(viewConfParityAdd.NumberStatus[num]));
                    }
                }
            }

            // sorting
            conference.Participants.Sort(delegate(ConferenceParticipant x, ConferenceParticipant y)
            {
                // Orders by name, the same comparison AddView uses.
                return x.Name.CompareTo(y.Name);
            });

            //find contact
            ConferenceParticipant contact = Utility.FindContactInContactList(Utility.GetSelvabexPhoneNumber(user.Phone, user), user.PhoneExtn, conference.Participants);
            // The user's phone is converted the same way as in the moderator entry AddView
            // creates, and the first match found is moved to the top.
            if (contact != null)
            {
                conference.Participants.Remove(contact);
                conference.Participants.Insert(0, contact);
            }

            // The list was cleared and refilled in place, so this is the same instance the
            // participant screen was given in AddConferenceParticipantView.
            confParticipantView.Participnats = conference.Participants;
        }
    }
}
