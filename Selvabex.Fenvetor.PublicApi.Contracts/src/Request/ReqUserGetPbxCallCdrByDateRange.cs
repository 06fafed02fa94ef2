/*
 * Requests the user's PBX call CDRs between StartDate and EndDate; both dates print in the current
 * culture's DateTime format.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqUserGetPbxCallCdrByDateRange : ReqBaseV11
	{
		public DateTime StartDate { get; set; }

		public DateTime EndDate { get; set; }

		public override string ToString()
		{
			return base.ToString() + ", StartDate: " + StartDate + ", EndDate: " + EndDate;
		}
	}
}
