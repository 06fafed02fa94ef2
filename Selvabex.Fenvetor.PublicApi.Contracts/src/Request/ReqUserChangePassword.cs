/*
 * Carries a new password; ToString returns only the base text, so Password never appears in it.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqUserChangePassword : ReqBaseV11
	{
		public string Password { get; set; }

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
