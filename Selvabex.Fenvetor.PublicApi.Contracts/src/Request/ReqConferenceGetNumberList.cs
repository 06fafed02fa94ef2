/*
 * Requests the number list of one conference by id; ToString appends the id to the base request
 * text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqConferenceGetNumberList : ReqBaseV11
	{
		public string ConferenceId { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", ConferenceId: " + ConferenceId;
		}
	}
}
