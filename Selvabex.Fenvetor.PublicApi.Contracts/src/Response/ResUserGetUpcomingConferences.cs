/*
 * Returns the user's upcoming conferences as a list. The coded constructor passes "11", the code
 * and the message to the base, and ToString prints only the base text.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[Serializable]
	public class ResUserGetUpcomingConferences : RespBaseV11
	{
		public List<Conference> Conferences { get; set; }

		public ResUserGetUpcomingConferences()
		{
		}

		public ResUserGetUpcomingConferences(ResponseCode code, string errorMessage = null)
			: base("11", code, errorMessage)
		{
		}

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
