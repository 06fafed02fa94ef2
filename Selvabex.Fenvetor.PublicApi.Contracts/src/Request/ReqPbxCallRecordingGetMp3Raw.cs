/*
 * Requests the Mp3Raw variant of one PBX call recording by id; ToString appends the id to the base
 * text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqPbxCallRecordingGetMp3Raw : ReqBaseV11
	{
		public string CallRecordingId { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", CallRecordingId: " + CallRecordingId;
		}
	}
}
