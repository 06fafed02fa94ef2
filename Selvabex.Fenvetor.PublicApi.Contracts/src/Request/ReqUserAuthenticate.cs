/*
 * Authenticates the caller for a given client type; ToString appends the text of Client to the
 * base request text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqUserAuthenticate : ReqBaseV11
	{
		public ClientType Client { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", Client: " + Client.ToString();
		}
	}
}
