/*
 * Edits or deletes one occurrence of a recurring conference and reports the outcome through a
 * view. The constructor finds the occurrence by id, remembers its original start and duration, and
 * works on a copy of it; AddView fills the view from that copy. AskToEdit or DeleteConference
 * calls the conference and stores result codes and messages in fields. AfterAskToEdit or
 * AfterDeleteConference must follow to show those messages, update or remove the calendar entry
 * using the remembered time and title, and close the view.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    public class BlRecurringConferenceEdit
    {
        private EnConference conference;
        private ConferenceSchedule conferenceSchedule;

        private IViewRecurringConferenceEdit view;
        private String conferenceNumberListUrl = String.Empty;

        /// <summary>
        /// Original start time, used with inviteTitleLast to find the existing calendar entry to
        /// update or delete.
        /// </summary>
        private DateTime ConferenceLastScheduleDate;
        
        /// <summary>
        /// actionResult belongs to the edit or delete call, actionResult2 to loading the number
        /// list, and actionResult3 to loading DTMF profiles; each has its matching message field.
        /// </summary>
        private ResponseCode actionResult;
        private ResponseCode actionResult2;
        private ResponseCode actionResult3;
        /// <summary>
        /// Title of the existing calendar entry, built from the old name and participant PIN before
        /// AskToEdit overwrites the name. Once set it is never rebuilt.
        /// </summary>
        private string inviteTitleLast = null;
        private String actionMessage = null;
        private String actionMessage2 = null;
        private String actionMessage3 = null;

        private String validationErorMessage;
       
        /// <summary>
        /// Set by ValidateInput and cleared by AfterAskToEdit after the message is shown, so a
        /// validation failure is reported once.
        /// </summary>
        private Boolean isValidationError = false;
        
        private int conferenceLastDuration;
        EnUser user;

        private ConferenceDtmfProfile modProfile;
        private ConferenceDtmfProfile partiProfile;

        public BlRecurringConferenceEdit(EnConference conferene, String scheduleId, EnUser user)
        {
            this.conference = conferene;
            ConferenceSchedule schedule = conferene.Schedules.Find(delegate(ConferenceSchedule obj)
            {
                return obj.Id == scheduleId;
            });

            this.conferenceLastDuration = schedule.Duration;

            this.ConferenceLastScheduleDate = schedule.StartTime;

            this.user = user;
            // Working copy: the name, time and duration edits change only this object until
            // EditRecurringSchedule sends it.
            conferenceSchedule = new ConferenceSchedule()
            {
                Duration = schedule.Duration,
                Id = schedule.Id,
                Name = schedule.Name,
                StartTime = schedule.StartTime,
                Users = schedule.Users
            };

        }

        public void AddView(IViewRecurringConferenceEdit view)
        {
            this.view = view;
            view.Duration = conferenceSchedule.Duration;
            view.Name = conferenceSchedule.Name;
            view.StartDateTime = conferenceSchedule.StartTime;
        }

        /// <summary>
        /// On success keeps the participant and moderator DTMF profiles for the invite template. On
        /// failure stores a message, which AfterAskToEdit shows because actionResult3 is not Ok.
        /// </summary>
        public ResponseCode LoadDtmfProfile()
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

            return actionResult;
        }

        /// <summary>
        /// Validates the view input, copies name, start and duration into the working schedule, and
        /// sends it with the view's SendInviteSms choice. If validation fails, only the validation
        /// fields are set.
        /// </summary>
        public void AskToEdit()
        {
            if (ValidateInput())
            {
                if (inviteTitleLast == null)
                {
                    inviteTitleLast = conferenceSchedule.Name + " | " + OsSpecific.GetString("PARTICIPNAT_PASSCODE") + ": " + conference.ParticipantPin + "#";
                }

                conferenceSchedule.Name = view.Name;
                conferenceSchedule.StartTime = view.StartDateTime;
                conferenceSchedule.Duration = view.Duration;

                actionResult = conference.EditRecurringSchedule(conferenceSchedule, true, view.SendInviteSms);

                switch (actionResult)
                {
                    case ResponseCode.Ok:
                        ResponseCode smsResponse;
                        String smsError = null;
                        // Prefers the short number-list URL and falls back to the long one when
                        // the short request fails; the URL goes into the mail template.
                        conferenceNumberListUrl = conference.GetNumberListUrlShort(out smsResponse, out smsError);
                        if (smsResponse != ResponseCode.Ok)
                        {
                            conferenceNumberListUrl = conference.GetNumberListUrlLong();
                        }
                        actionMessage = OsSpecific.GetString("MSG_CONF_UPDATED");

                        // Loads the number list only when it is not loaded yet. actionResult2 then
                        // stays at its default value, which AfterAskToEdit compares with Ok
                        // before showing actionMessage2.
                        if (conference.NumberList == null)
                        {
                            actionResult2 = conference.LoadNumberList();
                            if (actionResult2 != ResponseCode.Ok)
                            {
                                actionMessage2 = OsSpecific.GetString("MSG_CONF_NUMBERLIST_LOAD_ERROR") + actionResult2.ToString();
                            }
                        }

                        // For this branding the DTMF profiles are loaded, so the invite template
                        // can include the participant key bindings.
                        if (BrandingSpecific.isMidaTiaBranding())
                        {
                            LoadDtmfProfile();
                        }
                        break;

                    case ResponseCode.ConferenceRunning:
                        actionMessage = OsSpecific.GetString("MSG_CONF_NOT_UPDATED_RUNNING");
                        break;
                    case ResponseCode.AuthorizationError:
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
                        actionMessage = OsSpecific.GetString("MSG_CONF_NOT_UPDATED") + actionResult.ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// If there was a validation error, shows only that. Otherwise shows the main message plus
        /// any number-list or DTMF failure message, and on success moves the calendar entry from
        /// the old window to the new one before closing.
        /// </summary>
        public void AfterAskToEdit()
        {
            if (isValidationError)
            {
                view.ShowMessage(validationErorMessage);
                isValidationError = false;
            }
            else
            {
                view.ShowMessage(actionMessage);
                if (actionResult2 != ResponseCode.Ok)
                {
                    view.ShowMessage(actionMessage2);

                }
                if (actionResult3 != ResponseCode.Ok)
                {
                    view.ShowMessage(actionMessage3);
                }

                if (actionResult == ResponseCode.Ok)
                {
                    // The new title uses conference.Name, not the schedule name that was just
                    // edited.
                    String inviteTitle = conference.Name + " | " + OsSpecific.GetString("PARTICIPNAT_PASSCODE") + ": " + conference.ParticipantPin + "#";
                    List<ConferenceDtmfBinding> cc = null;
                    if (partiProfile != null)
                    {
                        cc = partiProfile.Bindings;
                    }
                    // The old window runs from the remembered start for the remembered duration:
                    // 10:00 with 45 minutes gives 10:00–10:45. The new window comes from the
                    // view's values.
                    view.UpdateCalenderInvite(ConferenceLastScheduleDate,
                        ConferenceLastScheduleDate.AddMinutes(conferenceLastDuration),
                        view.StartDateTime, view.StartDateTime.AddMinutes(view.Duration), inviteTitleLast, inviteTitle, BrandingSpecific.GetMailTemplate(conference, conference.Name, user, conference.StartTime, conference.Duration, conferenceNumberListUrl, cc));
                    view.CloseView();
                }
            }
        }

        /// <summary>
        /// Rejects a blank name, a zero duration or a start in the past, checked in that order;
        /// only the first failure is recorded.
        /// </summary>
        private Boolean ValidateInput()
        {
            if (String.IsNullOrEmpty(view.Name) || String.IsNullOrWhiteSpace(view.Name))
            {
                validationErorMessage = OsSpecific.GetString("MSG_SPECIFY_CONF_NAME");
                isValidationError = true;
                return false;
            }
            else if (view.Duration == 0)
            {
                validationErorMessage = OsSpecific.GetString("MSG_INVALID_DURATION");
                isValidationError = true;
                return false;
            }
            else if (view.StartDateTime < DateTime.Now)
            {
                validationErorMessage = OsSpecific.GetString("MSG_INVALID_START_DATE");
                isValidationError = true;
                return false;
            }
            return true;
        }


        /// <summary>
        /// Deletes the occurrence by id. Keeps its start time and old title for removing the
        /// calendar entry, and maps the response code to a message.
        /// </summary>
        public void DeleteConference()
        {

            actionResult = conference.DeleteRecurringSchedule(conferenceSchedule.Id);

            ConferenceLastScheduleDate = conferenceSchedule.StartTime;

            if (inviteTitleLast == null)
            {
                inviteTitleLast = conferenceSchedule.Name + " | " + OsSpecific.GetString("PARTICIPNAT_PASSCODE") + ": " + conference.ParticipantPin + "#";
            }
            switch (actionResult)
            {
                case ResponseCode.Ok:
                    actionMessage = OsSpecific.GetString("MSG_CONF_DELETED");

                    break;

                case ResponseCode.ConferenceRunning:
                    actionMessage = OsSpecific.GetString("MSG_CONF_NOT_DELETED_RUNNING");
                    break;
                case ResponseCode.AuthorizationError:
                    actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
                    break;
                default:
                    actionMessage = OsSpecific.GetString("MSG_CONF_NOT_DELETED") + actionResult.ToString();
                    break;
            }

        }

        /// <summary>
        /// Shows the message. Only on Ok removes the calendar entry matched by start time and old
        /// title, then closes the view.
        /// </summary>
        public void AfterDeleteConference()
        {
            view.ShowMessage(actionMessage);
            if (actionResult == ResponseCode.Ok)
            {
                view.DeleteCalenderInvite(ConferenceLastScheduleDate, inviteTitleLast);
               view.CloseView();
            }
        }
    }
}
