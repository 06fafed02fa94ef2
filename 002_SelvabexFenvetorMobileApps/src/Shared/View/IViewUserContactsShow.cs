/*
 * A ConferenceParticipant list with a FilterKey string and PhoneContactSynced flag; the edit and
 * add screens both receive a BlUserContact instance.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewUserContactsShow
	{
		List<ConferenceParticipant> Contacts{ get; set; }

		string FilterKey{ get; set; }

		Boolean PhoneContactSynced {get; set;}

		void ShowMessage (string message);

		void ReloadView ();

		void ShowEditContactView (BlUserContact bl);

		void ShowAddContactView (BlUserContact bl);
	}
}
