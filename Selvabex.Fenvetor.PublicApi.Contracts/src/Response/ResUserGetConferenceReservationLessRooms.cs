/*
 * Returns the user's reservation-less conference rooms as a list. The coded constructor passes
 * "11", the code and the message to the base, and ToString prints only the base text.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[Serializable]
	public class ResUserGetConferenceReservationLessRooms : RespBaseV11
	{
		public List<Conference> ReservationLessRooms { get; set; }

		public ResUserGetConferenceReservationLessRooms()
		{
		}

		public ResUserGetConferenceReservationLessRooms(ResponseCode code, string errorMessage = null)
			: base("11", code, errorMessage)
		{
		}

		public override string ToString()
		{
			return base.ToString();
		}
	}
}
