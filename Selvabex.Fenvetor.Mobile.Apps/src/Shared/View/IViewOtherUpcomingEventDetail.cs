/*
 * Contract for an event-detail screen that exposes a phone number, a conference PIN and a note,
 * and can dial a number and show an error.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewOtherUpcomingEventDetail
    {
        string PhoneNumber { get; set; }
        string ConferencePin { get; set; }
        string Note { get; set; }
        string DialNumber(string number);
        void ShowError(string error);
    }
}
