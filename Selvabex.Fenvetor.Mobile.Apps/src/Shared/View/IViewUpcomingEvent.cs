/*
 * Contract for an upcoming-events list. It keeps conference events and calendar events in separate
 * lists and tracks the selected event and how many days have been loaded. It also declares table
 * reload, detail navigation and error display.
 */
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewUpcomingEvent
    {
        List<CalendarEvent> ConferenceEvents { get; set; }
        List<CalendarEvent> CalenderEvents { get; set; }
        int EventLoadedDays { get; set; }
        CalendarEvent SelectedEvent { get; set; }
        void ReloadTable();
        /// <summary>
        /// Neither detail call takes an argument, so the event each one concerns has to come from
        /// view state such as SelectedEvent.
        /// </summary>
        void ShowOwnUpcomingViewDetail();
        void ShowOtherUpcomingViewDetail();
        void ShowDtmfProfileView(BlDtmfProfile blDtmfProfile);
        void ShowError(string error);
    }
}
