/*
 * Request to fetch one account by AccountId, whose value ToString appends after the base text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Zoom.Request
{
	[System.Serializable]
	public class ReqAccountGet : ReqBaseV11
	{
		public String AccountId{ get; set;}

		public override string ToString ()
		{
			return base.ToString () + ", AccountId: " + AccountId;
		}
	}
}
