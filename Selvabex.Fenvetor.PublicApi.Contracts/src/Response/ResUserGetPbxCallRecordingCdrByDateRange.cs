/*
 * Returns the user's PBX call recording CDRs for a date range. The coded constructor passes "11",
 * the code and the message to the base, and ToString shows only the base text.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[Serializable]
	public class ResUserGetPbxCallRecordingCdrByDateRange : RespBaseV11
	{
		public List<PbxCallRecordingCdr> CallRecordingCdrs { get; set; }

		public ResUserGetPbxCallRecordingCdrByDateRange()
		{
		}

		public ResUserGetPbxCallRecordingCdrByDateRange(ResponseCode code, string errorMessage = null)
			: base("11", code, errorMessage)
		{
		}

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
