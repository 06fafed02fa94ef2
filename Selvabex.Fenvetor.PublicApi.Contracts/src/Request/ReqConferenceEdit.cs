/*
 * Holds the data for editing an existing conference and renders it as one line of text for
 * logging. ToString joins the schedule times and the non-null participants into space-separated
 * text. It then appends every property after the base request's text, printing absent nested
 * settings as "null".
 */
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
			string participantsText = "";
			string schedulesText = "";
			// Each entry is followed by one space, so two schedules yield "t1 t2 " with a trailing
			// space, while a null or empty list leaves nothing after its label.
			if (Schedules != null)
			{
				foreach (DateTime schedule in Schedules)
				{
					// DateTime.ToString uses the current culture's format, so the logged times
					// depend on the host's culture settings.
					schedulesText = schedulesText + schedule.ToString() + " ";
				}
			}
			// Unlike the schedule loop, this one must guard its entries, because participants are
			// references that can be null while DateTime values cannot.
			if (ConferenceUsers != null)
			{
				foreach (ConferenceParticipant conferenceUser in ConferenceUsers)
				{
					// Null participants are skipped so that logging cannot throw on them.
					if (conferenceUser != null)
					{
						participantsText = participantsText + conferenceUser.ToString() + " ";
					}
				}
			}
			// The start time is logged under the label "StartTs".
			return base.ToString() + ", ConferenceId: " + ConferenceId + ", Name: " + Name + ", StartTs: " + StartTime.ToString() + ", Recurring: " + Recurring.ToString() + ", RecurrenceInfo: " + ((RecurrenceInfo == null) ? "null" : RecurrenceInfo.ToString()) + ", Schedules: " + schedulesText + ", RecurrenceString: " + RecurrenceString + ", Duration: " + Duration.ToString() + ", RoomSize: " + RoomSize.ToString() + ", Settings: " + ((Settings == null) ? "null" : Settings.ToString()) + ", MailSettings: " + ((MailSettings == null) ? "null" : MailSettings.ToString()) + ", AutoDialoutSettings: " + ((AutoDialoutSettings == null) ? "null" : AutoDialoutSettings.ToString()) + ", ConferenceUsers: " + participantsText + ", SendInviteMail: " + SendInviteMail.ToString() + ", SendInviteSms: " + SendInviteSms.ToString();
		}
	}
}
