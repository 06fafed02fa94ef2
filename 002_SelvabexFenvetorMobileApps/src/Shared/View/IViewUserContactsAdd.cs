/*
 * Offers phone contacts for adding, a string-keyed status map, and callbacks for errors, messages,
 * reload, a single added contact and closing.
 */
using System.Collections.Generic;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewUserContactsAdd
	{

		List<ConferenceParticipant> PhoneContacts{ get; set; }

		/// <summary>
		/// Each string key maps to a ConferenceParticipant, held apart from the PhoneContacts list.
		/// </summary>
		Dictionary<string, ConferenceParticipant> PhoneContactStatus{ get; set; }

		void ShowError(string ErrorMessage);

		void ShowMessage(string message);

		void ReloadView ();

		void SingleContactAdded ();

		void CloseView();
	}
}
