/*
 * Response to an account delete request; it adds no data, and ToString returns RespBaseV11's text
 * unchanged.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Zoom.Response
{
	[System.Serializable]
	public class ResAccountDelete : RespBaseV11
	{
		public ResAccountDelete ()
		{
		}

		public ResAccountDelete (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
