using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	/// <summary>
	/// Reply to conference creation: the new id, confirmation code, both PINs and the conference
	/// itself.
	/// </summary>
	[System.Serializable]
	public class ResConferenceCreate : RespBaseV11
	{
		public ResConferenceCreate ()
		{
		}

		public ResConferenceCreate (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public String ConferenceId { get; set; }

		public string ConfirmationCode { get; set; }

		public String ModeratorPin { get; set; }

		public String ParticipantPin { get; set; }

		public Conference Conference { get; set; }

		/// <summary>
		/// Masks both PINs in the log. The Conference object is left out, and "Conference:"
		/// follows the base text with no separator.
		/// </summary>
		public override string ToString ()
		{
			return base.ToString () + "Conference: " + ConferenceId + ", ConfirmationCode: " + ConfirmationCode + ", ModeratorPin: " + (ModeratorPin != null ? "****" : "null") + ", ParticipantPin: " + (ParticipantPin != null ? "****" : "null");
		}
	}
}
