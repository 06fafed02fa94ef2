/*
 * Names one schedule of a conference by its conference and schedule ids; ToString prints only the
 * conference id after the base text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqConferenceScheduleDelete : ReqBaseV11
	{
		public string ConferenceId { get; set; }

		public string ScheduleId { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", ConferenceId: " + ConferenceId;
		}
	}
}
