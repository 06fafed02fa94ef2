/*
 * Reports the outcome of a password change with no fields beyond the base; the coded constructor
 * passes "11", the code and the message to it.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[Serializable]
	public class ResUserChangePassword : RespBaseV11
	{
		public ResUserChangePassword()
		{
		}

		public ResUserChangePassword(ResponseCode code, string errorMessage = null)
			: base("11", code, errorMessage)
		{
		}

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
