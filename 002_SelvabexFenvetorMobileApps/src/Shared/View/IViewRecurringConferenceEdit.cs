/*
 * Edits a recurring conference's name, start, int duration and SMS and email invite flags, and
 * manages matching calendar entries through delete and update callbacks before CloseView.
 */
using System;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface  IViewRecurringConferenceEdit
	{
		string Name{ get; set; }

		DateTime StartDateTime{ get; set; }

		int Duration{ get; set; }

		bool ShowSendInviteSms{get; set;}

		bool SendInviteSms { get; set; }

		bool SendEmailInvite { get; set; }

		void ShowMessage(string message);

		/// <summary>
		/// Takes the old invite's date and last title, whereas the update call takes old and new
		/// start and end pairs, old and new titles and a mail template.
		/// </summary>
		void DeleteCalenderInvite (DateTime InviteDate ,string inviteTitleLast);

		/// <summary>
		/// Returns void here, whereas the schedule-edit view's variant returns bool.
		/// </summary>
		void UpdateCalenderInvite (DateTime inviteStartDate, DateTime inviteEndDate, DateTime newInviteStartDate, DateTime newInviteEndDate, string inviteTitleLast, string inviteTitle, string mailTemplate);

		void CloseView();

	}
}
