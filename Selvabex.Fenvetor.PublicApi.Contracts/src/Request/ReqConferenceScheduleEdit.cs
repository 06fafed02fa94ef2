/*
 * Carries a new name, start time, duration, participants and invite flags for one schedule of a
 * conference, and renders them as one line of text.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqConferenceScheduleEdit : ReqBaseV11
	{
		public string ConferenceId { get; set; }

		public string ScheduleId { get; set; }

		public string Name { get; set; }

		public DateTime StartTime { get; set; }

		public int Duration { get; set; }

		public List<ConferenceParticipant> ConferenceUsers { get; set; }

		public bool SendInviteMail { get; set; }

		public bool SendInviteSms { get; set; }

		public override string ToString()
		{
			string participantsText = "";
			if (ConferenceUsers != null)
			{
				foreach (ConferenceParticipant conferenceUser in ConferenceUsers)
				{
					// Each participant's text is followed by a space, so participants A and B
					// print as "A B ". A null list prints nothing after its label.
					participantsText = participantsText + conferenceUser.ToString() + " ";
				}
			}
			// StartTime is formatted with DateTime.ToString under the current culture; bools print
			// True or False.
			return base.ToString() + ", ConferenceId: " + ConferenceId + ", ScheduleId: " + ScheduleId + ", Name: " + Name + ", StartTime: " + StartTime.ToString() + ", Duration: " + Duration.ToString() + ", ConferenceUsers: " + participantsText + ", SendInviteMail: " + SendInviteMail.ToString() + ", SendInviteSms: " + SendInviteSms.ToString();
		}
	}
}
