/*
 * Returns one Conference in a v11 response; the override prints only the base text, leaving the
 * conference details out of logs.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResConferenceGetDetails : RespBaseV11
	{
		public ResConferenceGetDetails ()
		{
		}

		public ResConferenceGetDetails (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public Conference Conference{ get; set;}

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
