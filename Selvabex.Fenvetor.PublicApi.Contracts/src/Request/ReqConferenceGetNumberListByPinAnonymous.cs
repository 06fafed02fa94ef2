/*
 * Requests a conference's number list by conference PIN plus an anonymous token rather than by
 * conference id. ToString prints both values after the base text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqConferenceGetNumberListByPinAnonymous : ReqBaseV11
	{
		public string AnonymousAuthToken { get; set; }

		public string ConferencePin { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", AuthToken: " + AnonymousAuthToken + ", ConferencePin: " + ConferencePin;
		}
	}
}
