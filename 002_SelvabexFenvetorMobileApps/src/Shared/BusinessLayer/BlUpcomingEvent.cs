/*
 * Drives an upcoming-events screen and its two detail screens. It reads device calendar events in
 * date windows, drops events that have already ended, and sorts the rest into conference events
 * and ordinary events on the main view. For a conference event it fetches the dial-in number list
 * by PIN and caches it, then fills, filters and dials from that list. For other events it loads,
 * saves and dials a phone number and PIN entered by the user. AddView must run first, because
 * every other method reads the main view's SelectedEvent or lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;



namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    public class BlUpcomingEvent
    {
        IViewUpcomingEvent view;
        EnUser user;
        IViewOwnUpcomingEventDetail ownEventDetailView;
        IViewOtherUpcomingEventDetail otherEventDetailView;
        /// <summary>
        /// Cache of number lists keyed by conference PIN. It is filled only by a successful fetch
        /// in AskToShowOwnUpcomingViewDetail and entries are never removed, so each PIN is fetched
        /// at most once for the life of this object.
        /// </summary>
        Dictionary<string, ConferenceNumberList> NumberLists = new Dictionary<string, ConferenceNumberList>();
        /// <summary>
        /// Status and message handed from AskToShowOwnUpcomingViewDetail to
        /// AfterAskToShowOwnUpcomingViewDetail. They keep their values between calls until the next
        /// Ask call overwrites them.
        /// </summary>
        ResponseCode actionResult = ResponseCode.NotEvaluatedYet;
        string actionMessage = "";


        /// <summary>
        /// End of the last date window requested from the calendar. MinValue means no window has
        /// been loaded yet.
        /// </summary>
        DateTime eventLoadedDate = DateTime.MinValue;
        public BlUpcomingEvent(EnUser user)
        {
            this.user = user;
        }

        public void AddView(IViewUpcomingEvent view)
        {
            this.view = view;
            // Both lists start empty because GetMore only appends to them.
            view.CalenderEvents = new List<CalendarEvent>();
            view.ConferenceEvents = new List<CalendarEvent>();
            GetMore();
        }




        /// <summary>
        /// Loads the next date window of calendar events, appends them to the view's lists, updates
        /// the loaded-days counter and redraws the table. Each call moves the window forward, even
        /// when the calendar read reports an error.
        /// </summary>
        public void GetMore()
        {
			DateTime dateFrom,dateTo;

			// First window example: if today is 10 March, it runs from 10 March 00:00:00 to 9
			// April 23:59:59, and that end time becomes eventLoadedDate.
			if(eventLoadedDate == DateTime.MinValue){
				dateFrom = new DateTime(DateTime.Now.Year,DateTime.Now.Month,DateTime.Now.Day,0,0,0);
				dateTo = dateFrom.AddDays(30);
				eventLoadedDate = dateTo = new DateTime(dateTo.Year,dateTo.Month,dateTo.Day,23,59,59);

			}else{
				// Later window example: if eventLoadedDate is 9 April 23:59:59, the window runs
				// from 10 April 00:00:00 to 8 May 23:59:59. The end keeps the 23:59:59 time
				// because AddDays keeps the time of day.
				dateFrom = new DateTime(eventLoadedDate.Year,eventLoadedDate.Month,eventLoadedDate.Day,0,0,0);
				//since time range last event time , need to add one more day
				dateFrom = dateFrom.AddDays(1);
				eventLoadedDate = dateTo = eventLoadedDate.AddDays(29);
			}

            string error = string.Empty;
            // The error comes back through the out parameter. A null list is skipped, but the
            // error is still checked below.
            List<CalendarEvent> calendarEvents = OsSpecific.GetCalendarEvents(dateFrom,dateTo,out error);
            if (calendarEvents != null)
                foreach (CalendarEvent calendarEvent in calendarEvents)
                {

                    //skip events that have already ended
                    if (calendarEvent.EndTime < DateTime.Now)
                        continue;


                    // Conference events and ordinary events go into separate lists, so the table
                    // can show them apart.
                    if (calendarEvent.IsConferencingEvent())
                    {
                        view.ConferenceEvents.Add(calendarEvent);
                    }
                    else
                    {
                        view.CalenderEvents.Add(calendarEvent);
                    }
                }
            // On error the loaded-days counter drops to 0, yet eventLoadedDate has already moved
            // forward, so the next call asks for the window after this one.
            if (string.IsNullOrWhiteSpace(error) == false && error.Length > 0)
            {                
                view.ShowError(error);
                view.EventLoadedDays = 0;
            }
            else
                view.EventLoadedDays += 30;

            view.ReloadTable();
        }


        /// <summary>
        /// This must run before AfterAskToShowOwnUpcomingViewDetail, which only reads the actionResult and
        /// actionMessage set here.
        /// </summary>
        public void AskToShowOwnUpcomingViewDetail()
        {
            if (view.SelectedEvent.IsConferencingEvent())
            {

                // A PIN that is already cached counts as success with no new fetch. actionMessage
                // is left as it was, because the After step does not read it on success.
                if (NumberLists.ContainsKey(view.SelectedEvent.ConferencePin))
                {
                    actionResult = ResponseCode.Success;
                    return;
                }

                // actionResult is an out parameter here and becomes the status that
                // AfterAskToShowOwnUpcomingViewDetail reads.
                ConferenceNumberList numberList = user.GetConferenceNumberListByPin(view.SelectedEvent.ConferencePin, out actionResult);
                if (actionResult == ResponseCode.Success)
                {
                    NumberLists.Add(view.SelectedEvent.ConferencePin, numberList);
                    return;
                }
                // Maps each failure status to a localized message. Any status other than the two
                // listed gets the generic select-event message.
                switch (actionResult)
                {
                    case ResponseCode.InvalidAuthid:
                        actionMessage = OsSpecific.GetString("MSG_INVALID_AUTH_ID");
                        break;
                    case ResponseCode.InvalidConfPin:
                        actionMessage = OsSpecific.GetString("MSG_CONF_NOT_FOUND");
                        break;
                    default:
                        actionMessage = OsSpecific.GetString("MSG_SEL_COR_CALENDER_EVENT");
                        break;
                }
                return;
            }
            // A non-conference event never reaches Success, so the After step shows the
            // select-event message.
            actionResult = ResponseCode.NotEvaluatedYet;
            actionMessage = OsSpecific.GetString("MSG_SEL_COR_CALENDER_EVENT");

        }




        public void AfterAskToShowOwnUpcomingViewDetail()
        {
            if (actionResult == ResponseCode.Success)
            {
                view.ShowOwnUpcomingViewDetail();
            }
            else
            {
                view.ShowError(actionMessage);
            }
        }


        public void AddViewOwnUpcomingEventDetail(IViewOwnUpcomingEventDetail ownEventDetailView)
        {
            this.ownEventDetailView = ownEventDetailView;
            // Each pair holds a dial-in number and its description, and the list is replaced on
            // each registration.
            ownEventDetailView.NumberListDetail = new List<KeyValuePair<string, string>>();
            // The numbers are shown only if the PIN is already cached, which is done by
            // AskToShowOwnUpcomingViewDetail. Otherwise the list stays empty.
            if (view.SelectedEvent != null && NumberLists.ContainsKey(view.SelectedEvent.ConferencePin) && NumberLists[view.SelectedEvent.ConferencePin].Numbers != null)
            {
                foreach (ConferenceNumber number in NumberLists[view.SelectedEvent.ConferencePin].Numbers)
                {
                    ownEventDetailView.NumberListDetail.Add(new KeyValuePair<string, string>(number.Number, number.Description));
                }
            }

        }

        /// <summary>
        /// Rebuilds the own-event number list from the cached numbers for the selected PIN, keeping
        /// only those that match the search text. It needs AddViewOwnUpcomingEventDetail to have
        /// run first. An empty search text matches every number and restores the full list.
        /// </summary>
        public void SearchNumberList(string searchText)
        {
            if (view.SelectedEvent != null && NumberLists.ContainsKey(view.SelectedEvent.ConferencePin) && NumberLists[view.SelectedEvent.ConferencePin].Numbers != null)
            {
                ownEventDetailView.NumberListDetail.Clear();
                foreach (ConferenceNumber number in NumberLists[view.SelectedEvent.ConferencePin].Numbers)
                {
                    // The number is matched as a case-sensitive substring. The description is
                    // matched without regard to case, because both sides are upper-cased.
                    if (number.Number.Contains(searchText) || number.Description.ToUpper().Contains(searchText.ToUpper()))
                        ownEventDetailView.NumberListDetail.Add(new KeyValuePair<string, string>(number.Number, number.Description));
                }
                ownEventDetailView.ReloadView();
            }


        }

        public void AskToShowOtherUpcomingDetailsView()
        {
            // Opens the detail view with no check on the selected event. The event is checked
            // later in AddViewOtherUpcomingEventDetail.
            view.ShowOtherUpcomingViewDetail();
        }


        public void AddViewOtherUpcomingEventDetail(IViewOtherUpcomingEventDetail otherEventDetailView)
        {
            this.otherEventDetailView = otherEventDetailView;
            // The fields are filled only for a non-conference event. For a conference event the
            // view keeps whatever values it already had.
            if (view.SelectedEvent != null && view.SelectedEvent.IsConferencingEvent() == false)
            {

                otherEventDetailView.Note = string.IsNullOrWhiteSpace(view.SelectedEvent.Note) ? OsSpecific.GetString("MSG_NO_INFO_AVAIABLE") : view.SelectedEvent.Note;

                // This reads back the record stored by SaveCalenderEventExtraInfo under the same
                // event Id. When no record exists, the phone and PIN on the view are left
                // unchanged.
                CalendarEventExtraInfo calendarEventExtraInfo = user.GetCalendarEventExtraInfo(view.SelectedEvent.Id);
                if (calendarEventExtraInfo != null)
                {
                    otherEventDetailView.PhoneNumber = calendarEventExtraInfo.Phone;
                    otherEventDetailView.ConferencePin = calendarEventExtraInfo.Pin;

                }

            }

        }

        string DialNumber(string number, string pin)
        {
            string error = string.Empty;

            return error;
        }


        /// <summary>
        /// Dials the chosen number for the selected conference event. It does nothing unless an
        /// own-event detail view is registered.
        /// </summary>
        public void JoinConference(string phone)
        {
            if (ownEventDetailView != null)
            {
                string phoneWithOnlyNumber = string.Empty;


                // The phone string must not be empty, because its first character is read before
                // any check.
                string phoneFirstChar = phone.Substring(0, 1);

                foreach (Char ch in phone)
                {

                    // char.IsNumber keeps every Unicode numeric character, not only ASCII 0-9. All
                    // spaces, brackets and dashes are dropped.
                    if (char.IsNumber(ch))
                        phoneWithOnlyNumber += ch.ToString();
                }

                if (phoneFirstChar == "+")
                    phone = "+" + phoneWithOnlyNumber;
                else
                    phone = phoneWithOnlyNumber;

                // Example: the phone "+1 (555) 010-2030" with PIN 123456 gives the dial string
                // "+15550102030,,123456#". A non-empty string returned by the view means the dial
                // failed.
                string error = ownEventDetailView.DialNumber(phone + ",," + view.SelectedEvent.ConferencePin + "#");
                if (error.Length > 0)
                {
                    ownEventDetailView.ShowError(error);
                }
            }
        }

        /// <summary>
        /// Dials the phone and PIN typed on the other-event view. Unlike the overload above, the
        /// phone is passed through without being stripped.
        /// </summary>
        public void JoinConference()
        {
            if (otherEventDetailView != null)
            {
                if (string.IsNullOrWhiteSpace(otherEventDetailView.PhoneNumber))
                {
                    otherEventDetailView.ShowError(OsSpecific.GetString("MSG_SPECIFY_CONF_NUM"));
                    return;
                }
                if (string.IsNullOrWhiteSpace(otherEventDetailView.ConferencePin))
                {
                    otherEventDetailView.ShowError(OsSpecific.GetString("MSG_SPECIFY_CONF_PIN"));
                    return;
                }
                // The trailing # is written back to the view's field, so the user sees the change
                // and a repeat call does not add a second #.
                if (otherEventDetailView.ConferencePin.EndsWith("#") == false)
                    otherEventDetailView.ConferencePin += "#";
                string error = otherEventDetailView.DialNumber(otherEventDetailView.PhoneNumber + ",," + otherEventDetailView.ConferencePin);
                if (error.Length > 0)
                {
                    otherEventDetailView.ShowError(error);
                }
            }
        }


        /// <summary>
        /// Checks the phone and PIN in the same way as JoinConference, then stores them for the
        /// selected event so that AddViewOtherUpcomingEventDetail can show them later.
        /// </summary>
        public void SaveCalenderEventExtraInfo()
        {
            if (otherEventDetailView != null)
            {
                if (string.IsNullOrWhiteSpace(otherEventDetailView.PhoneNumber))
                {
                    otherEventDetailView.ShowError(OsSpecific.GetString("MSG_SPECIFY_CONF_NUM"));
                    return;
                }
                if (string.IsNullOrWhiteSpace(otherEventDetailView.ConferencePin))
                {
                    otherEventDetailView.ShowError(OsSpecific.GetString("MSG_SPECIFY_CONF_PIN"));
                    return;
                }
                if (otherEventDetailView.ConferencePin.EndsWith("#") == false)
                    otherEventDetailView.ConferencePin += "#";

                // The record is keyed by the calendar event Id and also carries the event's end
                // time alongside the phone and PIN.
                CalendarEventExtraInfo calendarEventExtraInfo = new CalendarEventExtraInfo();
                calendarEventExtraInfo.CalenderEventId = view.SelectedEvent.Id;
                calendarEventExtraInfo.EndDateTime = view.SelectedEvent.EndTime;
                calendarEventExtraInfo.Phone = otherEventDetailView.PhoneNumber;
                calendarEventExtraInfo.Pin = otherEventDetailView.ConferencePin;

                // Both the success and the failure message go through ShowError, which serves as
                // the only message channel on this view.
                if (user.AddCalendarEventExtraInfo(calendarEventExtraInfo))
                {
                    otherEventDetailView.ShowError(OsSpecific.GetString("MSG_CAL_EXTRA_INFO_SAVED"));
                }
                else
                {
                    otherEventDetailView.ShowError(OsSpecific.GetString("MSG_SAVED_FAILED"));
                }


            }

        }

        /// <summary>
        /// Only conference events open the DTMF profile view, and each call builds a new
        /// BlDtmfProfile for the selected PIN.
        /// </summary>
        public void AskToShowDtmfProfileView()
        {
            if (view.SelectedEvent.IsConferencingEvent() == true)
                view.ShowDtmfProfileView(new BlDtmfProfile(user, view.SelectedEvent.ConferencePin));
        }
    }
}
