/*
 * Flattens an API conference into one view object, either for a single conference or for one
 * occurrence of a recurring schedule.
 */
using System;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Common
{
	public class ConferenceInfo
	{
		public string Id {
			get;
			set;
		}

		public string RecurringId {
			get;
			set;
		}

		public string Name {
			get;
			set;
		}

		public string ModeratorPin {
			get;
			set;
		}

		public string ParticipantPin {
			get;
			set;
		}

		public DateTime StartTime {
			get;
			set;
		}

		public ConferenceRoomType RoomType {
			get;
			set;
		}

		public bool Recurring {
			get;
			set;
		}

		public int Duration {
			get;
			set;
		}

		/// <summary>
		/// For a single conference, Recurring is false and RecurringId is empty.
		/// </summary>
		public ConferenceInfo(EnConference conference)
		{
			Id = conference.Id;
			Name = conference.Name;
			ModeratorPin = conference.ModeratorPin;
			ParticipantPin = conference.ParticipantPin;
			StartTime = conference.StartTime;
			RoomType = conference.RoomType;
			Recurring = false;
			RecurringId = string.Empty;
			Duration = conference.Duration;
		}

		/// <summary>
		/// For an occurrence, Name, StartTime and Duration come from the schedule and RecurringId
		/// holds the schedule's Id. Id, both pins and RoomType stay those of the parent conference.
		/// </summary>
		public ConferenceInfo(EnConference conference, ConferenceSchedule conferenceSchedule)
		{
			Id = conference.Id;
			Name = conferenceSchedule.Name;
			ModeratorPin = conference.ModeratorPin;
			ParticipantPin = conference.ParticipantPin;
			StartTime = conferenceSchedule.StartTime;
			RoomType = conference.RoomType;
			Recurring = true;
			RecurringId = conferenceSchedule.Id;
			Duration = conferenceSchedule.Duration;
		}
	}
}
