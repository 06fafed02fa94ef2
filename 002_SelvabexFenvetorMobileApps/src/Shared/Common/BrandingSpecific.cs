/*
 * Decides brand-dependent behaviour from the APP_BRANDING string resource and fills in the mail
 * invitation template. Each brand check reads that resource and compares it with a fixed name,
 * ignoring case, and the two visibility helpers are negations of those checks. GetMailTemplate
 * loads the mail template through OsSpecific.GetInviteTemplate and replaces ###-delimited markers
 * with user, conference and time values. It also joins the default dial-in numbers into a list
 * and, only for the MidaTia brand when a DTMF binding list is given, fills in the keypad command
 * markers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Common
{
    public class BrandingSpecific
    {
        /// <summary>
        /// The resource is read on every call, not cached. Both sides are lower-cased, so any mix
        /// of case matches. If the lookup fails, OsSpecific.GetString returns a fallback text that
        /// matches none of the three names.
        /// </summary>
        public static bool isSelvabexBranding()
        {
            var branding = OsSpecific.GetString("APP_BRANDING");
            return branding.ToLower().Equals("SELVABEX".ToLower());
        }
        public static bool isTaltanexBranding()
        {
            var branding = OsSpecific.GetString("APP_BRANDING");
            return branding.ToLower().Equals("TALTANEX".ToLower());
        }

        public static bool isMidaTiaBranding()
        {
            var branding = OsSpecific.GetString("APP_BRANDING");
            return branding.ToLower().Equals("MIDATIA".ToLower());
        }
        /// <summary>
        /// Hidden only for the Selvabex brand; any other branding, including an unreadable one,
        /// shows the SMS invite.
        /// </summary>
        public static bool ShowSmsInviteOnScheduleEditView()
        {
            return !isSelvabexBranding();
        }

        /// <summary>
        /// True for every brand except MidaTia.
        /// </summary>
        public static bool IsPbxSectionVisable()
        {
            return !isMidaTiaBranding();
        }

        public static string GetMailTemplate(EnConference conference, string conferenceName, EnUser user,
            DateTime conferenceTime, int durationMin, string numberListUrl, List<ConferenceDtmfBinding> participantDtmfs = null)
        {
            // Replace leaves the text unchanged when a marker is absent, so a template may use any
            // subset of the markers. A null replacement value removes the marker, so a null user
            // or conference field leaves empty text.
            string template = OsSpecific.GetInviteTemplate(InviteType.Mail);
            template = template.Replace("###USER_NAME###", user.Name);
            template = template.Replace("###USER_EMAIL###", user.Email);
            template = template.Replace("###CONF_NAME###", conferenceName);
            template = template.Replace("###CONF_CONFIRMATION_CODE###", conference.ConfirmationCode);
            template = template.Replace("###USER_TIME_ZONE###", user.TimeZone);
            // Local time here means the UTC time shifted by user.TimeZoneOffset in minutes, not
            // the device's time zone: 14:00 UTC with an offset of 330 gives 19:30. ToUniversalTime
            // treats a DateTime of Unspecified kind as device-local.
            template = template.Replace("###CONF_SCHEDULE_TIME_LOCAL###", Utility.GetFormatedDateTime(conferenceTime.ToUniversalTime().AddMinutes((double)user.TimeZoneOffset)));
            template = template.Replace("###CONF_SCHEDULE_TIME_UTC###", Utility.GetFormatedDateTime(conferenceTime.ToUniversalTime()));
            template = template.Replace("###CONF_DURATION###", durationMin.ToString());
            template = template.Replace("###CONF_PPIN###", conference.ParticipantPin);
            template = template.Replace("###NUMBER_LIST_URL###", numberListUrl);

            #region Creator NUmber
            // Built only when the template has this marker. Numbers are joined with ", " and the
            // trailing separator is cut: numbers A and B give "A, B, " and then "A, B". A null or
            // empty list gives an empty string.
            if (template.Contains("###CONF_DEFAULT_NUMBERS###"))
            {
                var cNumbers = string.Empty;
                if (conference.DefaultNumbers != null)
                {
                    foreach (var cNumber in conference.DefaultNumbers)
                    {
                        cNumbers = cNumbers + cNumber.Number + ", ";
                    }

                    if (cNumbers.EndsWith(", "))
                    {
                        cNumbers = cNumbers.Remove(cNumbers.Length - 2);
                    }
                }

                template = template.Replace("###CONF_DEFAULT_NUMBERS###", cNumbers);
            }
            #endregion

            #region MidaTia Dtmf
            // For other brands, or when the list is null, the DTMF markers stay in the template as
            // written.
            if (isMidaTiaBranding() && participantDtmfs != null)
            {
                string dtmfCommandMuteUnmute = string.Empty;
                string dtmfTextMuteUnmute = string.Empty;
                string dtmfCommandAskQus = string.Empty;
                string dtmfTextAskQus = string.Empty;
                string dtmfCommandLeaveConf = string.Empty;
                string dtmfTextLeaveConf = string.Empty;
                string dtmfCommandPollQp1 = string.Empty;
                string dtmfTextPollQp1 = string.Empty;
                string dtmfCommandPollQp2 = string.Empty;
                string dtmfTextPollQp2 = string.Empty;
                string dtmfCommandPollQp3 = string.Empty;
                string dtmfTextPollQp3 = string.Empty;
                string dtmfCommandPollQp4 = string.Empty;
                string dtmfTextPollQp4 = string.Empty;
                string dtmfCommandPollQp5 = string.Empty;
                string dtmfTextPollQp5 = string.Empty;
                
                // Each action keeps the digits and description of the last binding seen for it,
                // and actions not handled by the switch are skipped.
                foreach (var dtmf in participantDtmfs)
                {
                    switch (dtmf.Action)
                    {
                        case ConferenceDtmfAction.CONFERENCE_PARTICIPANT_DTMF_ACTION_MUTE_OR_UNMUTE:
                            dtmfCommandMuteUnmute = dtmf.Digits;
                            dtmfTextMuteUnmute = Utility.GetConfDtmfActionDescription(dtmf.Action);
                            break;
                        case ConferenceDtmfAction.CONFERENCE_PARTICIPANT_DTMF_ACTION_SEEK_ATTENTION:
                            dtmfCommandAskQus = dtmf.Digits;
                            dtmfTextAskQus = Utility.GetConfDtmfActionDescription(dtmf.Action);
                            break;
                        case ConferenceDtmfAction.CONFERENCE_PARTICIPANT_DTMF_ACTION_LEAVE:
                            dtmfCommandLeaveConf = dtmf.Digits;
                            dtmfTextLeaveConf = Utility.GetConfDtmfActionDescription(dtmf.Action);
                            break;
                        case ConferenceDtmfAction.CONFERENCE_PARTICIPANT_DTMF_ACTION_POLL_1:
                            dtmfCommandPollQp1 = dtmf.Digits;
                            dtmfTextPollQp1 = Utility.GetConfDtmfActionDescription(dtmf.Action);
                            break;
                        case ConferenceDtmfAction.CONFERENCE_PARTICIPANT_DTMF_ACTION_POLL_2:
                            dtmfCommandPollQp2 = dtmf.Digits;
                            dtmfTextPollQp2 = Utility.GetConfDtmfActionDescription(dtmf.Action);
                            break;
                        case ConferenceDtmfAction.CONFERENCE_PARTICIPANT_DTMF_ACTION_POLL_3:
                            dtmfCommandPollQp3 = dtmf.Digits;
                            dtmfTextPollQp3 = Utility.GetConfDtmfActionDescription(dtmf.Action);
                            break;
                        case ConferenceDtmfAction.CONFERENCE_PARTICIPANT_DTMF_ACTION_POLL_4:
                            dtmfCommandPollQp4 = dtmf.Digits;
                            dtmfTextPollQp4 = Utility.GetConfDtmfActionDescription(dtmf.Action);
                            break;
                        case ConferenceDtmfAction.CONFERENCE_PARTICIPANT_DTMF_ACTION_POLL_5:
                            dtmfCommandPollQp5 = dtmf.Digits;
                            dtmfTextPollQp5 = Utility.GetConfDtmfActionDescription(dtmf.Action);
                            break;
                        default:
                            break;
                    }
                }
                // Every DTMF marker is replaced, so an action with no binding leaves empty text
                // where its marker was.
                template = template.Replace("###DTMF_COMMAND_MUTE_UNMUTE###", dtmfCommandMuteUnmute);
                template = template.Replace("###DTMF_TEXT_MUTE_UNMUTE###", dtmfTextMuteUnmute);
                template = template.Replace("###DTMF_COMMAND_Q_A_ASK_QUS###", dtmfCommandAskQus);
                template = template.Replace("###DTMF_TEXT_Q_A_ASK_QUS###", dtmfTextAskQus);
                template = template.Replace("###DTMF_COMMAND_LEAVE_CONF###", dtmfCommandLeaveConf);
                template = template.Replace("###DTMF_TEXT_LEAVE_CONF###", dtmfTextLeaveConf);
                template = template.Replace("###DTMF_COMMAND_POLL_QP_1###", dtmfCommandPollQp1);
                template = template.Replace("###DTMF_TEXT_POLL_QP_1###", dtmfTextPollQp1);
                template = template.Replace("###DTMF_COMMAND_POLL_QP_2###", dtmfCommandPollQp2);
                template = template.Replace("###DTMF_TEXT_POLL_QP_2###", dtmfTextPollQp2);
                template = template.Replace("###DTMF_COMMAND_POLL_QP_3###", dtmfCommandPollQp3);
                template = template.Replace("###DTMF_TEXT_POLL_QP_3###", dtmfTextPollQp3);
                template = template.Replace("###DTMF_COMMAND_POLL_QP_4###", dtmfCommandPollQp4);
                template = template.Replace("###DTMF_TEXT_POLL_QP_4###", dtmfTextPollQp4);
                template = template.Replace("###DTMF_COMMAND_POLL_QP_5###", dtmfCommandPollQp5);
                template = template.Replace("###DTMF_TEXT_POLL_QP_5###", dtmfTextPollQp5);
            }
            #endregion

            return template;
        }
    }
}
