/*
 * Carries a PBX voicemail as a byte array; ToString returns only the base text and never touches
 * VoiceMail, which may be null.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResPbxVoiceMailGet : RespBaseV11
	{
		public ResPbxVoiceMailGet ()
		{
		}

		public ResPbxVoiceMailGet (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public byte[] VoiceMail{ get; set; }

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
