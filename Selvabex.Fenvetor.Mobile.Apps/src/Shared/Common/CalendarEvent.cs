/*
 * Holds a calendar entry and recognises conference invitations by looking for brand-specific
 * marker phrases in the lowercased Note. The brand is the APP_BRANDING string from OsSpecific.
 * ConferencePin first calls IsConferencingEvent, so it only parses a note that contains the
 * brand's marker. It then reads the characters that follow that marker.
 */
using System;
namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Common
{
	public class CalendarEvent
	{
		public string Title;
		public DateTime StartTime;
		public DateTime EndTime;
		public string Note;

		public bool IsConferencingEvent() {
			if (string.IsNullOrWhiteSpace(Note))
				return false;
			var conferenceData=Note.ToLower();

			// Each marker is lowercase because conferenceData was lowercased. Every phrase in a
			// branch must appear, in any order.
			if (OsSpecific.GetString("APP_BRANDING") == "TALTANEX")
			{
				if (conferenceData.Contains("conference passcode:") && conferenceData.Contains("taltanex unified conferencing"))
				{
					return true;
				}
				else
					return false;
			}
			else if (OsSpecific.GetString("APP_BRANDING") == "SELVABEX")
			{
				if (conferenceData.Contains("conference pin:") && conferenceData.Contains("support@selvabex.fenvetor") && conferenceData.Contains("selvabex.fenvetor cloud telephony"))
				{
					return true;
				}
				else
					return false;
			}
			else
			{
				if (conferenceData.Contains("conference pin:") && conferenceData.Contains("midatia conferencing service"))
				{
					return true;
				}
				else
					return false;
			}
		}
			

		public String ConferenceName {
			get {
				// A title "Weekly sync | Room 4" gives "Weekly sync". A title without " |" is
				// returned whole.
				if (Title.Contains(" |"))
				{
					return Title.Substring(0, Title.IndexOf(" |"));
				}
				return Title;
			}
		}

		public string ConferencePin{
			get{
				if (!IsConferencingEvent())
					return string.Empty;
				int startIndex = 0;
				var conferenceData = Note.ToLower();

				if (OsSpecific.GetString("APP_BRANDING") == "TALTANEX")
				{
					startIndex = conferenceData.IndexOf("conference passcode:");
					startIndex = startIndex + ("conference passcode:").Length;
				}
				else
				{
					if (conferenceData.Contains("conference pin:"))
					{
						startIndex = conferenceData.IndexOf("conference pin:");
					}
					startIndex = startIndex + ("conference pin:").Length;
				}

				// Example: "Conference PIN:  1234# x" starts at the marker index plus 15, skips
				// two spaces and collects "1234" up to '#'. Without a '#', the rest of the
				// lowercased note is returned.
				while (startIndex < conferenceData.Length && char.IsWhiteSpace(conferenceData[startIndex]))
					startIndex++;
				string pin = string.Empty;
				for (; startIndex < conferenceData.Length; startIndex++)
				{
					if (conferenceData[startIndex] == '#')
						break;
					pin += conferenceData [startIndex].ToString ();
				}
				return pin;
			}
		}
	}
}
