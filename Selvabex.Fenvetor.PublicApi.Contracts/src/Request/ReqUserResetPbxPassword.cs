/*
 * Requests a reset of the user's PBX password, and adds no fields beyond the base request.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqUserResetPbxPassword : ReqBaseV11
	{
		public override string ToString()
		{
			return base.ToString();
		}
	}
}
