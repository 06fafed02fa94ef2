/*
 * Returns the conference CDRs for a user over a date range as a list; ToString prints only the
 * base text, so none of the records appear in logs.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResUserGetConferenceCdrByDateRange : RespBaseV11
	{
		public ResUserGetConferenceCdrByDateRange ()
		{
		}

		public ResUserGetConferenceCdrByDateRange (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public List<ConferenceCdr> ConferencesCdrs { get; set; }

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
