/*
 * Pages a user's conference logs backwards in time into a list view, keeps every loaded log for
 * searching, and feeds three deeper screens: one log's summary, its participants, and one
 * participant's details. AddView must come first, as it sets the dates, the lists and the
 * seven-day range. Each load is AskToLoadLogs followed by AfterAskToLoadLogs, which pass the
 * result, the message and the page through fields. The detail screens form a chain: each Add
 * method reads the selection of the screen above it, so they must be added in that order.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;


namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
	public class BlConferenceLog
	{
		private EnUser user;
		private IViewConferenceLog view;
		private IViewConferenceLogDetail conferenceLogDetailView;
		private IViewConferenceParticipantLog confPartiLogView; 
		private IViewConferenceParticipantLogDetail confPartiLogDetailView;
		/// <summary>
		/// Written by AskToLoadLogs and read by AfterAskToLoadLogs; the message is only set for
		/// results other than Ok.
		/// </summary>
		ResponseCode actionResult = ResponseCode.NoResponse;
		string actionMessage = String.Empty;

		private DateTime startDate;
		private DateTime endDate;
		/// <summary>
		/// Every log loaded so far, unfiltered; searches filter this list, while the view holds the
		/// filtered copy.
		/// </summary>
		private List<ConferenceCdr> conferenceLog;
		private List<ConferenceCdr> newlogs;

		/// <summary>
		/// Counts the immediate retry after an empty page. Only a non-empty page resets it, so
		/// after two empty pages in a row, later empty pages do not retry.
		/// </summary>
		private int retryedCount;
		private int logRange;

		public BlConferenceLog (EnUser user)
		{
			this.user = user;
		}

		/// <summary>
		/// A null list gives 0. Each participant's time is rounded up on its own before summing, so
		/// 2.1 and 0.5 minutes give 3 + 1 = 4, not 3.
		/// </summary>
		double GetParticipantsTotalUsage (List<ParticipantCdr> participantsLogs)
		{
			double totalUsage = 0;
			if (participantsLogs != null) {

				foreach (ParticipantCdr contact in participantsLogs) {
					totalUsage += Math.Ceiling (contact.DisconnectionTime.Subtract (contact.JoinTime).TotalMinutes);
				}
			}
			return totalUsage;
		}


		public void AddView (IViewConferenceLog view)
		{
			this.view = view;
			this.view.EndDate = this.endDate = DateTime.Now;
			// Starting one day ahead makes the first load end today: with now as the 10th, start
			// is the 11th and the first window ends on the 10th.
			this.view.StartDate = this.startDate = this.endDate.AddDays (1);
			this.view.ConferenceLog = new List<ConferenceCdr> (); 
			this.view.TotalUsage = 0;
			this.view.MoreDataAvailable = true;
			this.conferenceLog = new List<ConferenceCdr> ();
			this.newlogs = new List<ConferenceCdr> ();
			logRange = 7;
		}


		public void AskToLoadLogs ()
		{

			// With now as the 10th and logRange 7, the first window runs from the 3rd to the 10th.
			// After success the range is 14, so the next window ends on the 2nd and starts 14 days
			// before that.
			DateTime end = this.startDate.AddDays (-1);
			DateTime start = end.AddDays (-logRange);

			newlogs = user.GetConferenceLog (start, end, out actionResult);
			if (actionResult == ResponseCode.Ok) {
				// The start moves back only on Ok, so a failed call asks for the same window
				// again.
				view.StartDate = this.startDate = start;
				if (newlogs == null || newlogs.Count == 0) {

					// An empty page doubles the range and retries at once from the new start. A
					// second empty page only doubles the range and leaves the next load to the
					// next call.
					if (this.retryedCount < 1) {
						logRange *= 2;
						this.retryedCount++;
						AskToLoadLogs ();
					} else {
						this.logRange *= 2;
					}
					return;
				} else {
					this.retryedCount = 0;
					this.logRange *= 2;


					for (int i = 0; i < newlogs.Count; i++) {
						this.conferenceLog.Add (newlogs [i]);
					}
				}
			} else {


				switch (actionResult) {
				case ResponseCode.AuthenticationError:
					actionMessage = OsSpecific.GetString ("MSG_AUTH_ERROR");
					break;
				case ResponseCode.NoLogsAvaiable:
					actionMessage = OsSpecific.GetString ("MSG_NO_LOGS_AVAIABLE");
					break;
				case ResponseCode.LoginPasswordExpired:
					actionMessage = OsSpecific.GetString ("MSG_PASSWORD_EXPIRE");
					break;
				default:
                    // Codes not listed add their name to the generic load error.
                    actionMessage = OsSpecific.GetString("MSG_CONF_LOG_LOAD_ERROR") + actionResult.ToString();
					break;
				}

			}
		}

		public void AfterAskToLoadLogs ()
		{
            if (actionResult != ResponseCode.Ok) {
				view.ShowError (actionMessage);
				// This result also turns off MoreDataAvailable, so the view stops asking for older
				// pages.
				if (actionResult == ResponseCode.NoLogsAvaiable) {
					view.MoreDataAvailable = false;
					view.ReloadView ();
				}
			} else if (newlogs != null) {
				// Usage is added from the whole page before filtering, so the total also counts
				// logs hidden by the search.
				foreach (ConferenceCdr log in newlogs) {
					view.TotalUsage += GetParticipantsTotalUsage (log.Participants);
				} 
				if (!String.IsNullOrEmpty (view.SearchText)) {
					// The page gets the same filter as the shown list, so the appended rows still
					// match the search.
					newlogs = GetFilteredConferenceLogs (view.SearchText, newlogs);
				}
				foreach (ConferenceCdr log in newlogs) {
					view.ConferenceLog.Add (log);
				}
				// Clearing the page keeps a second call from adding it twice.
				newlogs.Clear ();
			} 
			view.ReloadView ();

			return;
		}


		public void AskToFilterConferenceLogs ()
		{
			if (conferenceLog != null) {
				// Filters the full list, not the shown one, so widening the search brings hidden
				// logs back.
				view.ConferenceLog = GetFilteredConferenceLogs (view.SearchText, conferenceLog);
				view.ReloadView ();
			}
		}

		/// <summary>
		/// A null list gives null and empty text gives a copy. Otherwise the match ignores case and
		/// looks anywhere in Name, so "sales" matches "Weekly Sales Call".
		/// </summary>
		private List<ConferenceCdr> GetFilteredConferenceLogs (string searchText, List<ConferenceCdr> completeList)
		{
			if (completeList == null) {
				return null;
			}
			if (string.IsNullOrEmpty (searchText)) {
				return new List<ConferenceCdr> (completeList);
			}
			searchText = searchText.ToLower ();
			List<ConferenceCdr> lstLogView = new List<ConferenceCdr> ();

			foreach (ConferenceCdr log in completeList) {
				if (log.Name.ToLower ().Contains (searchText)) {
					lstLogView.Add (log);
				}
			}

			return lstLogView;
		}

		public void AskToShowConferenceLogDetail ()
		{
			if (view.SelectedLog != null) {
				view.ShowConferenceLogDetailView (this);
			}
		}

		/// <summary>
		/// Call only after a log is selected, since every value reads view.SelectedLog. A
		/// conference from 10:00 to 10:30:20 shows a Duration of 31 minutes.
		/// </summary>
		public void AddConferenceLogDetailView (IViewConferenceLogDetail viewConferenceLogDetail)
		{
			this.conferenceLogDetailView = viewConferenceLogDetail;

			conferenceLogDetailView.ConferenceName = view.SelectedLog.Name;
			conferenceLogDetailView.ConfermationCode = view.SelectedLog.ConfirmationCode;
			conferenceLogDetailView.Duration = Math.Ceiling (view.SelectedLog.ClosingTime.Subtract (view.SelectedLog.StartTime).TotalMinutes);
			conferenceLogDetailView.StartTime = view.SelectedLog.StartTime;
			conferenceLogDetailView.TotalParticipant = view.SelectedLog.Participants == null ? 0 : view.SelectedLog.Participants.Count;
			conferenceLogDetailView.TotalUsage = GetParticipantsTotalUsage (view.SelectedLog.Participants);
		}


		public void AskToShowConferenceParticipantLog ()
		{
			// Needs AddConferenceLogDetailView to have run first. With no participants, the list
			// screen is not opened.
			if (conferenceLogDetailView.TotalParticipant > 0) {
				conferenceLogDetailView.ShowConferenceParticipantLogs (this);
			}
		}

		public void AddConferenceParticipantLogView (IViewConferenceParticipantLog viewConferenceParticipantLog)
		{
			this.confPartiLogView = viewConferenceParticipantLog;
			// The view gets the selected log's own list, not a copy, and filtering always starts
			// again from that list.
			confPartiLogView.Participants = view.SelectedLog.Participants;
		}

		public void AskToFilterParticipantsLogs ()
		{
			if (view.SelectedLog.Participants != null) {
				confPartiLogView.Participants = GetFilteredParticipants (confPartiLogView.SearchText, view.SelectedLog.Participants);
				confPartiLogView.ReloadView ();
			}
		}

		private List<ParticipantCdr> GetFilteredParticipants (string searchText, List<ParticipantCdr> completeList)
		{
			if (completeList == null) {
				return null;
			}
			if (string.IsNullOrEmpty (searchText)) {
				return new List<ParticipantCdr> (completeList);
			}
			searchText = searchText.ToLower ();
			List<ParticipantCdr> lstPartiLogView = new List<ParticipantCdr> ();
			foreach (ParticipantCdr part in completeList) {
				// A participant matches when the lower-cased text appears in either Phone or Name.
				if (part.Phone.ToLower ().Contains (searchText) || part.Name.ToLower ().Contains (searchText)) {
					lstPartiLogView.Add (part);
				}
			}
			return lstPartiLogView;
		}

		public void AskToShowParticipantLogDetail ()
		{
			if (confPartiLogView.SelecedParticipant != null) {
				confPartiLogView.ShowParticipantLogDetialView (this);
			}
		}


		public void AddConferenceParticipantLogDetail (IViewConferenceParticipantLogDetail viewConferenceParticipantLogDetail)
		{
			this.confPartiLogDetailView = viewConferenceParticipantLogDetail;
			// Reads the participant chosen on the participant list screen. Any direction other
			// than Inbound shows the OUTBOUND text, and any type other than Moderator shows the
			// PARTICIPNAT text.
			confPartiLogDetailView.Direction = (confPartiLogView.SelecedParticipant.Direction == CallDirection.Inbound) ? OsSpecific.GetString ("INBOUND") : OsSpecific.GetString ("OUTBOUND");
			confPartiLogDetailView.Duration = Math.Ceiling (confPartiLogView.SelecedParticipant.DisconnectionTime.Subtract (confPartiLogView.SelecedParticipant.JoinTime).TotalMinutes);
			confPartiLogDetailView.JoinTime = confPartiLogView.SelecedParticipant.JoinTime;
			confPartiLogDetailView.Name = confPartiLogView.SelecedParticipant.Name;
			confPartiLogDetailView.Type = (confPartiLogView.SelecedParticipant.Type == ConferenceParticipantType.Moderator) ? OsSpecific.GetString ("CHAIRPERSON") : OsSpecific.GetString ("PARTICIPNAT");
			confPartiLogDetailView.Phone = confPartiLogView.SelecedParticipant.Phone;
		}
	}
}
