/*
 * Response to deleting a conference schedule, with no fields beyond RespBaseV11 and a ToString
 * that returns only the base text.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResConferenceScheduleDelete : RespBaseV11
	{
		public ResConferenceScheduleDelete ()
		{
		}

		public ResConferenceScheduleDelete (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
