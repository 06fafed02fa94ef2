/*
 * Returns the participant and moderator DTMF profiles of a conference, both of type
 * ConferenceDtmfProfile; ToString appends them after the base text, printing null for a missing
 * participant profile.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResConferenceGetDtmfProfile : RespBaseV11
	{
		public ResConferenceGetDtmfProfile ()
		{
		}

		public ResConferenceGetDtmfProfile (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public ConferenceDtmfProfile ParticipantProfile{ get; set; }

		public ConferenceDtmfProfile ModratorProfile { get; set; }

		public override string ToString ()
		{
			return base.ToString () + ", ParticipantProfile: " + (ParticipantProfile == null ? "null" : ParticipantProfile.ToString () + ", ModratorProfile: " + (ModratorProfile == null ? "null" : ModratorProfile.ToString ()));
		}
	}
}
