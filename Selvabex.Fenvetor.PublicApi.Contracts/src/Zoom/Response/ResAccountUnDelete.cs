/*
 * Response to an account undelete request that holds only RespBaseV11 data; each of its two
 * constructors just forwards to a base constructor.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Zoom.Response
{
	[System.Serializable]
	public class ResAccountUnDelete : RespBaseV11
	{
		public ResAccountUnDelete ()
		{
		}

		public ResAccountUnDelete (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
