/*
 * Sends changes to a user's conference contacts and groups as separate lists: contacts to add,
 * contacts to delete, groups to add and names of groups to delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqUserUpdateConferenceContactGroups : ReqBaseV11
	{
		public List<ConferenceParticipant> NewContacts { get; set; }

		public List<ConferenceParticipant> DeletedContacts { get; set; }

		public List<ConferenceContactGroup> NewGroups { get; set; }

		public List<string> DeletedGroupNames { get; set; }

		public override string ToString()
		{
			StringBuilder newContactsText = new StringBuilder();
			StringBuilder deletedContactsText = new StringBuilder();
			StringBuilder newGroupsText = new StringBuilder();
			if (NewContacts != null)
			{
				foreach (ConferenceParticipant newContact in NewContacts)
				{
					newContactsText.Append(newContact.ToString() + "######");
				}
			}
			if (DeletedContacts != null)
			{
				foreach (ConferenceParticipant deletedContact in DeletedContacts)
				{
					deletedContactsText.Append(deletedContact.ToString() + "######");
				}
			}
			if (NewGroups != null)
			{
				foreach (ConferenceContactGroup newGroup in NewGroups)
				{
					newGroupsText.Append(newGroup.ToString() + "######");
				}
			}
			// The returned text holds only the four list counts, each followed by
			// Environment.NewLine, with "null" for a missing list. With two new contacts and the
			// other lists null, it reads ", NewContacts:2", a newline, ", DeletedContacts:null",
			// and so on.
			return base.ToString() + ", NewContacts:" + ((NewContacts == null) ? "null" : NewContacts.Count.ToString()) + Environment.NewLine + ", DeletedContacts:" + ((DeletedContacts == null) ? "null" : DeletedContacts.Count.ToString()) + Environment.NewLine + ", NewGroups:" + ((NewGroups == null) ? "null" : NewGroups.Count.ToString()) + Environment.NewLine + ", DeletedGroupNames:" + ((DeletedGroupNames == null) ? "null" : DeletedGroupNames.Count.ToString()) + Environment.NewLine;
		}
	}
}
