/*
 * Returns the user's conference settings, room size, auto-record management permission and mail
 * settings. ToString appends the room size and that flag with no separating comma, then both
 * nested objects, printing "null" for either one when it is absent.
 */
using System;

namespace Selvabex.Fenvetor.PublicApi.Contracts.v11.Response
{
	[Serializable]
	public class ResUserGetConferenceSettings : RespBaseV11
	{
		public ConferenceSettings Settings { get; set; }

		public int ConferenceRoomSize { get; set; }

		public bool ManageConferenceAutoRecordAllowed { get; set; }

		public UserMailSettings MailSettings { get; set; }

		public ResUserGetConferenceSettings()
		{
		}

		public ResUserGetConferenceSettings(ResponseCode code, string errorMessage = null)
			: base("11", code, errorMessage)
		{
		}

		public override string ToString()
		{
			return base.ToString() + "ConferenceRoomSize: " + ConferenceRoomSize + "MangeConferenceAutoRecordAllowed: " + ManageConferenceAutoRecordAllowed.ToString() + ", Settings: " + ((Settings == null) ? "null" : Settings.ToString()) + ", MailSettings: " + ((MailSettings == null) ? "null" : MailSettings.ToString());
		}
	}
}
