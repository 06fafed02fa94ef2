using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	/// <summary>
	/// Edits a whole conference: its name, timing, recurrence, size, settings, participants and
	/// invite options.
	/// </summary>
	[Serializable]
	public class ReqConferenceEdit : ReqBaseV11
	{
		public string ConferenceId { get; set; }

		public string Name { get; set; }

		public DateTime StartTime { get; set; }

		public bool Recurring { get; set; }

		public ConferenceRecurrenceInfo RecurrenceInfo { get; set; }

		public List<DateTime> Schedules { get; set; }

		public string RecurrenceString { get; set; }

		public int Duration { get; set; }

		public int RoomSize { get; set; }

		public ConferenceSettings Settings { get; set; }

		public ConferenceAutoDialoutSettings AutoDialoutSettings { get; set; }

		public List<ConferenceParticipant> ConferenceUsers { get; set; }

		public ConferenceMailSettings MailSettings { get; set; }

		public bool SendInviteMail { get; set; }

		public bool SendInviteSms { get; set; }

		public override string ToString()
		{
			// In this method text holds the participants and text2 holds the schedules, the
			// reverse of the create request.
			string text = "";
			string text2 = "";
			if (Schedules != null)
			{
				foreach (DateTime schedule in Schedules)
				{
					text2 = text2 + schedule.ToString() + " ";
				}
			}
			if (ConferenceUsers != null)
			{
				foreach (ConferenceParticipant conferenceUser in ConferenceUsers)
				{
					// Null participants are skipped so that logging cannot throw on them.
					if (conferenceUser != null)
					{
						text = text + conferenceUser.ToString() + " ";
					}
				}
			}
			// The start time is logged under the label "StartTs".
			return base.ToString() + ", ConferenceId: " + ConferenceId + ", Name: " + Name + ", StartTs: " + StartTime.ToString() + ", Recurring: " + Recurring.ToString() + ", RecurrenceInfo: " + ((RecurrenceInfo == null) ? "null" : RecurrenceInfo.ToString()) + ", Schedules: " + text2 + ", RecurrenceString: " + RecurrenceString + ", Duration: " + Duration.ToString() + ", RoomSize: " + RoomSize.ToString() + ", Settings: " + ((Settings == null) ? "null" : Settings.ToString()) + ", MailSettings: " + ((MailSettings == null) ? "null" : MailSettings.ToString()) + ", AutoDialoutSettings: " + ((AutoDialoutSettings == null) ? "null" : AutoDialoutSettings.ToString()) + ", ConferenceUsers: " + text + ", SendInviteMail: " + SendInviteMail.ToString() + ", SendInviteSms: " + SendInviteSms.ToString();
		}
	}
}
