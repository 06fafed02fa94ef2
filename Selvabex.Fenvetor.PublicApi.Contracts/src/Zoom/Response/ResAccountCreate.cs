/*
 * Response to account creation that returns the new AccountId; the code-taking constructor passes
 * version "11", and ToString appends the id to the base text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Zoom.Response
{
	[System.Serializable]
	public class ResAccountCreate : RespBaseV11
	{
		public ResAccountCreate ()
		{
		}

		public ResAccountCreate (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public string AccountId { get; set; }

		public override string ToString ()
		{
			return base.ToString () + ", AccountId: " + AccountId;
		}
	}
}
