/*
 * Returns a ConferenceNumberList alone, without the DefaultNumbers list of the non-PIN variant;
 * ToString appends its text after the base part, or null when unset.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResConferenceGetNumberListByPinAnonymous : RespBaseV11
	{
		public ResConferenceGetNumberListByPinAnonymous ()
		{
		}

		public ResConferenceGetNumberListByPinAnonymous (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public ConferenceNumberList NumberList{ get; set; }

		public override string ToString ()
		{
			return base.ToString () + ", NumberList: " + (NumberList == null ? "null" : NumberList.ToString ());
		}
	}
}
