/*
 * Request to undelete the account named by AccountId; ToString adds that id after the base request
 * text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Zoom.Request
{
	[System.Serializable]
	public class ReqAccountUnDelete : ReqBaseV11
	{
		public String AccountId{ get; set;}

		public override string ToString ()
		{
			return base.ToString () + ", AccountId: " + AccountId;
		}
	}
}
