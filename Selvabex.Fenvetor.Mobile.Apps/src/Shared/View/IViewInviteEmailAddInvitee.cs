/*
 * Full and selected ConferenceParticipant lists, with reload and error callbacks.
 */
using System.Collections.Generic;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewInviteEmailAddInvitee
	{
		List<ConferenceParticipant> AllContacts {
			get;
			set;
		}

		List<ConferenceParticipant> SelectedContacts {
			get;
			set;
		}

		void ReloadContacts();

		void ShowError(string error);
	}
}
