/*
 * Edits one ConferenceContactGroup; ShowAddressBookView hands a BlUserContactsGroups to the
 * address-book screen, and ReloadGroupContacts refreshes its members.
 */
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewUserConferenceGroupAddEdit
	{
		ConferenceContactGroup UserGroup{ get; set; }

		void ReloadGroupContacts ();

		void ShowError(string error );

		void ShowMessage(string message);

		void CloseView();

		void ShowAddressBookView (BlUserContactsGroups blUserContactsGroups);
	}
}
