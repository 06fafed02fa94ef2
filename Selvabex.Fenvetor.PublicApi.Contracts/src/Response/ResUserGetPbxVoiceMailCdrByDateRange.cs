/*
 * Returns the user's PBX voice-mail CDRs for a date range. The coded constructor passes "11", the
 * code and the message to the base, and ToString prints only the base text.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[Serializable]
	public class ResUserGetPbxVoiceMailCdrByDateRange : RespBaseV11
	{
		public List<PbxVoiceMailCdr> VoiceMailCdrs { get; set; }

		public ResUserGetPbxVoiceMailCdrByDateRange()
		{
		}

		public ResUserGetPbxVoiceMailCdrByDateRange(ResponseCode code, string errorMessage = null)
			: base("11", code, errorMessage)
		{
		}

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
