/*
 * Asks for email invitations to a conference at a given start time and duration. ToString joins
 * the addresses with commas, so two addresses give "a,b", and prints "null" when the list is
 * absent.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqConferenceEmailInvite : ReqBaseV11
	{
		public string ConferenceId { get; set; }

		public DateTime StartTime { get; set; }

		public int Duration { get; set; }

		public List<string> ToEmailIds { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", ConferenceId: " + ConferenceId + ", StartTime: " + StartTime + ", Duration: " + Duration + ", ToEmailIds: " + ((ToEmailIds == null) ? "null" : string.Join(",", ToEmailIds));
		}
	}
}
