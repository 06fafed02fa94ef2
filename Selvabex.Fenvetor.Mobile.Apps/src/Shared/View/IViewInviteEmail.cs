/*
 * Manages a list of invitee emails with reload, add-invitee, error and message-and-close
 * callbacks.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewInviteEmail
	{
		List<String> Emails{ get; set; }

		void ReloadEmails();

		void ShowInviteeAddView(Blinvite blInvite);

		/// <summary>
		/// Takes the work to run, a follow-up action and a title.
		/// </summary>
		void ExecuteInProgressBar(Action inProgressBar, Action afterProgressBar, string title);

		void ShowError(string error);

		void ShowMessageAndCloseView(string msg);
	}
}
