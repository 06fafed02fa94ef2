/*
 * Returns the user's conference contacts and groups. The parameterless constructor stays available
 * beside the coded one, which passes "11", the code and the message to the base. ToString prints
 * only the base text.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[Serializable]
	public class ResUserGetConferenceContactGroups : RespBaseV11
	{
		public List<ConferenceParticipant> Contacts { get; set; }

		public List<ConferenceContactGroup> Groups { get; set; }

		public ResUserGetConferenceContactGroups()
		{
		}

		public ResUserGetConferenceContactGroups(ResponseCode code, string errorMessage = null)
			: base("11", code, errorMessage)
		{
		}

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
