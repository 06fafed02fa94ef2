/*
 * Carries a conference recording as raw bytes; ToString prints only the base part, so the byte
 * array never lands in log text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResConferenceRecordingGet : RespBaseV11
	{
		public ResConferenceRecordingGet ()
		{
		}

		public ResConferenceRecordingGet (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public byte[] Recording{ get; set; }

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
