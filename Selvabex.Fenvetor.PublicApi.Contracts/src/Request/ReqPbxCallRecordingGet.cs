/*
 * Requests one PBX call recording by its id; ToString appends CallRecordingId to the base request
 * text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqPbxCallRecordingGet : ReqBaseV11
	{
		public string CallRecordingId { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", CallRecordingId: " + CallRecordingId;
		}
	}
}
