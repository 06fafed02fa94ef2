/*
 * Shows and saves a user's conference defaults and mail-notification settings. AddView copies
 * values from the user's ConferenceConfiguration, MailSettings and contact-sync flag into the
 * view. SavePreference reads them back from the view and sends them to user.SetPreference in one
 * call, then optionally syncs the device contacts. The outcome passes through actionResult and
 * actionMessage to AfterSavePreference, which shows the message.
 */
using System;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;


namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
	public class BlUserPreferences
	{
		private EnUser user;
		IViewUserPreference PreferenceView;
		private ResponseCode actionResult = ResponseCode.NoResponse;
		private string actionMessage = string.Empty;

		public BlUserPreferences (EnUser user)
		{
			this.user = user;
		}

		public void AddView (IViewUserPreference PreferenceView)
		{
			this.PreferenceView = PreferenceView;

			// Recording options are hidden when the user is not allowed to record.
			this.PreferenceView.ShowRecordingSettings = !user.ConferencingRecordingDisallowed;

			this.PreferenceView.AutoRecord = user.ConferenceConfiguration.AutoRecord;
			this.PreferenceView.EnterTone = user.ConferenceConfiguration.EnterTone;
			this.PreferenceView.ExitTone = user.ConferenceConfiguration.ExitTone;
			this.PreferenceView.LectureMode = user.ConferenceConfiguration.LectureMode;
			this.PreferenceView.RollCall = user.ConferenceConfiguration.RollCall;
			this.PreferenceView.StopConferenceOnModeratorExit = user.ConferenceConfiguration.CloseOnModeratorExit;
			this.PreferenceView.WaitForModerator = user.ConferenceConfiguration.WaitForModerator;


			this.PreferenceView.DialOut = user.ConferenceConfiguration.Dialout;
			this.PreferenceView.PlayParticipantCountMessage = user.ConferenceConfiguration.PlayParticipantCount;

			this.PreferenceView.ConferenceLockedReminder = user.MailSettings.ConferenceLockedReminder;
			this.PreferenceView.ConferencePostCallReport = user.MailSettings.ConferencePostCallReport;
			this.PreferenceView.ConferenceRecordingReport = user.MailSettings.ConferenceRecordingReport;
			this.PreferenceView.ConferenceStartNotification = user.MailSettings.ConferenceStartNotification;
			this.PreferenceView.ConferenceWaitForModeratorReminder = user.MailSettings.ConferenceWaitForModeratorReminder;
			this.PreferenceView.ReservedConferenceCancelled = user.MailSettings.ReservedConferenceCancelled;
			this.PreferenceView.ReservedConferenceScheduled = user.MailSettings.ReservedConferenceScheduled;
			this.PreferenceView.ReservedConferenceStartReminder = user.MailSettings.ReservedConferenceStartReminder;
			this.PreferenceView.ReservedConfereneStartReminderMinutes = user.MailSettings.ReservedConfereneStartReminderMinutes;
			// A stored value below 1, such as 0, is shown as 5. This way, turning the reminder on
			// in the view starts from a usable number of minutes.
			if (this.PreferenceView.ReservedConfereneStartReminderMinutes < 1)
			{
				this.PreferenceView.ReservedConfereneStartReminderMinutes = 5;
			}


			this.PreferenceView.SyncContacts = user.SyncMobileContacts;
		}


		public void SavePreference ()
		{

			// When the reminder is off, the minutes are forced to 0 before saving. When it is on,
			// 0 minutes is rejected without calling the entity.
			if (!PreferenceView.ReservedConferenceStartReminder)
			{
				// Zero means Mail is disabled.
				PreferenceView.ReservedConfereneStartReminderMinutes = 0;
			}
			else if (PreferenceView.ReservedConfereneStartReminderMinutes == 0)
			{
				actionResult = ResponseCode.InvalidDataOrArgument;
				actionMessage = OsSpecific.GetString ("MSG_MAIL_REMINDER_NOT_ZERO");
				return;
			}

			// The arguments are positional, so their order must match the parameter order of
			// SetPreference.
			actionResult = user.SetPreference (PreferenceView.AutoRecord, PreferenceView.StopConferenceOnModeratorExit, PreferenceView.DialOut, PreferenceView.EnterTone, PreferenceView.ExitTone,
				PreferenceView.LectureMode, PreferenceView.RollCall, PreferenceView.WaitForModerator, PreferenceView.SyncContacts, PreferenceView.PlayParticipantCountMessage,
				PreferenceView.ConferenceLockedReminder, PreferenceView.ConferencePostCallReport, PreferenceView.ConferenceRecordingReport, PreferenceView.ConferenceStartNotification,
				PreferenceView.ConferenceWaitForModeratorReminder, PreferenceView.ReservedConferenceCancelled, PreferenceView.ReservedConferenceScheduled,
				PreferenceView.ReservedConferenceStartReminder, PreferenceView.ReservedConfereneStartReminderMinutes);
			switch (actionResult)
			{
			case ResponseCode.Ok:
				actionMessage = OsSpecific.GetString ("MSG_PREFERENCE_UPDATED");
				// Contact sync runs only after the preferences were saved, and its status line is
				// appended to the success message.
				if (PreferenceView.SyncContacts)
				{
					actionMessage += Environment.NewLine + UpadateContactGroup();
				}
				break;
			case ResponseCode.AuthenticationError:
				actionMessage = OsSpecific.GetString ("MSG_AUTH_ERROR");
				break;
			case ResponseCode.LoginPasswordExpired:
				actionMessage = OsSpecific.GetString ("MSG_PASSWORD_EXPIRE");
				break;
			default:
				actionMessage = OsSpecific.GetString ("MSG_PREFERENCE_NOT_UPDATED") + actionResult.ToString();
				break;
			}
		}

		string UpadateContactGroup()
		{
			// Sends every contact from the device together with the user's existing groups. This
			// overwrites actionResult, so a failed sync leaves a non-Ok code even though the
			// preferences were saved.
			actionResult = user.SetContectsAndGroups(OsSpecific.GetAllContacts(), user.ConfContactGroups);
			if (actionResult == ResponseCode.Ok)
			{
				return OsSpecific.GetString("MSG_CONTACTS_SYNCED");
			}
			else
			{
				return OsSpecific.GetString("MSG_CONTACTS_SYNCED_NOT") + actionResult.ToString();
			}
		}


		public void AfterSavePreference ()
		{
			// Shows the last message whatever the result was, and the view stays as it is.
			PreferenceView.ShowMessage (actionMessage);
		}
	}
}
