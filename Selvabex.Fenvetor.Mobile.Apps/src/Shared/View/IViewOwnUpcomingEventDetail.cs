/*
 * Contract for an event-detail screen that holds a list of string key/value pairs, redraws on
 * request, dials numbers and shows errors.
 */
using System.Collections.Generic;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewOwnUpcomingEventDetail
    {
        /// <summary>
        /// A list of pairs keeps its insertion order and, unlike a dictionary, allows the same key
        /// to appear more than once.
        /// </summary>
        List<KeyValuePair<string, string>> NumberListDetail { get; set; }
        void ReloadView();
        string DialNumber(string number);
        void ShowError(string error);
    }
}
