/*
 * Drives the upcoming-events screens: it loads device calendar events in successive date windows,
 * splits them into conferencing and other events, and backs the detail view for each kind. Opening
 * a conferencing event takes two calls: AskToShowOwnUpcomingViewDetail fetches and caches the
 * conference number list by PIN, then AfterAskToShowOwnUpcomingViewDetail opens the detail view or
 * shows the stored message. The detail views are attached later through their own AddView methods
 * and read view.SelectedEvent and the cache, so the main view must be attached first. Joining
 * builds a dial string of number, two commas, PIN and "#", and the detail view does the dialing.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    using System;
    using System.Collections.Generic;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;

    using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;

    public class BlUpcomingEvent
    {
        #region Private Members

        private IViewUpcomingEvent view;
        private EnUser user;
        private IViewOwnUpcomingEventDetail ownEventDetailView;
        private IViewOtherUpcomingEventDetail otherEventDetailView;

        /// <summary>
        /// Cache of number lists keyed by conference PIN; an entry is added only after an Ok
        /// response and is reused by the detail view and by search.
        /// </summary>
        private Dictionary<string, ConferenceNumberList> NumberLists = new Dictionary<string, ConferenceNumberList>();

        /// <summary>
        /// These two carry the outcome from AskToShowOwnUpcomingViewDetail to
        /// AfterAskToShowOwnUpcomingViewDetail.
        /// </summary>
        private ResponseCode actionResult = ResponseCode.NoResponse;
        private string actionMessage = string.Empty;

        /// <summary>
        /// MinValue means no window has been loaded yet; after that it holds the end of the latest
        /// window, which the next GetMore continues from.
        /// </summary>
        private DateTime eventLoadedDate = DateTime.MinValue;
        #endregion
        #region Constructors

        public BlUpcomingEvent(EnUser user)
        {
            this.user = user;
        }
        #endregion

        #region Public Methods

        public void AddView(IViewUpcomingEvent view)
        {
            this.view = view;

            // Attaching a view resets both lists and loads the first window straight away, so the
            // calendar is queried as soon as the view is attached.
            this.view.CalenderEvents = new List<CalendarEvent>();
            this.view.ConferenceEvents = new List<CalendarEvent>();

            this.GetMore();
        }

        /// <summary>
        /// Loads the next window of events and appends them. The first call covers today at
        /// midnight to the end of the day 30 days later. For example, a first call on the 1st covers
        /// the 1st 00:00 to the 31st 23:59:59 and records that end. The next call then starts on the
        /// 32nd day at 00:00 and ends 29 days after that recorded end.
        /// </summary>
        public void GetMore()
        {
            var startTime = DateTime.MinValue;
            var endTime = DateTime.MinValue;

            if (this.eventLoadedDate == DateTime.MinValue)
            {
                startTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 00, 00, 00);
                endTime = startTime.AddDays(30);
                this.eventLoadedDate = endTime = new DateTime(endTime.Year, endTime.Month, endTime.Day, 23, 59, 59);
            }
            else
            {
                startTime = new DateTime(this.eventLoadedDate.Year, this.eventLoadedDate.Month, this.eventLoadedDate.Day, 00, 00, 00);
                startTime = startTime.AddDays(1);
                this.eventLoadedDate = endTime = this.eventLoadedDate.AddDays(29);
            }

            string eventLoadError = string.Empty;
            var res = OsSpecific.GetCalendarEvents(startTime, endTime, out eventLoadError);
            if (res != null)
            {
                foreach (var item in res)
                {
                    // Events that have already ended are dropped, including ones earlier today,
                    // while events still in progress are kept.
                    if (item.EndTime < DateTime.Now)
                    {
                        continue;
                    }

                    if (item.IsConferencingEvent())
                    {
                        this.view.ConferenceEvents.Add(item);
                    }
                    else
                    {
                        this.view.CalenderEvents.Add(item);
                    }
                }
            }

            // Any events returned are already appended above even when an error text also comes
            // back.
            if (!string.IsNullOrWhiteSpace(eventLoadError) && eventLoadError.Length > 0)
            {
                this.view.ShowError(eventLoadError);
                // An error resets the day counter to 0; each call without an error adds 30, so two
                // clean calls give 60.
                this.view.EventLoadedDays = 0;
            }
            else
            {
                this.view.EventLoadedDays = this.view.EventLoadedDays + 30;
            }

            this.view.ReloadTable();
        }

        /// <summary>
        /// First half of a two-step action. It only sets actionResult and actionMessage;
        /// AfterAskToShowOwnUpcomingViewDetail acts on them. A PIN already in the cache counts as success
        /// without a new request.
        /// </summary>
        public void AskToShowOwnUpcomingViewDetail()
        {
            if (this.view.SelectedEvent.IsConferencingEvent())
            {
                // A PIN already cached skips the request entirely.
                if (!this.NumberLists.ContainsKey(this.view.SelectedEvent.ConferencePin))
                {
                    var numberList = this.user.GetConferenceNumberListByPin(this.view.SelectedEvent.ConferencePin, out this.actionResult);
                    if (this.actionResult == ResponseCode.Ok)
                    {
                        this.NumberLists.Add(this.view.SelectedEvent.ConferencePin, numberList);
                    }
                    else
                    {
                        // Only authentication and not-found failures get their own message; every
                        // other code falls back to the generic event-selection message.
                        switch (this.actionResult)
                        {
                            case ResponseCode.AuthenticationError:
                                {
                                    this.actionMessage = OsSpecific.GetString("MSG_INVALID_AUTH_ID");
                                    break;
                                }
                            case ResponseCode.ConfNotFound:
                                {
                                    this.actionMessage = OsSpecific.GetString("MSG_CONF_NOT_FOUND");
                                    break;
                                }
                            default:
                                {
                                    this.actionMessage = OsSpecific.GetString("MSG_SEL_COR_CALENDER_EVENT");
                                    break;
                                }
                        }
                    }
                }
                else
                {
                    this.actionResult = ResponseCode.Ok;
                }
            }
            else
            {
                // Selecting an event that is not a conference fails with InvalidDataOrArgument,
                // and the After step then shows the selection message.
                this.actionResult = ResponseCode.InvalidDataOrArgument;
                this.actionMessage = OsSpecific.GetString("MSG_SEL_COR_CALENDER_EVENT");
            }
        }

        public void AfterAskToShowOwnUpcomingViewDetail()
        {
            if (this.actionResult == ResponseCode.Ok)
            {
                this.view.ShowOwnUpcomingViewDetail();
            }
            else
            {
                this.view.ShowError(this.actionMessage);
            }
        }

        public void AddViewOwnUpcomingEventDetail(IViewOwnUpcomingEventDetail ownEventDetailView)
        {
            this.ownEventDetailView = ownEventDetailView;
            // The list is replaced on every attach and stays empty when the selected PIN has no
            // cache entry.
            ownEventDetailView.NumberListDetail = new List<KeyValuePair<string, string>>();

            if (this.view.SelectedEvent != null
                && this.NumberLists.ContainsKey(this.view.SelectedEvent.ConferencePin)
                && this.NumberLists[this.view.SelectedEvent.ConferencePin].Numbers != null)
            {
                foreach (var item in this.NumberLists[this.view.SelectedEvent.ConferencePin].Numbers)
                {
                    // Each entry pairs the number as key with its description as value, the same
                    // shape SearchNumberList rebuilds.
                    ownEventDetailView.NumberListDetail.Add(new KeyValuePair<string, string>(item.Number, item.Description));
                }
            }
        }

        /// <summary>
        /// Number match is case-sensitive substring; description match ignores case via ToUpper. An
        /// empty search text matches every entry. Requires AddViewOwnUpcomingEventDetail to have run
        /// first, since ownEventDetailView is used directly.
        /// </summary>
        public void SearchNumberList(string searchText)
        {
            if (this.view.SelectedEvent != null && this.NumberLists.ContainsKey(this.view.SelectedEvent.ConferencePin) && this.NumberLists[this.view.SelectedEvent.ConferencePin].Numbers != null)
            {
                // Cleared before refilling so repeated searches do not add up; with no cache entry
                // the list and view are left as they were.
                this.ownEventDetailView.NumberListDetail.Clear();
                foreach (var item in this.NumberLists[this.view.SelectedEvent.ConferencePin].Numbers)
                {
                    if (item.Number.Contains(searchText) || item.Description.ToUpper().Contains(searchText.ToUpper()))
                    {
                        this.ownEventDetailView.NumberListDetail.Add(new KeyValuePair<string, string>(item.Number, item.Description));
                    }
                }

                this.ownEventDetailView.ReloadView();
            }
        }

        public void AskToShowOtherUpcomingDetailsView()
        {
            this.view.ShowOtherUpcomingViewDetail();
        }

        public void AddViewOtherUpcomingEventDetail(IViewOtherUpcomingEventDetail otherEventDetailView)
        {
            this.otherEventDetailView = otherEventDetailView;
            // Only non-conferencing events get a note, and a blank note falls back to the event's
            // conference name.
            if (this.view.SelectedEvent != null && !this.view.SelectedEvent.IsConferencingEvent())
            {
                otherEventDetailView.Note = string.IsNullOrWhiteSpace(this.view.SelectedEvent.Note) ? this.view.SelectedEvent.ConferenceName : this.view.SelectedEvent.Note;
            }
        }

        private String DialNumber(String number, String pin)
        {
            return string.Empty;
        }

        /// <summary>
        /// Does nothing until the own-event detail view is attached; the PIN comes from the
        /// selected event, not from the caller.
        /// </summary>
        public void JoinConference(string phone)
        {
            if (this.ownEventDetailView != null)
            {
                var newphone = string.Empty;
                // Substring(0, 1) needs at least one character in phone.
                var firstLetter = phone.Substring(0, 1);

                // Keeps only digit characters, dropping spaces, brackets and dashes.
                foreach (var item in phone)
                {
                    if (char.IsNumber(item))
                    {
                        newphone += item;
                    }
                }

                // A leading plus survives the cleanup: "+1 (23) 45" becomes "+12345", while "(23)
                // 45" becomes "2345".
                if (firstLetter == "+")
                {
                    phone = "+" + newphone;
                }
                else 
                {
                    phone = newphone;
                }
                
                // With PIN 6789 the string is "+12345,,6789#", where the commas act as dialing
                // pauses. DialNumber returns error text, and an empty string means success.
                var result = this.ownEventDetailView.DialNumber(phone + ",," + this.view.SelectedEvent.ConferencePin + "#");
                if (result.Length > 0)
                {
                    this.ownEventDetailView.ShowError(result);
                }
            }
        }

        public void JoinConference()
        {
            if (this.otherEventDetailView != null)
            {
                // The phone number is checked before the PIN, so when both are blank only the
                // number message shows.
                if (string.IsNullOrWhiteSpace(this.otherEventDetailView.PhoneNumber))
                {
                    otherEventDetailView.ShowError(OsSpecific.GetString("MSG_SPECIFY_CONF_NUM"));
                    return;
                }

                if (string.IsNullOrWhiteSpace(otherEventDetailView.ConferencePin))
                {
                    otherEventDetailView.ShowError(OsSpecific.GetString("MSG_SPECIFY_CONF_PIN"));
                    return;
                }

                // Appends "#" to the view's own PIN field, so "6789" becomes "6789#" there as
                // well; a PIN already ending in "#" is left as it is.
                if (!this.otherEventDetailView.ConferencePin.EndsWith("#"))
                {
                    this.otherEventDetailView.ConferencePin += "#";
                }

                var result = this.otherEventDetailView.DialNumber(this.otherEventDetailView.PhoneNumber + ",," + this.otherEventDetailView.ConferencePin);
                if (result.Length > 0)
                {
                    this.otherEventDetailView.ShowError(result);
                }
            }
        }


        /// <summary>
        /// Only conferencing events open the DTMF screen, and the profile logic is built in user
        /// mode, so only the participant profile is loaded.
        /// </summary>
        public void AskToShowDtmfProfileView() {
            if (this.view.SelectedEvent.IsConferencingEvent())
            {
                this.view.ShowDtmfProfileView(new BlDtmfProfile(this.user, this.view.SelectedEvent.ConferencePin));
            }
        }
        #endregion
    }
}
