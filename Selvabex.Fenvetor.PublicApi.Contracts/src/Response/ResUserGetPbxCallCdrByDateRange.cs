/*
 * Returns the user's PBX call CDRs for a date range. The coded constructor passes "11", the code
 * and the message to the base, and ToString prints only the base text.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[Serializable]
	public class ResUserGetPbxCallCdrByDateRange : RespBaseV11
	{
		public List<PbxCallCdr> CallCdrs { get; set; }

		public ResUserGetPbxCallCdrByDateRange()
		{
		}

		public ResUserGetPbxCallCdrByDateRange(ResponseCode code, string errorMessage = null)
			: base("11", code, errorMessage)
		{
		}

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
