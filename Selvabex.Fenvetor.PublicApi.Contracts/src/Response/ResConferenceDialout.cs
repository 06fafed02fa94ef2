/*
 * Response to a conference dial-out with no data of its own; the code-taking constructor passes
 * the fixed string "11" to RespBaseV11.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResConferenceDialout : RespBaseV11
	{
		public ResConferenceDialout ()
		{
		}
		public ResConferenceDialout (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
