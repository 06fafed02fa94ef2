/*
 * Returns the authenticated User and the server's UTC time. The coded constructor passes the fixed
 * string "11", the code and the message to the base, and ToString shows only the User part.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[Serializable]
	public class ResUserAuthenticate : RespBaseV11
	{
		public User User { get; set; }

		public DateTime ServerTimeUtc { get; set; }

		public ResUserAuthenticate()
		{
		}

		public ResUserAuthenticate(ResponseCode code, string errorMessage = null)
			: base("11", code, errorMessage)
		{
		}

		public override string ToString()
		{
			return base.ToString() + "User: " + ((User == null) ? "null" : User.ToString());
		}
	}
}
