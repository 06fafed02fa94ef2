/*
 * Requests new PINs for the conference with the given id; ToString adds that id to the base text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqConferenceGenerateNewPins : ReqBaseV11
	{
		public string ConferenceId { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", ConferenceId: " + ConferenceId;
		}
	}
}
