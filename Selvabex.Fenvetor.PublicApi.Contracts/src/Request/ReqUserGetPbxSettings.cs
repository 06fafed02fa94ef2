/*
 * Requests the user's PBX settings, and adds no fields beyond the base request.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqUserGetPbxSettings : ReqBaseV11
	{
		public override string ToString()
		{
			return base.ToString();
		}
	}
}
