/*
 * Contract for a contact list screen. It holds the contacts, a filter key and a phone-sync flag,
 * shows messages and reloads, and opens edit or add screens that receive a BlUserContact.
 */
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewUserContactsShow
    {
        List<ConferenceParticipant> Contacts { get; set; }
        string FilterKey { get; set; }
        bool PhoneContactSynced { get; set; }

        void ShowMessage(string message);

        void ReloadView();
        void ShowEditContactView(BlUserContact bl);
        void ShowAddContactView(BlUserContact bl);
    }
}
