/*
 * Lets the user pick people to dial out into a conference and reports the outcome through a
 * dialout view. AddView builds working copies of the conference's participants, moves or inserts
 * the current user at the top, and fills the view's contact, group and added-participant lists.
 * The two filter methods rebuild those lists from a search key. Each dialout entry point gathers a
 * participant list, runs ValidateDialout, then DialoutParticipants, and both store their outcome
 * in actionResult and actionMessage. AfterDialout must be called afterwards to show that message
 * and tell the caller whether the dialout returned Ok.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    public class BlDialout
    {
        EnUser user;
        EnConference conference;
        IViewDialout view;
        private String actionMessage = String.Empty;
        private String scheduleId = String.Empty;
        private ResponseCode actionResult;
        /// <summary>
        /// Working copies of the conference participants, built by AddView. The added-participant
        /// filter always reads from this list, so the full set is kept while the view shows a
        /// filtered subset.
        /// </summary>
        private List<ConferenceParticipant> confAddedPartis;


        /// <summary>
        /// scheduleId selects the occurrence of a recurring media-bridge conference whose time
        /// window ValidateDialout checks.
        /// </summary>
        public BlDialout(EnUser user, EnConference conference, string scheduleId)
        {
            this.user = user;
            this.conference = conference;
            this.scheduleId = scheduleId;
        }

        public void AddView(IViewDialout view)
        {
            this.view = view;
            // The selection lists start empty on every AddView, so the dialout methods read only
            // what is selected after the view is attached.
            this.view.SelectedConferenceAddedParticipant = new List<ConferenceParticipant>();
            confAddedPartis = new List<ConferenceParticipant>();
            this.view.SelectedGroups = new List<ConferenceContactGroup>();
            this.view.SelectedContact = new List<ConferenceParticipant>();


            // Initially display all the contact
            if (conference.Participants != null && conference.Participants.Count > 0)
            {
                // Copies are taken so that rewriting the user's DialOutNumber below does not
                // change the participant objects the conference holds.
                conference.Participants.ForEach(x => confAddedPartis.Add(Utility.GetCopyConferenceParticipant(x)));
            }
            if (!String.IsNullOrEmpty(user.Phone))
            {
                // Matches the current user by a dial-out number ending with the user's phone, and
                // by extension. If the user has no extension, the participant must have none
                // either; otherwise the two extensions must be equal. Example: phone "5551234"
                // matches DialOutNumber "+15551234".
                ConferenceParticipant p = confAddedPartis.Find(x => x.DialOutNumber.EndsWith(user.Phone) && ((String.IsNullOrWhiteSpace(user.PhoneExtn))?String.IsNullOrWhiteSpace(x.DialOutExtn): x.DialOutExtn==user.PhoneExtn));
                if (p != null)
                {
                    p.DialOutNumber = Utility.GetSelvabexPhoneNumber(user.Phone, user);
                    // The found entry is removed here and reinserted at index 0 below, so the user
                    // heads the list whether found or newly created.
                    confAddedPartis.Remove(p);
                }
                else
                {
                    // With no match, the user gets a new moderator entry in the local list only;
                    // the conference's own participants are not changed.
                    p = new ConferenceParticipant()
                    {
                        Name = user.Name,
                        DialOutNumber = Utility.GetSelvabexPhoneNumber(user.Phone, user),
                        DialOutExtn = user.PhoneExtn,
                        Phone = user.Phone,
                        PhoneExtn = user.PhoneExtn,
                        Type = ConferenceParticipantType.Moderator
                    };
                }
                confAddedPartis.Insert(0, p);
                // Under this branding the user starts out preselected for dialout.
                if (BrandingSpecific.isMidaTiaBranding())
                {
                    view.SelectedConferenceAddedParticipant.Add(p);
                }
            }

            // New list instances are made, so the Clear calls in the filter methods do not empty
            // user.ConfContactGroups.
            view.AllContacts = new List<ConferenceParticipant>(OsSpecific.GetAllContacts());
            view.Groups = new List<ConferenceContactGroup>(user.ConfContactGroups);
            view.ConfereneAddedParticipant = new List<ConferenceParticipant>(confAddedPartis);
        }

        public void AfterLoadView()
        {

        }

        /// <summary>
        /// Filters device contacts by name or dial-out number, and groups by name, ignoring case
        /// through ToUpper, then asks the view to reload. A blank key restores the full lists.
        /// Nothing happens until a view is attached.
        /// </summary>
        public void AskToFilterContactGroup(String key)
        {
            if (view != null)
            {
                view.AllContacts.Clear();
                view.Groups.Clear();

                if (String.IsNullOrWhiteSpace(key))
                {

                    view.AllContacts.AddRange(OsSpecific.GetAllContacts());
                    view.Groups.AddRange(user.ConfContactGroups);
                }
                else
                {
                    // Example: key "ann" becomes "ANN" and matches a contact named "Joanna".
                    key = key.ToUpper();
                    // The filtered results replace the view lists with new instances instead of
                    // refilling the cleared ones.
                    view.AllContacts = new List<ConferenceParticipant>(
                        OsSpecific.GetAllContacts()
                        .Where(x => x.Name.ToUpper().Contains(key) || x.DialOutNumber.ToUpper().Contains(key))
                        .ToList());

                    view.Groups = new List<ConferenceContactGroup>(
                        user.ConfContactGroups.Where(x => x.Name.ToUpper().Contains(key))
                        .ToList());
                }

                view.ReloadContactGroup();
            }
        }

        /// <summary>
        /// Works like AskToFilterContactGroup for the added-participant list. It starts from
        /// confAddedPartis each time, so a new search is not limited to the previous result.
        /// </summary>
        public void AskToFilterAddedContact(String key)
        {
            if (view != null)
            {
                view.ConfereneAddedParticipant.Clear();
                if (String.IsNullOrWhiteSpace(key))
                {

                    view.ConfereneAddedParticipant.AddRange(confAddedPartis);
                }

                else
                {
                    key = key.ToUpper();
                    view.ConfereneAddedParticipant = new List<ConferenceParticipant>(
                        confAddedPartis.Where(x => x.Name.ToUpper().Contains(key) || x.DialOutNumber.ToUpper().Contains(key))
                        .ToList());
                }
                view.ReloadConferenceAddedParticipant();
            }
        }

        /// <summary>
        /// Copies the current selection, so later changes in the view do not alter the list being
        /// validated and sent.
        /// </summary>
        public void AskToDialoutConferenceParticipant()
        {
            List<ConferenceParticipant> dialoutParticipant = new List<ConferenceParticipant>(view.SelectedConferenceAddedParticipant);
            if (ValidateDialout(dialoutParticipant))
            {
                DialoutParticipants(dialoutParticipant);
            }
        }

        /// <summary>
        /// Merges individually selected contacts with every contact of each selected group. A
        /// contact is skipped when Utility.FindContactInContactList already finds it in the list,
        /// so it is not added a second time.
        /// </summary>
        public void AskToDialoutContactGroup()
        {
            List<ConferenceParticipant> dialoutParticipant = new List<ConferenceParticipant>(view.SelectedContact);
            foreach (ConferenceContactGroup group in view.SelectedGroups)
            {
                foreach (ConferenceParticipant p in group.Contacts)
                {
                    if (Utility.FindContactInContactList(p, dialoutParticipant) == null)
                        dialoutParticipant.Add(p);
                }
            }
            if (ValidateDialout(dialoutParticipant))
            {
                DialoutParticipants(dialoutParticipant);
            }
        }

        /// <summary>
        /// A manually entered participant needs a phone and a name. An email, when given, must pass
        /// Utility.IsValidEmail. A failure sets the result and message and returns without calling
        /// the conference.
        /// </summary>
        public void AskToDialoutSingal(String name, String email, String phone, String extension, Boolean isModrator)
        {
            if (String.IsNullOrWhiteSpace(phone))
            {
                actionMessage = OsSpecific.GetString("MSG_SPECIFY_PARTI_NUM");
                actionResult = ResponseCode.InvalidDataOrArgument;
                return;
            }


            if (String.IsNullOrWhiteSpace(name))
            {
                actionMessage = OsSpecific.GetString("MSG_SPECIFY_PARTI_NAME");
                actionResult = ResponseCode.InvalidDataOrArgument;
                return;
            }



            if (!String.IsNullOrWhiteSpace(email))
            {
                if (!Utility.IsValidEmail(email))
                {
                    actionMessage = OsSpecific.GetString("MSG_SPECIFY_EMAIL");
                    actionResult = ResponseCode.InvalidDataOrArgument;
                    return;
                }
            }
            ConferenceParticipant p = new ConferenceParticipant()
            {
                Name = name,
                Email = email,
                DialOutNumber = phone,
                DialOutExtn = extension,
                Type = isModrator ? ConferenceParticipantType.Moderator : ConferenceParticipantType.Participant
            };


            // A one-entry list sends the manual participant through the same validation and
            // dialout path as the list-based methods.
            List<ConferenceParticipant> dialoutParticipant = new List<ConferenceParticipant>() { p };

            if (ValidateDialout(dialoutParticipant))
            {
                DialoutParticipants(dialoutParticipant);
            }

        }

        /// <summary>
        /// Shows the stored message in both cases. Returns true only when the last stored result is
        /// Ok.
        /// </summary>
        public Boolean AfterDialout()
        {
            if (actionResult == ResponseCode.Ok)
            {
                view.ShowMessage(actionMessage);
                return true;
            }
            else
            {
                view.ShowMessage(actionMessage);
            }

            return false;

        }

        /// <summary>
        /// Sends the list through conference.Dialout and maps the response code to a localized
        /// message. Codes not listed get a generic failure text with the code's name appended.
        /// </summary>
        private void DialoutParticipants(List<ConferenceParticipant> participant)
        {
            actionResult = conference.Dialout(participant);
            switch (actionResult)
            {
                case ResponseCode.Ok:
                    actionMessage = OsSpecific.GetString("MSG_GROUP_DIALOUT_CLEAR");

                    break;
                case ResponseCode.AuthorizationError:
                    actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
                    break;
                case ResponseCode.ConferenceScheduledForLaterTime:
                    actionMessage = OsSpecific.GetString("MSG_GROUP_DIALOUT_NOT_SCHEDULE_FOR_THIS_TIME");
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
                    actionMessage = OsSpecific.GetString("MSG_GROUP_DIALOUT_FAILED") + actionResult.ToString();
                    break;
            }
        }

        /// <summary>
        /// Checks, in order: the list is not empty; dialout is enabled for both the conference and
        /// the user's configuration; and, for media-bridge rooms only, the time window. Each
        /// failure sets InvalidDataOrArgument with its own message.
        /// </summary>
        private Boolean ValidateDialout(List<ConferenceParticipant> dialoutParticipant)
        {
            if (dialoutParticipant == null || dialoutParticipant.Count == 0)
            {
                actionResult = ResponseCode.InvalidDataOrArgument;
                actionMessage = OsSpecific.GetString("MSG_NO_PARTI_FOR_DIALOUT");
                return false;
            }

            if (!conference.Settings.Dialout || !user.ConferenceConfiguration.Dialout)
            {
                actionResult = ResponseCode.InvalidDataOrArgument;
                actionMessage = OsSpecific.GetString("MSG_DIALOUT_NOT_ALLOWED");
                return false;
            }

            if (conference.RoomType == ConferenceRoomType.MediaBridge)
            {
                // A recurring conference is checked against the occurrence matching scheduleId,
                // not against the conference's own start time.
                if (conference.Recurring)
                {
                    ConferenceSchedule schedule = conference.Schedules
                        .Find(delegate(ConferenceSchedule obj) { return obj.Id == scheduleId; });

                    // Rejects dialout more than 10 minutes before the start. Example: start 14:30
                    // and now 14:15 gives 15 minutes, so it is rejected; at 14:21 it gives 9
                    // minutes and passes.
                    if (schedule.StartTime.Subtract(DateTime.Now).TotalMinutes > 10)
                    {

                        actionResult = ResponseCode.InvalidDataOrArgument;
                        actionMessage = OsSpecific.GetString("MSG_GROUP_DIALOUT_NOT_SCHEDULE_FOR_THIS_TIME");
                        return false;
                    }

                    // Rejects dialout once start plus duration has passed. For example, a 14:30
                    // start with duration 60 closes at 15:30.
                    if (schedule.StartTime.AddMinutes(schedule.Duration) < DateTime.Now)
                    {

                        actionResult = ResponseCode.InvalidDataOrArgument;
                        actionMessage = OsSpecific.GetString("MSG_DIALOUT_FAIL_CONF_PAST_TIME");
                        return false;
                    }

                }
                else
                {
                    // The same window applies, using the conference's own StartTime and Duration.
                    if (conference.StartTime.Subtract(DateTime.Now).TotalMinutes > 10)
                    {

                        actionResult = ResponseCode.InvalidDataOrArgument;
                        actionMessage = OsSpecific.GetString("MSG_GROUP_DIALOUT_NOT_SCHEDULE_FOR_THIS_TIME");
                        return false;
                    }

                    if (conference.StartTime.AddMinutes(conference.Duration) < DateTime.Now)
                    {

                        actionResult = ResponseCode.InvalidDataOrArgument;
                        actionMessage = OsSpecific.GetString("MSG_DIALOUT_FAIL_CONF_PAST_TIME");
                        return false;
                    }
                }




            }
            return true;
        }
    }
}
