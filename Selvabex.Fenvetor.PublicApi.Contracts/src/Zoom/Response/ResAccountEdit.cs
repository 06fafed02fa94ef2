/*
 * Response to an account edit request with no fields of its own; a call that passes only a code
 * leaves errorMessage null.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Zoom.Response
{
	[System.Serializable]
	public class ResAccountEdit : RespBaseV11
	{
		public ResAccountEdit ()
		{
		}

		public ResAccountEdit (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
