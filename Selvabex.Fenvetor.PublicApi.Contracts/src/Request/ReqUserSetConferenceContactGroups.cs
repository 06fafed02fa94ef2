/*
 * Sends lists of conference contacts and groups for the user. ToString prints only each list's
 * count, or "null" for a missing list, as in "ConfContacts Count:3".
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqUserSetConferenceContactGroups : ReqBaseV11
	{
		public List<ConferenceParticipant> Contacts { get; set; }

		public List<ConferenceContactGroup> Groups { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", ConfContacts Count:" + ((Contacts == null) ? "null" : Contacts.Count.ToString()) + ", ConfContactGroups Count:" + ((Groups == null) ? "null" : Groups.Count.ToString());
		}
	}
}
