/*
 * Returns a reset PBX password. ToString prints only the base text, so Password stays out of it,
 * and the coded constructor passes "11", the code and the message to the base.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[Serializable]
	public class ResUserResetPbxPassword : RespBaseV11
	{
		public string Password { get; set; }

		public ResUserResetPbxPassword()
		{
		}

		public ResUserResetPbxPassword(ResponseCode code, string errorMessage = null)
			: base("11", code, errorMessage)
		{
		}

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
