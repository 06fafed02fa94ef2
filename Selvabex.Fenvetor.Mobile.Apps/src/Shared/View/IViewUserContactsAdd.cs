/*
 * Contract for adding contacts from the phone. It holds the list of phone contacts and a status
 * map for each contact, and declares reload, message display and close.
 */
using System.Collections.Generic;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewUserContactsAdd
    {
        List<ConferenceParticipant> PhoneContacts { get; set; }

        /// <summary>
        /// The map is keyed by string, so each key maps to at most one participant.
        /// </summary>
        Dictionary<string, ConferenceParticipant> PhoneContactStatus { get; set; }
        void ShowError(string ErrorMessage);
        void ShowMessage(string message);
        void ReloadView();
        void SingleContactAdded();
        void CloseView();

    }
}
