/*
 * Response to deleting a conference; it adds no fields, so both its data and its ToString come
 * wholly from RespBaseV11.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[System.Serializable]
	public class ResConferenceDelete : RespBaseV11
	{
		public ResConferenceDelete ()
		{
		}

		public ResConferenceDelete (ResponseCode code, string errorMessage = null) : base ("11", code, errorMessage)
		{
		}

		public override string ToString ()
		{
			return base.ToString ();
		}
	}
}
