/*
 * Returns recording CDRs for a user's conferences over a date range; the list defaults to null,
 * and ToString prints just the base text, not the records.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResUserGetConferenceRecordingCdrByDateRange : RespBaseV11
	{
		public ResUserGetConferenceRecordingCdrByDateRange ()
		{
		}

		public ResUserGetConferenceRecordingCdrByDateRange (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public List<ConferenceRecordingCdr> RecordingCdrs { get; set; }

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
