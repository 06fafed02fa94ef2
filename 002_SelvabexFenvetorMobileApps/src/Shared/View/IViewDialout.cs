/*
 * Contract for a screen that business code reads and writes through six ConferenceParticipant and
 * ConferenceContactGroup lists, and asks to reload, show a message or close. Each full list
 * (contacts, groups, added participants) is paired with a selection list of the same element type.
 */
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewDialout
	{
		List<ConferenceParticipant> AllContacts {
			get;
			set;
		}

		List<ConferenceParticipant> SelectedContact {
			get;
			set;
		}

		List<ConferenceContactGroup> Groups {
			get;
			set;
		}

		List<ConferenceContactGroup> SelectedGroups {
			get;
			set;
		}

		List<ConferenceParticipant> ConfereneAddedParticipant {
			get;
			set;
		}

		List<ConferenceParticipant> SelectedConferenceAddedParticipant {
			get;
			set;
		}

		void ReloadContactGroup();

		void ReloadConferenceAddedParticipant();

		void ShowMessage(string message);

		void CloseView();
	}
}
