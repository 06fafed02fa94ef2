/*
 * Requests the details of one conference by id; ToString labels that id as "Conference" after the
 * base text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqConferenceGetDetails : ReqBaseV11
	{
		public string ConferenceId { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", Conference: " + ConferenceId;
		}
	}
}
