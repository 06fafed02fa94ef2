/*
 * Response to a DND add request, carrying only the RespBaseV11 fields; ToString returns the base
 * text unchanged.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResDNDAdd : RespBaseV11
	{
		public ResDNDAdd ()
		{
		}

		public ResDNDAdd (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
