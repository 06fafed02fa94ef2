/*
 * Requests one PBX voice mail by its id; ToString appends VoiceMailId to the base text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqPbxVoiceMailGet : ReqBaseV11
	{
		public string VoiceMailId { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", VoiceMailId: " + VoiceMailId;
		}
	}
}
