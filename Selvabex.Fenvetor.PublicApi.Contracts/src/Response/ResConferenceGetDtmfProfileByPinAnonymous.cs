/*
 * Returns only a participant DTMF profile, with no moderator profile; ToString appends that
 * profile's text after the base part, or null when it is not set.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResConferenceGetDtmfProfileByPinAnonymous : RespBaseV11
	{
		public ResConferenceGetDtmfProfileByPinAnonymous ()
		{
		}

		public ResConferenceGetDtmfProfileByPinAnonymous (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public ConferenceDtmfProfile ParticipantProfile{ get; set; }

		public override string ToString ()
		{
			return base.ToString () + ", ParticipantProfile: " + (ParticipantProfile == null ? "null" : ParticipantProfile.ToString ());
		}
	}
}
