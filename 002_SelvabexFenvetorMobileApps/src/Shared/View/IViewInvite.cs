/*
 * Holds a conference's start time, duration, input-enable flag and EnConference for an invite
 * screen, and offers calendar, SMS and email outlets; the email outlet takes a Blinvite instance
 * rather than text.
 */
using System;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.View
{
	public interface IViewInvite
	{
		DateTime ConferenceStartTime {
			get;
			set;
		}

		/// <summary>
		/// Duration is carried as text here, unlike the int Duration of the scheduling views.
		/// </summary>
		string ConferenceDuration {
			get;
			set;
		}

		bool EnableInput{ get; set; }

		EnConference Conference {
			get;
			set;
		}

		void ShowCalenderInvite(string inviteMail);

		void ShowSmsInvite(string smsInvite);

		void ShowMessage(string message);

		void ShowEmailInviteView(Blinvite blInvite);
	}
}
