/*
 * Returns a conference number list plus a separate list of default numbers; ToString appends the
 * NumberList text, or null, and leaves DefaultNumbers out entirely.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResConferenceGetNumberList : RespBaseV11
	{
		public ResConferenceGetNumberList ()
		{
		}

		public ResConferenceGetNumberList (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public ConferenceNumberList NumberList{ get; set; }
		public List<ConferenceNumber> DefaultNumbers{ get; set; }

		public override string ToString ()
		{
			return base.ToString () + ", NumberList: " + (NumberList == null ? "null" : NumberList.ToString ());
		}
	}
}
