/*
 * Requests one conference recording by its id; ToString appends RecordingId to the base request
 * text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqConferenceRecordingGet : ReqBaseV11
	{
		public string RecordingId { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", RecordingId: " + RecordingId;
		}
	}
}
