/*
 * Drives the conference scheduling screen and its sub-screens: creating a new conference, editing
 * or deleting an existing one, and editing its participants, auto dial-out, conference settings
 * and mail settings. One EnConference instance is the shared model. Each sub-view's Add… method
 * copies values from it into the view, and the matching close or update method writes them back.
 * ScheduleConference, EditSchedule and DeleteConference call the user object and store a response
 * code and message in fields. AfterScheduleConference, AfterEditSchedule and AfterDeleteConference
 * then read those fields to show messages, update the calendar or close the view, so each action
 * must be followed by its After… call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
	/// <summary>
	/// Holds one conference being scheduled or edited for one user. It needs AddView before any
	/// action or After… method, because those read from and write to the view.
	/// </summary>
	public class BlScheduleEditConference
	{
		private EnUser user;
		private EnConference conference;
		private IViewScheduleEditConference view;
		private bool isNewScheduling;
		/// <summary>
		/// Response code of the last schedule, edit or delete call. The After… methods read it to
		/// decide whether to close the view.
		/// </summary>
		private ResponseCode actionResult = ResponseCode.Success;
		/// <summary>
		/// These two codes start as Success and are assigned only inside EditSchedule. The first
		/// holds the result of the number-list load, the second the result of the DTMF profile
		/// load. AfterEditSchedule shows their messages whenever they are not Success.
		/// </summary>
		private ResponseCode actionResult2 = ResponseCode.Success;
		private ResponseCode actionResult3 = ResponseCode.Success;
		private string actionMessage = string.Empty;
		private string actionMessage2 = string.Empty;
		private string actionMessage3 = string.Empty;
		/// <summary>
		/// Together with the two fields below, this is a snapshot taken in AddView's edit branch
		/// before the user changes anything. It lets AfterEditSchedule replace the old calendar
		/// entry and AfterDeleteConference remove it. In the new-schedule path these fields keep
		/// their initial values.
		/// </summary>
		private DateTime ConferenceLastScheduleDate;
		private int conferenceLastDuration;
		private string InviteTitleLast = string.Empty;
		/// <summary>
		/// Set by ValidateInput when a check fails. AfterScheduleConference and AfterEditSchedule
		/// show the stored message, then clear the flag so the next attempt starts clean.
		/// </summary>
		private bool isValidationError = false;
		private string ValidationErorMessage = string.Empty;
		/// <summary>
		/// Filled only after a successful edit. It holds the short number-list link, or the long
		/// link if the short one fails, and is passed to the mail template.
		/// </summary>
		private string conferenceNumberListUrl = string.Empty;
		/// <summary>
		/// Both profiles are filled by LoadDtmfProfile. The participant profile's bindings feed the
		/// calendar invite template.
		/// </summary>
		private ConferenceDtmfProfile modProfile = null;
		private ConferenceDtmfProfile partiProfile = null;

		#region Autodialout, Participant & Settings

		/// <summary>
		/// Sub-view references, each set by its Add… method. The auto dial-out, settings and mailer
		/// references are cleared again when those views close.
		/// </summary>
		private IViewConferenceParticipnat confParticipantView = null;
		private IViewAutoDialout autoDialoutView = null;
		private IViewConferenceSettings conferenceSettingView = null;
		private IViewConferenceMailSettings mailerSettingView = null;
		private IViewConferenceParticipantAdd viewConfParityAdd = null;

		/// <summary>
		/// Snapshot of device contacts taken when the add-participant view is attached. It is the
		/// source for the contact filter and for lookups that fill NumberStatus. userGroup plays
		/// the same role for group filtering.
		/// </summary>
		private List<ConferenceParticipant> allContacts;
		private List<ConferenceContactGroup> userGroup;

		#endregion

		/// <summary>
		/// Leaves user and conference unset, so any method that reads them needs one of the other
		/// constructors.
		/// </summary>
		public BlScheduleEditConference()
		{

		}

		/// <summary>
		/// Starts a new schedule. It creates a fresh conference whose call settings and mail
		/// settings are copied from the user's defaults, and marks the instance as new so AddView
		/// fills in default values.
		/// </summary>
		public BlScheduleEditConference(EnUser user)
		{
			this.user = user;
			this.conference = new EnConference();
			
			this.conference.Settings = new ConferenceSettings();
			this.conference.Settings.AutoRecord = user.ConferenceConfiguration.AutoRecord;
			this.conference.Settings.CloseOnModeratorExit = user.ConferenceConfiguration.CloseOnModeratorExit;
			this.conference.Settings.Dialout = user.ConferenceConfiguration.Dialout;
			this.conference.Settings.EnterTone = user.ConferenceConfiguration.EnterTone;
			this.conference.Settings.ExitTone = user.ConferenceConfiguration.ExitTone;
			this.conference.Settings.LectureMode = user.ConferenceConfiguration.LectureMode;
			this.conference.Settings.RollCall = user.ConferenceConfiguration.RollCall;
			this.conference.Settings.RollCallNameOnExit = user.ConferenceConfiguration.RollCallNameOnExit;
			this.conference.Settings.RollCallNameOnEntry = user.ConferenceConfiguration.RollCallNameOnEntry;
			this.conference.Settings.WaitForModerator = user.ConferenceConfiguration.WaitForModerator;
			this.conference.Settings.PlayParticipantCount = user.ConferenceConfiguration.PlayParticipantCount;

			this.conference.AutoMailSettings = new ConferenceMailSettings();
			this.conference.AutoMailSettings.LockedReminder = user.MailSettings.ConferenceLockedReminder;
			this.conference.AutoMailSettings.PostCallReport = user.MailSettings.ConferencePostCallReport;
			this.conference.AutoMailSettings.RecordingReport = user.MailSettings.ConferenceRecordingReport;
			this.conference.AutoMailSettings.ReservedConferenceStartReminder = user.MailSettings.ReservedConferenceStartReminder;
			this.conference.AutoMailSettings.ReservedConfereneStartReminderMinutes = user.MailSettings.ReservedConfereneStartReminderMinutes;
			this.conference.AutoMailSettings.StartNotification = user.MailSettings.ConferenceStartNotification;
			this.conference.AutoMailSettings.WaitForModeratorReminder = user.MailSettings.ConferenceWaitForModeratorReminder;

			this.isNewScheduling = true;
		}

		/// <summary>
		/// Edits an existing conference. Settings and AutoMailSettings are not created here, so the
		/// conference passed in must already carry them for the settings views and ValidateInput to
		/// work.
		/// </summary>
		public BlScheduleEditConference(EnUser user, EnConference conference)
		{
			this.user = user;
			this.conference = conference;

			this.isNewScheduling = false;
		}

		/// <summary>
		/// Binds the main view and fills it, either with defaults for a new schedule or with the
		/// conference's current values for an edit.
		/// </summary>
		public void AddView(IViewScheduleEditConference view)
		{
			this.view = view;
			
			if (this.isNewScheduling)
			{
				// new schedule
				if (!string.IsNullOrEmpty(user.Phone))
				{
					// Only when the user has a phone is the participant list replaced by one
					// holding the user as moderator. Otherwise the list stays as the new
					// conference created it, and the count below tolerates null.
					conference.Participants = new List<ConferenceParticipant>();
					conference.Participants.Add(new ConferenceParticipant() {
						Name = user.Name,
						DialOutNumber = Utility.GetSelvabexPhoneNumber(user.Phone, user),
						Phone = user.Phone,
						PhoneExtn = user.PhoneExtn,
						Type = ConferenceParticipantType.Moderator,
						DialOutExtn = user.PhoneExtn,
						Email = user.Email
					});
				}

				this.view.AddedParticipantCount = (conference.Participants == null ? 0 : conference.Participants.Count);
				this.view.AutoDialout = false;
				this.view.AutoDialoutStatus = OsSpecific.GetString( "DISABLED");
				
				// A new schedule defaults to 60 minutes and a room size capped at 50. For example,
				// ConfRoomSize 30 gives 30 and ConfRoomSize 200 gives 50.
				this.view.Duration = 60;
				this.view.EnableAutoDialout = this.user.ConferenceConfiguration.Dialout;
				this.view.MaxNoOfParticipant = this.user.ConfRoomSize;
				this.view.Name = this.user.Name + "'s Conference ";
				this.view.NoOfParticipant = (this.user.ConfRoomSize < 50 ? this.user.ConfRoomSize : 50);
				this.view.RepitationType = RecurringType.Never;
				// The start time is rounded up to the next quarter hour from now.
				this.view.StartDateTime = GetDefaultScheduleStartDateTime(DateTime.Now);
				// The SMS-invite option is both shown and pre-ticked according to the branding
				// check.
				this.view.SendInviteSms = this.view.ShowSendInviteSms = Common.BrandingSpecific.ShowSmsInviteOnScheduleEditView();
				this.view.SendEmailInvite = true;
			}
			else
			{
				// update schedule
				this.view.AutoDialout = (conference.AutoDialoutSettings == null ? false : true);
				this.view.AddedParticipantCount = (conference.Participants == null ? 0 : conference.Participants.Count);
				this.view.AutoDialoutStatus = (conference.AutoDialoutSettings == null ? OsSpecific.GetString("DISABLED") : OsSpecific.GetString("ENABLED"));
				this.view.Duration = conference.Duration;
				this.view.EnableAutoDialout = this.user.ConferenceConfiguration.Dialout;
				this.view.MaxNoOfParticipant = this.user.ConfRoomSize;
				this.view.Name = conference.Name;
				this.view.NoOfParticipant = conference.RoomSize;
				this.view.RepitationType = RecurringType.Never;
				this.view.StartDateTime = conference.StartTime;
				this.view.SendInviteSms = this.view.ShowSendInviteSms = Common.BrandingSpecific.ShowSmsInviteOnScheduleEditView();
				this.view.SendEmailInvite = true;


				// Old start, duration and invite title are saved here because the edit overwrites
				// the conference. The title uses the same format AfterEditSchedule builds, for
				// example "Name | <passcode label>: 1234#" for pin 1234, so the calendar entry can
				// be matched.
				this.ConferenceLastScheduleDate = conference.StartTime;
				this.conferenceLastDuration = conference.Duration;
				this.InviteTitleLast = this.conference.Name  + " | "+OsSpecific.GetString("PARTICIPNAT_PASSCODE") + ": " + conference.ParticipantPin + "#";

				if (conference.Participants == null)
				{
					conference.Participants = new List<ConferenceParticipant>();
				}
				else
				{
					// Participants are sorted by name so the list is shown in alphabetical order.
					conference.Participants.Sort(
						(ConferenceParticipant x, ConferenceParticipant y) => { return x.Name.CompareTo(y.Name); }
					);
					
					// The user's own entry is moved to the top. A participant matches if its
					// dial-out number ends with the user's raw phone or with the formatted number,
					// and its extension matches. When the user has no extension, the participant's
					// extension must also be blank. For example, user phone "5551234" matches a
					// participant dialled as "+15551234".
					if(!string.IsNullOrWhiteSpace(user.Phone))
					{
						ConferenceParticipant cp = conference.Participants.Find(
						  (ConferenceParticipant x) =>
						  {
							  return
								  (
									  x.DialOutNumber.EndsWith(user.Phone) ||
									  x.DialOutNumber.EndsWith(Utility.GetSelvabexPhoneNumber(user.Phone, user))
								  ) &&
								  (
									  (string.IsNullOrWhiteSpace(user.PhoneExtn) ? string.IsNullOrWhiteSpace(x.DialOutExtn) : x.DialOutExtn == user.PhoneExtn)
								  );
						  });

						if (cp != null)
						{
							conference.Participants.Remove(cp);
							conference.Participants.Insert(0, cp); 
						}
					}
				}
			}
		}

		/// <summary>
		/// Rounds a time up to the next quarter hour. Even an exact boundary advances, and seconds
		/// are kept. For example, 10:00 becomes 10:15, 10:07:30 becomes 10:15:30, 10:30 becomes
		/// 10:45, and 10:52 becomes 11:00.
		/// </summary>
		private DateTime GetDefaultScheduleStartDateTime(DateTime time)
		{
			int min = time.Minute;

			if (min >= 0 && min < 15)
			{
				time = time.AddMinutes(15 - min);
				return time;
			}
			else if (min >= 15 && min < 30)
			{
				time = time.AddMinutes(30 - min);
				return time;
			}
			else if (min >= 30 && min < 45)
			{
				time = time.AddMinutes(45 - min);
				return time;
			}
			else if (min >= 45)
			{
				time = time.AddMinutes(60 - min);
				return time;
			}

			return time;
		}

		#region New Schedule Creation

		/// <summary>
		/// Validates the view. On failure it only records the validation message. On success it
		/// copies name, start, duration and room size into the conference, calls the user's
		/// schedule method and maps the response code to a message for AfterScheduleConference.
		/// </summary>
		public void ScheduleConference()
		{
			if (this.ValidateInput())
			{
				conference.UserId = user.Id;
				conference.Name = this.view.Name;
				// New conferences are always created with open entry.
				conference.EntryType = ConferenceEntryType.Open;
				conference.StartTime = this.view.StartDateTime;
				conference.Duration = this.view.Duration;
				conference.RoomSize = this.view.NoOfParticipant;

				// for now we wont create recurring schedule
				conference.Recurring = false;
				conference.RecurrenceInfo = null;
				conference.RecurrenceString = string.Empty;

				string weekDaysString; string monthDaysString;
				actionResult = user.ScheduleConference(conference, view.SendInviteSms, view.SendEmailInvite, out weekDaysString, out monthDaysString);
				switch (actionResult)
				{
					case ResponseCode.Success:
						actionMessage = OsSpecific.GetString("MSG_CONF_CREATED");
						break;
					case ResponseCode.AuthenticationError:
						actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
						break;
					case ResponseCode.PasswordExpired:
						actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
						break;
					case ResponseCode.ReservedConferenceCreateNotAllowed:
						actionMessage = OsSpecific.GetString("MSG_RD_CONF_NOT_ALLOWED");
						break;
					case ResponseCode.LectureConferenceCreateNotAllowed:
						actionMessage = OsSpecific.GetString("MSG_RL_CONF_NOT_ALLOWED");
						break;
					case ResponseCode.ConcurrentConferenceScheduleNotAllowed:
						actionMessage = OsSpecific.GetString("MSG_CONCURRENT_CONF_SCH_ERR");
						break;
					default:
						// Unlisted codes get the generic failure text with the enum name appended.
						actionMessage = OsSpecific.GetString("MSG_CONF_NOT_CREATED") + actionResult.ToString();
						break;
				}
			}
		}

		/// <summary>
		/// Shows the validation message if there was one. Otherwise it shows the schedule result
		/// and closes the view only on Success, so the user can correct and retry after a failure.
		/// </summary>
		public void AfterScheduleConference()
		{
			if (this.isValidationError)
			{
				view.ShowMessage(ValidationErorMessage);
				isValidationError = false;
			}
			else
			{
				view.ShowMessage(actionMessage);
				if (actionResult == ResponseCode.Success)
					view.Close();
			}
		}

		#endregion

		#region Edit Schedule

		/// <summary>
		/// Same flow as ScheduleConference, but it updates the existing conference. On success it
		/// also prepares the data AfterEditSchedule needs for the calendar invite.
		/// </summary>
		public void EditSchedule()
		{
			if (ValidateInput())
			{
				conference.Name = this.view.Name;
				conference.EntryType = conference.EntryType;
				conference.StartTime = this.view.StartDateTime;
				conference.Duration = this.view.Duration;
				conference.RoomSize = this.view.NoOfParticipant;

				actionResult = user.EditSchedule(conference, view.SendInviteSms, view.SendEmailInvite);
				switch (actionResult)
				{
					case ResponseCode.Success:
						actionMessage = OsSpecific.GetString("MSG_CONF_UPDATED");
						
						string longLink;
						ResponseCode resCode;
						// Tries the short number-list link first and falls back to the long link
						// when the short request does not return Success.
						conferenceNumberListUrl = conference.GetNumberListUrlShort(out resCode, out longLink);
						if (resCode != ResponseCode.Success)
						{
							conferenceNumberListUrl = conference.GetNumberListUrlLong();
						}

						// The number list is loaded only if it is not already present. A load
						// failure is recorded separately and does not change the main result.
						if (conference.NumberList == null)
						{
							this.actionResult2 = conference.LoadNumberList();
							if (this.actionResult2 != ResponseCode.Success)
							{
								this.actionMessage2 = OsSpecific.GetString("MSG_CONF_NUMBERLIST_LOAD_ERROR") + actionResult2.ToString();
							} 
						}

						// For this branding, the DTMF profile is loaded for the invite. The early
						// return leaves the Success message already set.
						if (BrandingSpecific.isMidaTiaBranding())
						{
							LoadDtmfProfile();
							return;
						}
						
						break;
					case ResponseCode.ConferenceIsRunning:
						actionMessage = OsSpecific.GetString("MSG_CONF_NOT_UPDATED_RUNNING");
						break;
					case ResponseCode.AuthenticationError:
						actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
						break;
					case ResponseCode.PasswordExpired:
						actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
						break;
					case ResponseCode.ReservedConferenceCreateNotAllowed:
						actionMessage = OsSpecific.GetString("MSG_RD_CONF_NOT_ALLOWED");
						break;
					case ResponseCode.LectureConferenceCreateNotAllowed:
						actionMessage = OsSpecific.GetString("MSG_RL_CONF_NOT_ALLOWED");
						break;
					case ResponseCode.ConcurrentConferenceScheduleNotAllowed:
						actionMessage = OsSpecific.GetString("MSG_CONCURRENT_CONF_SCH_ERR");
						break;
					case ResponseCode.ConferenceNotFound:
						actionMessage = OsSpecific.GetString("MSG_EDIT_CONF_NOT_FOUND");
						break;
					default:
						actionMessage = OsSpecific.GetString("MSG_CONF_NOT_UPDATED") + actionResult.ToString();
						break;
				}
			}
		}

		/// <summary>
		/// Shows the main message, then any number-list or DTMF load error. On success it replaces
		/// the calendar entry, using the old range from the snapshot and the new range from the
		/// view. For example, an old 10:00 start with 60 minutes and a new 11:00 start with 30
		/// minutes give 10:00–11:00 replaced by 11:00–11:30.
		/// </summary>
		public void AfterEditSchedule()
		{
			if (this.isValidationError)
			{
				view.ShowMessage(ValidationErorMessage);
				isValidationError = false;
			}
			else
			{
				view.ShowMessage(actionMessage);

				if(actionResult2 != ResponseCode.Success)
				{
					view.ShowMessage(actionMessage2);
				}
				if (actionResult3 != ResponseCode.Success)
				{
					view.ShowMessage(actionMessage3);
				}

				if (actionResult == ResponseCode.Success)
				{
					string InviteTitle = this.conference.Name +" | "+ OsSpecific.GetString("PARTICIPNAT_PASSCODE") + ": " + conference.ParticipantPin + "#";
					// If no participant profile was loaded, null is passed so the template has no
					// bindings.
					List<ConferenceDtmfBinding> profile = (partiProfile == null ? null : partiProfile.Bindings);

					view.UpdateCalenderInvite(
						ConferenceLastScheduleDate, 
						ConferenceLastScheduleDate.AddMinutes(conferenceLastDuration),
						view.StartDateTime,
						view.StartDateTime.AddMinutes(view.Duration),
						InviteTitleLast, InviteTitle,
						Common.BrandingSpecific.GetMailTemplate(conference, conference.Name, user, conference.StartTime, conference.Duration, conferenceNumberListUrl, profile));
					
					view.Close();
				}
			}
		}
		
		/// <summary>
		/// Loads the conference's DTMF profiles. On success it caches the participant and moderator
		/// profiles. On failure it stores an error message that AfterEditSchedule shows.
		/// </summary>
		private ResponseCode LoadDtmfProfile()
		{
			this.actionResult3 = conference.LoadDtmfProfile();
			if (this.actionResult3 == ResponseCode.Success)
			{
				this.partiProfile = conference.GetParticipantDtmfProfile();
				this.modProfile = conference.GetModeratorDtmfProfile();
			}
			else
			{
				this.actionMessage3 = OsSpecific.GetString("MSG_SMS_INVITE_ERROR") + actionResult3.ToString();
			}

			return actionResult3;
		}

		#endregion

		#region Delete Schedule

		/// <summary>
		/// Deletes the conference by its Id with no input validation and maps the response code to
		/// a message for AfterDeleteConference.
		/// </summary>
		public void DeleteConference()
		{
			actionResult = user.DeleteConference(conference.Id);
			switch (actionResult)
			{
				case ResponseCode.Success:
					actionMessage = OsSpecific.GetString("MSG_CONF_DELETED");
					break;
				case ResponseCode.ConferenceIsRunning:
					actionMessage = OsSpecific.GetString("MSG_CONF_NOT_DELETED_RUNNING");
					break;
				case ResponseCode.AuthenticationError:
					actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
					break;
				case ResponseCode.PasswordExpired:
					actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
					break;
				case ResponseCode.ReservedConferenceCreateNotAllowed:
					actionMessage = OsSpecific.GetString("MSG_RD_CONF_NOT_ALLOWED");
					break;
				case ResponseCode.LectureConferenceCreateNotAllowed:
					actionMessage = OsSpecific.GetString("MSG_RL_CONF_NOT_ALLOWED");
					break;
				default:
					actionMessage = OsSpecific.GetString("MSG_CONF_NOT_DELETED") + actionResult.ToString();
					break;
			}
		}

		/// <summary>
		/// On success it removes the calendar entry identified by the date and title snapshot taken
		/// in AddView, then closes the view.
		/// </summary>
		public void AfterDeleteConference()
		{
			view.ShowMessage(actionMessage);
			if (actionResult == ResponseCode.Success)
			{
				view.DeleteCalenderInvite(ConferenceLastScheduleDate, InviteTitleLast);
				view.Close();
			}
		}

		#endregion

		/// <summary>
		/// Runs the checks in a fixed order and stops at the first failure, so the order decides
		/// which message the user sees. Room size must be between 3 and the user's ConfRoomSize.
		/// For example, with ConfRoomSize 25, entering 30 gives the "bigger" message ending in
		/// "25.".
		/// </summary>
		private bool ValidateInput()
		{
			if (string.IsNullOrEmpty(view.Name) || string.IsNullOrWhiteSpace(view.Name))
			{
				this.ValidationErorMessage = OsSpecific.GetString("MSG_SPECIFY_CONF_NAME");
				this.isValidationError = true;
				return false;
			}

			if (view.NoOfParticipant < 3)
			{
				this.ValidationErorMessage = OsSpecific.GetString("MSG_INVALID_LESS_PART");
				this.isValidationError = true;
				return false;
			}

			if (view.NoOfParticipant > user.ConfRoomSize)
			{
				this.ValidationErorMessage = OsSpecific.GetString("MSG_INVALID_BIGGER_PART") + user.ConfRoomSize.ToString() + ".";
				this.isValidationError = true;
				return false;
			}

			// Auto dial-out needs at least one participant to call.
			if (conference.AutoDialoutSettings != null)
			{
				if (conference.Participants == null || conference.Participants.Count == 0)
				{
					this.ValidationErorMessage = OsSpecific.GetString("MSG_PARTI_FOR_DIALOUT");
					this.isValidationError = true;
					return false;
				}
			}

			if (view.Duration == 0)
			{
				this.ValidationErorMessage = OsSpecific.GetString("MSG_INVALID_DURATION");
				this.isValidationError = true;
				return false;
			}

			// A start time earlier than the current local time is rejected.
			if (view.StartDateTime < DateTime.Now)
			{
				this.ValidationErorMessage = OsSpecific.GetString("MSG_INVALID_START_DATE");
				this.isValidationError = true;
				return false;
			}

			// When only uploaded participants may dial in, the conference needs at least one
			// participant.
			if (conference.Settings.AllowDialledInConfUserOnly)
			{
				if(conference.Participants == null || conference.Participants.Count == 0)
				{
					this.ValidationErorMessage = OsSpecific.GetString("MSG_VALIDATION_ALLOW_UPLOADED_PARTICIPANT_ONLY");
					this.isValidationError = true;
					return false;
				}
			}

			return true;
		}        

		/// <summary>
		/// Opening sub-views is ignored when no main view is bound.
		/// </summary>
		public void AskToShowAutoDialoutView()
		{
			if (this.view != null)
			{
				this.view.ShowAutoDialoutView(this);
			}
		}

		public void AskToShowParticipantView()
		{
			if (this.view != null)
			{
				this.view.ShowParticipantView(this);
			}
		}

		public void AskToShowConferenceSettingView()
		{
			this.view.ShowConferenceSettingView(this);
		}

		#region Conference Participants

		/// <summary>
		/// The participant view receives the very same list object as conference.Participants, so
		/// its changes edit the conference directly. A missing list is created first so both sides
		/// share it.
		/// </summary>
		public void AddConferenceParticipantView(IViewConferenceParticipnat confPartiView)
		{
			this.confParticipantView = confPartiView;
			if (conference.Participants == null)
			{
				this.confParticipantView.Participnats = conference.Participants = new List<ConferenceParticipant>();
			}
			else
			{
				confParticipantView.Participnats = conference.Participants;
			}
		}

		/// <summary>
		/// Refreshes the participant count on the main view. It relies on the list created or
		/// shared by AddConferenceParticipantView.
		/// </summary>
		public void BeforeCloseConferenceParticipantView()
		{
			this.view.AddedParticipantCount = conference.Participants.Count;
		}

		#endregion

		#region autodialout

		/// <summary>
		/// If the user may not use dial-out, it shows a message, switches the conference's Dialout
		/// setting off, closes the view and returns false. Otherwise it fills the view from
		/// existing settings, or with defaults when there are none.
		/// </summary>
		public bool AddAutoDialoutView(IViewAutoDialout iViewAutoDialout)
		{
			if (!user.ConferenceConfiguration.Dialout)
			{
				this.autoDialoutView = iViewAutoDialout;
				iViewAutoDialout.ShowMessage(OsSpecific.GetString("MSG_DIALOUT_NOT_ALLOWED"));
				conference.Settings.Dialout = false;
				iViewAutoDialout.AutoDialout = false;
				iViewAutoDialout.Close();
				return false;
			}

			autoDialoutView = iViewAutoDialout;
			if (user.ConferenceConfiguration.Dialout)
			{ 
				if (conference.AutoDialoutSettings == null)
				{
					// Defaults when no dial-out settings exist: alerts off with 5 minutes,
					// immediate type, a time of 5 and a participant count of 1.
					autoDialoutView.AutoDialout = false;
					autoDialoutView.MailAlert = false;
					autoDialoutView.MailAlertMinute = 5;
					autoDialoutView.SmsAlert = false;
					autoDialoutView.SmsAlertMinute = 5;
					autoDialoutView.AutoDialoutType = ConferenceAutoDialoutType.Immediate;
					autoDialoutView.AutoDialoutTime = 5;
					autoDialoutView.AutoDialoutParticipantCount = 1;
				}
				else
				{
					autoDialoutView.AutoDialout = true;
					autoDialoutView.MailAlert = conference.AutoDialoutSettings.MailAlert;
					autoDialoutView.MailAlertMinute = conference.AutoDialoutSettings.MailAlertBeforeMinutes;
					autoDialoutView.SmsAlert = conference.AutoDialoutSettings.SmsAlert;
					autoDialoutView.SmsAlertMinute = conference.AutoDialoutSettings.SmsAlertBeforeMinutes;
					autoDialoutView.AutoDialoutType = conference.AutoDialoutSettings.Type;
					// Stored seconds are shown as whole minutes, with a minimum of 1. For example,
					// 300 s shows 5, 90 s shows 1, and 30 s gives 0, which is raised to 1.
					autoDialoutView.AutoDialoutTime = conference.AutoDialoutSettings.Seconds / 60;
					if (autoDialoutView.AutoDialoutTime < 1)
						autoDialoutView.AutoDialoutTime = 1;
					autoDialoutView.AutoDialoutParticipantCount = conference.AutoDialoutSettings.ParticipantCount;
					if (autoDialoutView.AutoDialoutParticipantCount < 1)
						autoDialoutView.AutoDialoutParticipantCount = 1;
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Writes the dial-out view back to the conference. If unchecked, the settings are removed.
		/// If checked, they are created or updated. Seconds are written only for the Time type (5
		/// minutes become 300) and the participant count only for the ParticipantCount type, so
		/// other fields keep their earlier values. The view reference is then cleared.
		/// </summary>
		public void CloseAutoDialoutView()
		{
			if (!autoDialoutView.AutoDialout)
			{
				conference.AutoDialoutSettings = null;
				if (view != null)
				{
					this.view.AutoDialoutStatus = OsSpecific.GetString( "DISABLED");
				}
			}
			else
			{
				if (conference.AutoDialoutSettings == null)
					conference.AutoDialoutSettings = new ConferenceAutoDialoutSettings();

				conference.AutoDialoutSettings.Type = ConferenceAutoDialoutType.Immediate;
				conference.AutoDialoutSettings.MailAlert = autoDialoutView.MailAlert;
				conference.AutoDialoutSettings.MailAlertBeforeMinutes = autoDialoutView.MailAlertMinute;
				conference.AutoDialoutSettings.SmsAlert = autoDialoutView.SmsAlert;
				conference.AutoDialoutSettings.SmsAlertBeforeMinutes = autoDialoutView.SmsAlertMinute;
				conference.AutoDialoutSettings.Type = autoDialoutView.AutoDialoutType;
				if (autoDialoutView.AutoDialoutType == ConferenceAutoDialoutType.Time)
					conference.AutoDialoutSettings.Seconds = autoDialoutView.AutoDialoutTime * 60;
				if (autoDialoutView.AutoDialoutType == ConferenceAutoDialoutType.ParticipantCount)
					conference.AutoDialoutSettings.ParticipantCount = autoDialoutView.AutoDialoutParticipantCount;
				if (view != null)
				{
					this.view.AutoDialoutStatus = OsSpecific.GetString( "ENABLED");
				}
			}

			autoDialoutView = null;
		}
		#endregion

		#region CreferenceSettings

		/// <summary>
		/// Copies the conference's call settings into the settings view. The auto-record option is
		/// shown only when recording is not disallowed and the user may manage auto-record.
		/// </summary>
		public void AddConferenceSettingView(IViewConferenceSettings iViewConferenceSettings)
		{
			this.conferenceSettingView = iViewConferenceSettings;

			this.conferenceSettingView.AutoRecord = conference.Settings.AutoRecord;
			this.conferenceSettingView.ShowAutoRecord = !user.ConferencingRecordingDisallowed && user.ManageConferenceAutoRecordAllowed;
			this.conferenceSettingView.StopConferenceOnModeratorExit = conference.Settings.CloseOnModeratorExit;
			this.conferenceSettingView.EnterTone = conference.Settings.EnterTone;
			this.conferenceSettingView.ExitTone = conference.Settings.ExitTone;
			this.conferenceSettingView.LectureMode = conference.Settings.LectureMode;
			this.conferenceSettingView.RollCall = conference.Settings.RollCall;
			this.conferenceSettingView.RollCallNameOnEntry = conference.Settings.RollCallNameOnEntry;
			this.conferenceSettingView.RollCallNameOnExit = conference.Settings.RollCallNameOnExit;
			this.conferenceSettingView.WaitForModerator = conference.Settings.WaitForModerator;
			this.conferenceSettingView.ParticipantGate = conference.Settings.ParticipantGate;
			this.conferenceSettingView.PlayParticipantCount = conference.Settings.PlayParticipantCount;
			this.conferenceSettingView.AllowDialledInConfUserOnly = conference.Settings.AllowDialledInConfUserOnly;
		}

		/// <summary>
		/// Copies every setting shown in the view back to the conference; Dialout is not among
		/// them. It then drops the view reference, so it expects AddConferenceSettingView to have
		/// run first.
		/// </summary>
		public void AskToCloseConferenceSettingView()
		{
			conference.Settings.AutoRecord = conferenceSettingView.AutoRecord;
			conference.Settings.CloseOnModeratorExit = conferenceSettingView.StopConferenceOnModeratorExit;
			conference.Settings.EnterTone = conferenceSettingView.EnterTone;
			conference.Settings.ExitTone = conferenceSettingView.ExitTone;
			conference.Settings.LectureMode = conferenceSettingView.LectureMode;
			conference.Settings.RollCall = conferenceSettingView.RollCall;
			conference.Settings.RollCallNameOnEntry = conferenceSettingView.RollCallNameOnEntry;
			conference.Settings.RollCallNameOnExit = conferenceSettingView.RollCallNameOnExit;
			conference.Settings.WaitForModerator = conferenceSettingView.WaitForModerator;
			conference.Settings.ParticipantGate = conferenceSettingView.ParticipantGate;
			conference.Settings.PlayParticipantCount = conferenceSettingView.PlayParticipantCount;
			conference.Settings.AllowDialledInConfUserOnly = conferenceSettingView.AllowDialledInConfUserOnly;
			
			this.conferenceSettingView = null;
		}

		#endregion

		#region Mailer settings

		public void AskToShowMailerSettingsView()
		{
			this.view.ShowMailerSettingsView(this);
		}

		/// <summary>
		/// Copies the mail settings into the view. The recording report option is hidden when
		/// recording is disallowed.
		/// </summary>
		public void AddConferenceMailerSettingsView(IViewConferenceMailSettings view)
		{
			this.mailerSettingView = view;
			
			view.ConferenceLockedReminder = conference.AutoMailSettings.LockedReminder;
			view.ConferencePostCallReport = conference.AutoMailSettings.PostCallReport;
			view.ConferenceRecordingReport = conference.AutoMailSettings.RecordingReport;
			view.ShowConferenceRecordingReport = !user.ConferencingRecordingDisallowed;
			view.ConferenceStartNotification = conference.AutoMailSettings.StartNotification;
			view.ConferenceWaitForModeratorReminder = conference.AutoMailSettings.WaitForModeratorReminder;
			view.ReservedConferenceStartReminder = conference.AutoMailSettings.ReservedConferenceStartReminder;
			view.ReservedConfereneStartReminderMinutes = conference.AutoMailSettings.ReservedConfereneStartReminderMinutes;
			// A stored reminder time of 0 is shown as 5 minutes.
			if (view.ReservedConfereneStartReminderMinutes == 0)
				view.ReservedConfereneStartReminderMinutes = 5;
		}

		/// <summary>
		/// Can be called repeatedly while the mailer view is attached, and does nothing after
		/// ConferenceMailerViewClose.
		/// </summary>
		public void UpdateMailerSettings()
		{
			if (this.mailerSettingView != null)
			{
				conference.AutoMailSettings.LockedReminder = mailerSettingView.ConferenceLockedReminder;
				conference.AutoMailSettings.PostCallReport = mailerSettingView.ConferencePostCallReport;
				conference.AutoMailSettings.RecordingReport = mailerSettingView.ConferenceRecordingReport;
				conference.AutoMailSettings.StartNotification = mailerSettingView.ConferenceStartNotification;
				conference.AutoMailSettings.WaitForModeratorReminder = mailerSettingView.ConferenceWaitForModeratorReminder;
				conference.AutoMailSettings.ReservedConferenceStartReminder = mailerSettingView.ReservedConferenceStartReminder;
				// With the start reminder off, the minutes are forced to 0 in both the view and
				// the conference.
				if (!mailerSettingView.ReservedConferenceStartReminder)
					mailerSettingView.ReservedConfereneStartReminderMinutes = 0;
				conference.AutoMailSettings.ReservedConfereneStartReminderMinutes = mailerSettingView.ReservedConfereneStartReminderMinutes;
			}
		}

		public void ConferenceMailerViewClose()
		{
			this.mailerSettingView = null;
		}

		#endregion
		#region Add Participant

		public void AskToShowAddParticipantView()
		{
			confParticipantView.ShowAddParticipantView(this);
		}

		/// <summary>
		/// Prepares the add-participant view. NumberStatus gets one key per distinct contact id,
		/// and a null value means the contact is not selected. Contacts whose ids collide share one
		/// key.
		/// </summary>
		public void AddPariticipnatAddView(IViewConferenceParticipantAdd view)
		{
			this.viewConfParityAdd = view;

			if (this.user.ConfContactGroups != null)
			{
				this.viewConfParityAdd.AllGroups = new List<ConferenceContactGroup>(this.user.ConfContactGroups);
				this.userGroup = new List<ConferenceContactGroup>(this.user.ConfContactGroups);
			}
			else
			{
				this.userGroup = this.viewConfParityAdd.AllGroups = new List<ConferenceContactGroup>();
			}
			
			viewConfParityAdd.SelectedGroups = new List<ConferenceContactGroup>();
						
			// Contacts are fetched twice so the view's list and the filter source are separate
			// lists.
			allContacts = new List<ConferenceParticipant>(OsSpecific.GetAllContacts());
			view.AllContacts = new List<ConferenceParticipant>(OsSpecific.GetAllContacts());

			view.NumberStatus = new Dictionary<string, ConferenceParticipant>();
			
			foreach (ConferenceParticipant parti in allContacts)
			{
				if (!view.NumberStatus.ContainsKey(Utility.GetContactId(parti)))
				{
					view.NumberStatus.Add(Utility.GetContactId(parti), null);
				}
			}

			// Existing participants whose id matches a contact are marked as selected with the
			// contact whose dial-out number and extension match exactly. If no contact matches
			// that way, the value stays null.
			if (conference.Participants != null && conference.Participants.Count > 0)
			{
				foreach (ConferenceParticipant parti in conference.Participants)
				{
					if (view.NumberStatus.ContainsKey(Utility.GetContactId(parti)))
					{
						view.NumberStatus[Utility.GetContactId(parti)] = allContacts.Find(
						  (ConferenceParticipant obj) =>
						  { return obj.DialOutNumber == parti.DialOutNumber && obj.DialOutExtn == parti.DialOutExtn; });
					}
				}
			}
		}

		public void AfterAddPariticipnatAddView()
		{
			viewConfParityAdd.ReloadGroups();
			viewConfParityAdd.ReloadContacts();
		}

		/// <summary>
		/// Case-insensitive substring filter on group names. For example, "sal" matches "Sales
		/// Team". A blank key restores a copy of all groups.
		/// </summary>
		public void AskToFilterGroup(string key)
		{
			if (viewConfParityAdd != null)
			{
				if (string.IsNullOrWhiteSpace(key) || string.IsNullOrEmpty(key))
				{
					viewConfParityAdd.AllGroups = new List<ConferenceContactGroup>(userGroup);
					viewConfParityAdd.ReloadGroups();

					return;
				}

				key = key.ToUpper();
				List<ConferenceContactGroup> newList = new List<ConferenceContactGroup>();

				foreach (ConferenceContactGroup group in userGroup)
				{
					if (group.Name.ToUpper().Contains(key))
					{
						newList.Add(group);
					}
				}

				viewConfParityAdd.AllGroups = newList;
				viewConfParityAdd.ReloadGroups();
			}
		}

		/// <summary>
		/// Filters contacts by name or dial-out number, case-insensitively. A blank key restores
		/// all contacts.
		/// </summary>
		public void AskToFilterContacts(string key)
		{
			if (viewConfParityAdd != null)
			{
				if (string.IsNullOrWhiteSpace(key) || string.IsNullOrEmpty(key))
				{
					viewConfParityAdd.AllContacts = new List<ConferenceParticipant>(allContacts);
					viewConfParityAdd.ReloadContacts();

					return;
				}

				key = key.ToUpper();
				List<ConferenceParticipant> newList = new List<ConferenceParticipant>();

				foreach (ConferenceParticipant parti in allContacts)
				{
					if (parti.Name.ToUpper().Contains(key) || parti.DialOutNumber.ToUpper().Contains(key))
					{
						newList.Add(parti);
					}
				}

				viewConfParityAdd.AllContacts = newList;
				viewConfParityAdd.ReloadContacts();
			}
		}

		/// <summary>
		/// Adds a manually entered participant. The checks run in this order: phone, name, an email
		/// that is optional but validated when given, and duplicates. Returns true only when the
		/// participant was added.
		/// </summary>
		public bool AddSingalParticipant(string name, string email, string phone, string extension)
		{
			if (viewConfParityAdd != null)
			{
				if (string.IsNullOrWhiteSpace(phone))
				{
					viewConfParityAdd.ShowMessage(OsSpecific.GetString("MSG_SPECIFY_PARTI_NUM"));
					return false;
				}

				if (string.IsNullOrWhiteSpace(name))
				{
					viewConfParityAdd.ShowMessage(OsSpecific.GetString("MSG_SPECIFY_PARTI_NAME"));
					return false;
				}

				if (!string.IsNullOrWhiteSpace(email) && !Utility.IsValidEmail(email))
				{
					viewConfParityAdd.ShowMessage(OsSpecific.GetString("MSG_SPECIFY_EMAIL"));
					return false;
				}

				// A number counts as a duplicate if its contact id is already marked selected, or
				// if a participant has the exact same dial-out number and extension.
				if ((viewConfParityAdd.NumberStatus.ContainsKey(Utility.GetContactId(phone, extension)) &&
					viewConfParityAdd.NumberStatus[Utility.GetContactId(phone, extension)] != null) || // check from all contact list & preselected group
					conference.Participants.Find((ConferenceParticipant obj) => { return obj.DialOutNumber == phone && obj.DialOutExtn == extension; }) != null)
				{
					viewConfParityAdd.ShowMessage(OsSpecific.GetString("MSG_NUM_EXTIST"));
					return false;
				}

				ConferenceParticipant newParti = new ConferenceParticipant() {
					Name = name, 
					Email = email, 
					DialOutNumber = phone, 
					DialOutExtn = extension,
					Type = ConferenceParticipantType.Participant
				};

				conference.Participants.Add(newParti);
				this.viewConfParityAdd.ShowMessage(OsSpecific.GetString("MSG_PARTI_ADDED"));

				return true;
			}

			return false;
		}

		/// <summary>
		/// Merges the add-participant view's choices into the conference when that view closes,
		/// then re-sorts and moves the user's entry to the top.
		/// </summary>
		public void BeforeClose()
		{
			if (viewConfParityAdd != null)
			{
				// Every contact of each selected group is marked as selected, as long as its id is
				// among the known contacts.
				foreach (ConferenceContactGroup group in viewConfParityAdd.SelectedGroups)
				{
					if (group.Contacts != null)
					{
						foreach (ConferenceParticipant parti in group.Contacts)
						{
							if (viewConfParityAdd.NumberStatus.ContainsKey(Utility.GetContactId(parti)))
							{
								viewConfParityAdd.NumberStatus[Utility.GetContactId(parti)] = allContacts.Find(
								  (ConferenceParticipant obj) =>
								  { return obj.DialOutNumber == parti.DialOutNumber && obj.DialOutExtn == parti.DialOutExtn; });
							}
						}
					}  
				}

				List<ConferenceParticipant> singleParti = new List<ConferenceParticipant>();
				List<ConferenceParticipant> preParti = new List<ConferenceParticipant>();
				// Participants whose contact is marked are kept and their mark is cleared, so the
				// loop below does not add them a second time. Other participants are kept
				// unchanged.
				foreach (ConferenceParticipant parti in conference.Participants)
				{
					if (viewConfParityAdd.NumberStatus.ContainsKey(Utility.GetContactId(parti)) &&
						viewConfParityAdd.NumberStatus[Utility.GetContactId(parti)] != null)
					{
						preParti.Add(parti);
						viewConfParityAdd.NumberStatus[Utility.GetContactId(parti)] = null;
					}
					else
					{
						singleParti.Add(parti);
					}
				}

				conference.Participants.Clear();
				conference.Participants.AddRange(preParti);
				conference.Participants.AddRange(singleParti);
				// Any contact still marked is newly chosen and is added as a copy of the contact.
				foreach (string num in viewConfParityAdd.NumberStatus.Keys)
				{
					if (viewConfParityAdd.NumberStatus[num] != null)
					{
						conference.Participants.Add(Utility.GetParticipantCopy(viewConfParityAdd.NumberStatus[num]));
					}
				}

			}

			// Sorting and moving the user's entry to the top run even when no add-participant view
			// is attached.
			conference.Participants.Sort(
				(ConferenceParticipant x, ConferenceParticipant y) => { return x.Name.CompareTo(y.Name); }
			);

			if (!string.IsNullOrWhiteSpace(user.Phone))
			{
				ConferenceParticipant cp = conference.Participants.Find(
				  (ConferenceParticipant x) =>
				  {
					  return
						  (
							  x.DialOutNumber.EndsWith(user.Phone) ||
							  x.DialOutNumber.EndsWith(Utility.GetSelvabexPhoneNumber(user.Phone, user))
						  ) &&
						  (
							  (string.IsNullOrWhiteSpace(user.PhoneExtn) ? string.IsNullOrWhiteSpace(x.DialOutExtn) : x.DialOutExtn == user.PhoneExtn)
						  );
				  });

				if (cp != null)
				{
					conference.Participants.Remove(cp);
					conference.Participants.Insert(0, cp);
				}
			}

			// Hands the rebuilt list back to the participant view.
			confParticipantView.Participnats = conference.Participants;
		} 
		#endregion
	}
}
