/*
 * Response to editing a conference schedule; it holds nothing of its own, and its constructors
 * only forward to RespBaseV11.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResConferenceScheduleEdit : RespBaseV11
	{
		public ResConferenceScheduleEdit ()
		{
		}

		public ResConferenceScheduleEdit (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
