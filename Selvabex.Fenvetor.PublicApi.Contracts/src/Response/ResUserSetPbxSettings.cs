/*
 * Reports the outcome of setting PBX settings with no fields of its own; the coded constructor
 * passes "11", the code and the message to the base.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[Serializable]
	public class ResUserSetPbxSettings : RespBaseV11
	{
		public ResUserSetPbxSettings()
		{
		}

		public ResUserSetPbxSettings(ResponseCode code, string errorMessage = null)
			: base("11", code, errorMessage)
		{
		}

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
