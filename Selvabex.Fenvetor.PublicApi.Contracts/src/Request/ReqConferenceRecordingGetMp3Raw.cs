/*
 * Requests the Mp3Raw variant of one conference recording by id; ToString appends the id to the
 * base text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqConferenceRecordingGetMp3Raw : ReqBaseV11
	{
		public string RecordingId { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", RecordingId: " + RecordingId;
		}
	}
}
