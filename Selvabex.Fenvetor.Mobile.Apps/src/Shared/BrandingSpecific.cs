/*
 * Reads the APP_BRANDING resource string to tell which of three brandings the app runs under, and
 * fills a mail invitation template by literal token replacement. GetMailTemplate loads the mail
 * template through OsSpecific and replaces each ###NAME### token in turn with a user or conference
 * value. It builds the default-number list only when that token appears in the template. It fills
 * the DTMF command and description tokens only when isMidaTiaBranding is true and bindings are
 * given. Every step works on the string returned by the step before.
 */
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared
{
    public class BrandingSpecific
    {
        /// <summary>
        /// The comparison ignores case, so "Selvabex" or "selvabex" in the resource both match; a
        /// resource that is missing and returned as null would throw on ToLower.
        /// </summary>
        public static bool isSelvabexBranding()
        {
            return OsSpecific.GetString("APP_BRANDING").ToLower().Equals("SELVABEX".ToLower());
        }

        /// <summary>
        /// Runs the same case-insensitive test as the method above against a different fixed name.
        /// The three names differ, so at most one of the three checks is true for any resource
        /// value.
        /// </summary>
        public static bool isTaltanexBranding()
        {
            return OsSpecific.GetString("APP_BRANDING").ToLower().Equals("TALTANEX".ToLower());
        }
        public static bool isMidaTiaBranding()
        {
            return OsSpecific.GetString("APP_BRANDING").ToLower().Equals("MIDATIA".ToLower());
        }

        /// <summary>
        /// Returns the finished mail body. participantDtmfs defaults to null, which skips the whole
        /// DTMF section. The value of any other argument is inserted as given. String.Replace with
        /// a null new value removes the token, so a null user name or PIN leaves nothing where the
        /// token was.
        /// </summary>
        public static string GetMailTemplate(EnConference conference, string conferenceName, EnUser user,
            System.DateTime conferenceTime, int durationMin, string numberListUrl, List<Selvabex.Fenvetor.PublicApi.Contracts.v11.ConferenceDtmfBinding> participantDtmfs = null)
        {
            string template = OsSpecific.GetInviteTemplate(InviteType.Mail);

            template = template.Replace("###USER_NAME###", user.Name);
            template = template.Replace("###USER_EMAIL###", user.Email);
            template = template.Replace("###CONF_NAME###", conferenceName);
            template = template.Replace("###CONF_CONFIRMATION_CODE###", conference.ConfirmationCode);
            template = template.Replace("###USER_TIME_ZONE###", user.TimeZone);
            // The local time comes from the user's stored offset, not the device time zone. The
            // value is first brought to UTC, then TimeZoneOffset minutes are added. For example,
            // 14:00 UTC with an offset of 330 gives 19:30, and an offset of -300 gives 09:00. A
            // DateTime whose Kind is already Utc is left unchanged by ToUniversalTime.
            template = template.Replace("###CONF_SCHEDULE_TIME_LOCAL###", Utility.GetFormatedDateTime(conferenceTime.ToUniversalTime().AddMinutes(user.TimeZoneOffset)));
            template = template.Replace("###CONF_SCHEDULE_TIME_UTC###", Utility.GetFormatedDateTime(conferenceTime.ToUniversalTime()));
            template = template.Replace("###CONF_DURATION###", durationMin.ToString());
            template = template.Replace("###CONF_PPIN###", conference.ParticipantPin);
            template = template.Replace("###NUMBER_LIST_URL###", numberListUrl);
			// The number list is built only when the template asks for it, so templates without
			// this token skip the loop.
			if (template.Contains ("###CONF_DEFAULT_NUMBERS###")) {
				string stringDefaultNumbers = string.Empty;
				if (conference.DefaultNumbers != null) {
					foreach (var number in conference.DefaultNumbers) {
						// Each number is followed by ", ", and the trailing separator is cut
						// below. For numbers "111" and "222" the result goes from "111, 222, " to
						// "111, 222".
						stringDefaultNumbers = stringDefaultNumbers + number.Number + ", ";
					}
					// An empty DefaultNumbers list leaves the string empty, EndsWith is false, and
					// nothing is removed. A null list also gives an empty string, so the token is
					// cleared in both cases.
					if (stringDefaultNumbers.EndsWith (", ")) {
						stringDefaultNumbers = stringDefaultNumbers.Remove (stringDefaultNumbers.Length - 2);
					}
				}

				template = template.Replace ("###CONF_DEFAULT_NUMBERS###", stringDefaultNumbers);
			}

            // DTMF tokens are filled only for MidaTia branding with a non-null list. Otherwise
            // they stay in the mail unreplaced, and an empty list clears them all to empty
            // strings.
            if (BrandingSpecific.isMidaTiaBranding() && participantDtmfs != null)
            {
                // These start empty, so each action that has no binding in the list has its
                // command and text tokens replaced with nothing.
                string strMuteUnmute = string.Empty;
                string strMuteUnmuteAction = string.Empty;
                string strAskQuestion = string.Empty;
                string strAskQuestionAction = string.Empty;
                string strLeaveConference = string.Empty;
                string strLeaveConferenceAction = string.Empty;
                string strQp1 = string.Empty;
                string strQp1Action = string.Empty;
                string strQp2 = string.Empty;
                string strQp2Action = string.Empty;
                string strQp3 = string.Empty;
                string strQp3Action = string.Empty;
                string strQp4 = string.Empty;
                string strQp4Action = string.Empty;
                string strQp5 = string.Empty;
                string strQp5Action = string.Empty;

                // Bindings are matched by Action alone. If two bindings share an action, the later
                // one overwrites the earlier. Actions without a case here are ignored and fill no
                // token.
                foreach (var dtmf in participantDtmfs)
                {
                    switch(dtmf.Action)
                    {
                        case Selvabex.Fenvetor.PublicApi.Contracts.v11.ConferenceDtmfAction.SelfMute:
                            {
                                strMuteUnmute = dtmf.Digits;
                                // The digits go into the command token, and the action's readable
                                // name from Utility.GetConfDtmfActionDescription goes into the
                                // matching text token.
                                strMuteUnmuteAction = Utility.GetConfDtmfActionDescription(dtmf.Action);
                                break;
                            }
                        case Selvabex.Fenvetor.PublicApi.Contracts.v11.ConferenceDtmfAction.QnaAskQuestion:
                            {
                                strAskQuestion = dtmf.Digits;
                                strAskQuestionAction = Utility.GetConfDtmfActionDescription(dtmf.Action);
                                break;
                            }
                        case Selvabex.Fenvetor.PublicApi.Contracts.v11.ConferenceDtmfAction.LeaveConference:
                            {
                                strLeaveConference = dtmf.Digits;
                                strLeaveConferenceAction = Utility.GetConfDtmfActionDescription(dtmf.Action);
                                break;
                            }
                        case Selvabex.Fenvetor.PublicApi.Contracts.v11.ConferenceDtmfAction.Poll1:
                            {
                                strQp1 = dtmf.Digits;
                                strQp1Action = Utility.GetConfDtmfActionDescription(dtmf.Action);
                                break;
                            }
                        case Selvabex.Fenvetor.PublicApi.Contracts.v11.ConferenceDtmfAction.Poll2:
                            {
                                strQp2 = dtmf.Digits;
                                strQp2Action = Utility.GetConfDtmfActionDescription(dtmf.Action);
                                break;
                            }
                        case Selvabex.Fenvetor.PublicApi.Contracts.v11.ConferenceDtmfAction.Poll3:
                            {
                                strQp3 = dtmf.Digits;
                                strQp3Action = Utility.GetConfDtmfActionDescription(dtmf.Action);
                                break;
                            }
                        case Selvabex.Fenvetor.PublicApi.Contracts.v11.ConferenceDtmfAction.Poll4:
                            {
                                strQp4 = dtmf.Digits;
                                strQp4Action = Utility.GetConfDtmfActionDescription(dtmf.Action);
                                break;
                            }
                        case Selvabex.Fenvetor.PublicApi.Contracts.v11.ConferenceDtmfAction.Poll5:
                            {
                                strQp5 = dtmf.Digits;
                                strQp5Action = Utility.GetConfDtmfActionDescription(dtmf.Action);
                                break;
                            }
                    }
                }
                // Each action fills a COMMAND token with its digits and a TEXT token with its
                // description, in the same order as the switch cases above.
                template = template.Replace("###DTMF_COMMAND_MUTE_UNMUTE###", strMuteUnmute);
                template = template.Replace("###DTMF_TEXT_MUTE_UNMUTE###", strMuteUnmuteAction);
                template = template.Replace("###DTMF_COMMAND_Q_A_ASK_QUS###", strAskQuestion);
                template = template.Replace("###DTMF_TEXT_Q_A_ASK_QUS###", strAskQuestionAction);
                template = template.Replace("###DTMF_COMMAND_LEAVE_CONF###", strLeaveConference);
                template = template.Replace("###DTMF_TEXT_LEAVE_CONF###", strLeaveConferenceAction);
                template = template.Replace("###DTMF_COMMAND_POLL_QP_1###", strQp1);
                template = template.Replace("###DTMF_TEXT_POLL_QP_1###", strQp1Action);
                template = template.Replace("###DTMF_COMMAND_POLL_QP_2###", strQp2);
                template = template.Replace("###DTMF_TEXT_POLL_QP_2###", strQp2Action);
                template = template.Replace("###DTMF_COMMAND_POLL_QP_3###", strQp3);
                template = template.Replace("###DTMF_TEXT_POLL_QP_3###", strQp3Action);
                template = template.Replace("###DTMF_COMMAND_POLL_QP_4###", strQp4);
                template = template.Replace("###DTMF_TEXT_POLL_QP_4###", strQp4Action);
                template = template.Replace("###DTMF_COMMAND_POLL_QP_5###", strQp5);
                template = template.Replace("###DTMF_TEXT_POLL_QP_5###", strQp5Action);
            }

            return template;
        }
    }
}
