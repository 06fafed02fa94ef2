/*
 * Carries one PBX call recording as raw bytes; the override returns only the base text, so the
 * recording's size and content stay out of logs.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResPbxCallRecordingGet : RespBaseV11
	{
		public ResPbxCallRecordingGet ()
		{
		}

		public ResPbxCallRecordingGet (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public byte[] Recording{ get; set; }

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
