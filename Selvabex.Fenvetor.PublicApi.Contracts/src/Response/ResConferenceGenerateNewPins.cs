/*
 * Returns newly generated moderator and participant PINs; ToString uses only the base text, so
 * neither PIN appears when the response is logged.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResConferenceGenerateNewPins : RespBaseV11
	{
		public ResConferenceGenerateNewPins ()
		{
		}

		public ResConferenceGenerateNewPins (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public string ModeratorPin { get; set; }

		public string ParticipantPin { get; set; }

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
