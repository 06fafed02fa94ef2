/*
 * Contract for scheduling or editing a conference: name, start, int duration, participant limits,
 * a RecurringType choice, auto-dialout state and invite flags. Sub-screens for auto-dialout,
 * participants, conference settings and mailer settings each receive the same
 * BlScheduleEditConference instance. Calendar updates and deletion confirmation return bool
 * results to the caller.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewScheduleEditConference
	{
		string Name{ get; set; }

		DateTime StartDateTime{ get; set; }

		int Duration{ get; set; }

		/// <summary>
		/// MaxNoOfParticipant and NoOfParticipant are separate ints, so the view can hold both a
		/// cap and a current value.
		/// </summary>
		int MaxNoOfParticipant{ get; set; }

		int NoOfParticipant{ get; set; }

		RecurringType RepitationType{ get; set; }

		/// <summary>
		/// Maps each RecurringType to a string label; RepitationType holds the chosen key.
		/// </summary>
		Dictionary<RecurringType,string> RepitationList{ get; set; }

		/// <summary>
		/// EnableAutoDialout and AutoDialout are separate flags, with AutoDialoutStatus text and
		/// AddedParticipantCount beside them.
		/// </summary>
		bool EnableAutoDialout { get; set; }

		bool AutoDialout { get; set; }

		string AutoDialoutStatus { get; set; }

		int AddedParticipantCount { get; set; }

		bool ShowSendInviteSms{get; set;}

		bool SendInviteSms { get; set; }

		bool SendEmailInvite { get; set; }

		void ShowMessage(string message);

		void ShowAutoDialoutView(BlScheduleEditConference blScheduleEditConference);

		void ShowParticipantView(BlScheduleEditConference blScheduleEditConference);

		void ShowConferenceSettingView(BlScheduleEditConference blScheduleEditConference);

		void ShowMailerSettingsView(BlScheduleEditConference blScheduleEditConference);

		/// <summary>
		/// Returns bool, letting the caller branch on the answer.
		/// </summary>
		bool DeleteConfermation ();

		/// <summary>
		/// Unlike the recurring-edit view, both calendar calls here return bool.
		/// </summary>
		bool UpdateCalenderInvite (DateTime inviteStartDate, DateTime inviteEndDate, DateTime newInviteStartDate, DateTime newInviteEndDate, string inviteTitleLast, string inviteTitle, string mailTemplate);

		bool DeleteCalenderInvite (DateTime InviteDate ,string inviteTitleLast);
	   
		void Close ();
	}
}
