/*
 * Carries what is needed to create a conference, one-off or recurring, with its participants,
 * dial-out, mail and invite options, and renders it all as one line of text through ToString.
 * ToString builds on the base request text and prints "null" for any absent nested object.
 */
using System;
using System.Collections.Generic;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Request
{
	[Serializable]
	public class ReqConferenceCreate : ReqBaseV11
	{
		public string Name { get; set; }

		public ConferenceEntryType EntryType { get; set; }

		public bool Recurring { get; set; }

		public ConferenceRecurrenceInfo RecurrenceInfo { get; set; }

		public List<DateTime> Schedules { get; set; }

		public string RecurrenceString { get; set; }

		public DateTime StarTTime { get; set; }

		public int Duration { get; set; }

		public int RoomSize { get; set; }

		public ConferenceSettings Settings { get; set; }

		public ConferenceAutoDialoutSettings AutoDialoutSettings { get; set; }

		public List<ConferenceParticipant> ConferenceUsers { get; set; }

		public bool SendInviteMail { get; set; }

		public bool SendInviteSms { get; set; }

		public bool IsOutlookConference { get; set; }

		public ConferenceMailSettings MailSettings { get; set; }

		public override string ToString()
		{
			// Both texts start empty, so a null or empty list prints nothing after its label.
			string schedulesText = "";
			string participantsText = "";
			if (Schedules != null)
			{
				foreach (DateTime schedule in Schedules)
				{
					// Each schedule is formatted with DateTime.ToString under the current culture
					// and followed by a space, so two dates give "d1 d2 " with a trailing space.
					schedulesText = schedulesText + schedule.ToString() + " ";
				}
			}
			if (ConferenceUsers != null)
			{
				foreach (ConferenceParticipant conferenceUser in ConferenceUsers)
				{
					// Null entries in ConferenceUsers are skipped, so the text lists only the
					// participants that are present.
					if (conferenceUser != null)
					{
						participantsText = participantsText + conferenceUser.ToString() + " ";
					}
				}
			}
			// A null string such as Name adds nothing after its label, because C# concatenation
			// treats null as empty. Enums print their names, and bools print True or False.
			return base.ToString() + ", Name: " + Name + ", EntryType: " + EntryType.ToString() + ", Recurring: " + Recurring.ToString() + ", RecurrenceInfo: " + ((RecurrenceInfo == null) ? "null" : RecurrenceInfo.ToString()) + ", Schedules: " + schedulesText + ", RecurrenceString: " + RecurrenceString + ", StarTTime: " + StarTTime.ToString() + ", Duration: " + Duration.ToString() + ", RoomSize: " + RoomSize.ToString() + ", Settings: " + ((Settings == null) ? "null" : Settings.ToString()) + ", AutoDialoutSettings: " + ((AutoDialoutSettings == null) ? "null" : AutoDialoutSettings.ToString()) + ", ConferenceUsers: " + participantsText + ", SendInviteMail: " + SendInviteMail.ToString() + ", MailSettings: " + ((MailSettings == null) ? "null" : MailSettings.ToString()) + ", SendInviteSms: " + SendInviteSms.ToString();
		}
	}
}
