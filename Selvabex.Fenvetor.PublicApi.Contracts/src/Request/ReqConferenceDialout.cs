/*
 * Asks for dial-out to a list of participants in an existing conference, and renders the
 * conference id and the contacts as text.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqConferenceDialout : ReqBaseV11
	{
		public string ConferenceId { get; set; }

		public List<ConferenceParticipant> Contacts { get; set; }

		public override string ToString()
		{
			string contactsText = "";
			if (Contacts != null)
			{
				foreach (ConferenceParticipant contact in Contacts)
				{
					// Each contact's text is followed by " ,", so contacts A and B give "A ,B ,".
					// A null list leaves the text empty.
					contactsText = contactsText + contact.ToString() + " ,";
				}
			}
			return base.ToString() + ", ConferenceId: " + ConferenceId + ", Contacts: " + contactsText;
		}
	}
}
