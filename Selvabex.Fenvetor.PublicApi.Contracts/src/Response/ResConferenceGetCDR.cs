/*
 * Returns a conference's call detail records as a list that stays null unless set; ToString prints
 * only the base part, not the records.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResConferenceGetCDR : RespBaseV11
	{
		public ResConferenceGetCDR ()
		{
		}

		public ResConferenceGetCDR (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public List<ConferenceCdr> CDRs { get; set; }

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
