/*
 * Returns the user's SIP details. The coded constructor passes "11", the code and the message to
 * the base, and ToString prints "null" when SipDetail is absent.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[Serializable]
	public class ResUserGetSipDetail : RespBaseV11
	{
		public UserSipDetail SipDetail { get; set; }

		public ResUserGetSipDetail()
		{
		}

		public ResUserGetSipDetail(ResponseCode code, string errorMessage = null)
			: base("11", code, errorMessage)
		{
		}

		public override string ToString()
		{
			return base.ToString() + ", SipDetail: " + ((SipDetail == null) ? "null" : SipDetail.ToString());
		}
	}
}
