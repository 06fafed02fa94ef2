/*
 * Contract for adding or editing a conference contact group. It holds the group being edited,
 * reloads the group's contacts, shows errors and messages, closes, and opens an address book that
 * is given the BlUserContactsGroups.
 */
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
    public interface IViewUserConferenceGroupAddEdit
    {
        ConferenceContactGroup UserGroup { get; set; }
        void ReloadGroupContacts();
        void ShowError(string error);
        void ShowMessage(string message);
        void CloseView();
        void ShowAddressBookView(BlUserContactsGroups blUserContactsGroups);
    }
}
