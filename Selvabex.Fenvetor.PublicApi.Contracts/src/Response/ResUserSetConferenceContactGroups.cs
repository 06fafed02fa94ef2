/*
 * Reports the outcome of setting conference contacts and groups with no fields of its own; the
 * coded constructor passes "11", the code and the message to the base.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[Serializable]
	public class ResUserSetConferenceContactGroups : RespBaseV11
	{
		public ResUserSetConferenceContactGroups()
		{
		}

		public ResUserSetConferenceContactGroups(ResponseCode code, string errorMessage = null)
			: base("11", code, errorMessage)
		{
		}

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
