/*
 * Asks for a conference to be deleted by its id; ToString appends that id to the base request
 * text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqConferenceDelete : ReqBaseV11
	{
		public string ConferenceId { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", ConferenceId: " + ConferenceId;
		}
	}
}
