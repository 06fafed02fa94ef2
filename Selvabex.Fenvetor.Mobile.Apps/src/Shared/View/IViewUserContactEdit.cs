/*
 * Contract for editing one ConferenceParticipant contact, with error and message display and a
 * close call.
 */
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewUserContactEdit
    {
        ConferenceParticipant Contact { get; set; }
        void ShowError(string message);
        void ShowMessage(string message);
        void CloseView();
    }
}
