/*
 * Requests the Mp3Raw variant of one PBX voice mail by id; ToString appends the id to the base
 * text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqPbxVoiceMailGetMp3Raw : ReqBaseV11
	{
		public string VoiceMailId { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", VoiceMailId: " + VoiceMailId;
		}
	}
}
