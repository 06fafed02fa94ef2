/*
 * Response to an email invite request with no fields of its own; errorMessage defaults to null
 * when only a code is given.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResConferenceEmailInvite:RespBaseV11
	{
		public ResConferenceEmailInvite ()
		{
		}

		public ResConferenceEmailInvite (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
