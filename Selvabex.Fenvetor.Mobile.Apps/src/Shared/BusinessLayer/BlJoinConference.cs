/*
 * Drives a join-conference screen. It loads the conference's dial-in numbers into two
 * index-aligned view lists, filters them by search text, dials a chosen number with the moderator
 * PIN appended, or requests a dial-out to the user's own phone. The work methods (LoadNumberList,
 * AskToCallMe) set actionResult and actionMessage, and the paired After methods read them to
 * update the view. AddIViewJoinConference must come first because it creates the lists that the
 * other methods fill.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
	public class BlJoinConference
	{
		private EnConference Conference;
		private EnUser User;
		private ResponseCode actionResult = ResponseCode.NoResponse;
		private string actionMessage = string.Empty;
		private IViewJoinConference joinConferenceView; 

		public BlJoinConference (EnConference conference, EnUser user)
		{
			this.Conference = conference;
			this.User = user;
		}


		public void AddIViewJoinConference(IViewJoinConference view)
		{
			joinConferenceView = view;

		
			// Numbers and NumberDescription are parallel lists: entry i of each describes the same
			// dial-in number.
			joinConferenceView.Numbers = new List<string> ();
			joinConferenceView.NumberDescription = new List<string> ();

		}

		public void LoadNumberList()
		{
			// An already loaded list skips the server call, and setting Ok lets
			// AfterLoadNumberList proceed.
			if (Conference.NumberList != null)
			{
				actionResult = ResponseCode.Ok;
				return;
			}
			actionResult = Conference.LoadNumberList ();
			if (actionResult != ResponseCode.Ok) {
				// An expired password gets its own message, and other failures append the code
				// name.
				if (actionResult == ResponseCode.LoginPasswordExpired) {

					actionMessage = OsSpecific.GetString ("MSG_PASSWORD_EXPIRE");
				} else {
					actionMessage = OsSpecific.GetString ("MSG_CONF_NUMBERLIST_LOAD_ERROR") + actionResult.ToString ();

				}
			}
		}

		public bool AfterLoadNumberList ()
		{
			// On a failed load, the view shows the error and closes, and false tells the caller
			// not to continue.
			if (actionResult != ResponseCode.Ok) {
				joinConferenceView.ShowError (actionMessage);
				joinConferenceView.Close ();
				return false;
			}
			// Prefills the call-me number with the user's stored local phone number.
			joinConferenceView.LocalNumber = User.GetLocalPhoneNumber ();

			foreach (ConferenceNumber number in Conference.NumberList.Numbers) {
				joinConferenceView.Numbers.Add (number.Number);
				joinConferenceView.NumberDescription.Add (number.Description);
			}
			joinConferenceView.ReloadView ();
			return true;
		}

		public void AskToJoinConference(String number){
					if (joinConferenceView != null) {
						// The dial string is the number, two commas, the moderator PIN and '#'.
						// For example, number "1000" with PIN "42" gives "1000,,42#". A non-empty
						// return is treated as error text.
						var result = joinConferenceView.CallToConference (number + ",," + Conference.ModeratorPin + "#");
						if (result.Length > 0) {
							joinConferenceView.ShowError (result);
						}
					}
				}

		public void AskToCallMe()
		{
			// If dial-out is off in the conference settings, the method stops before a number is
			// built or a request is sent.
			if (!Conference.Settings.Dialout)
			{
				actionResult = ResponseCode.InvalidDataOrArgument;
				actionMessage = OsSpecific.GetString ("MSG_DIALOUT_NOT_ALLOWED");
				return;
			}



			// The number to dial is derived from the view's local number and the user, and a blank
			// result is rejected.
			string toDialNumber = Utility.GetSelvabexPhoneNumber (joinConferenceView.LocalNumber, User);
			if (String.IsNullOrEmpty (toDialNumber) || String.IsNullOrWhiteSpace (toDialNumber))
			{
				actionResult = ResponseCode.InvalidDataOrArgument;
				actionMessage = OsSpecific.GetString ("MSG_SPECIFY_DIALOUT_NUM");
				return;
			}

			// The request carries one participant: the user, marked as moderator, at the derived
			// number.
			ConferenceParticipant part = new ConferenceParticipant ();

			part.Name = User.Name;
			part.Type = ConferenceParticipantType.Moderator;
			part.DialOutNumber = toDialNumber;

			List<ConferenceParticipant> participants = new List<ConferenceParticipant> ();
			participants.Add (part);

			actionResult = Conference.Dialout (participants);

			switch (actionResult)
			{
			case ResponseCode.Ok:
				// After a successful dial-out, an edited local number is saved on the user, but
				// only when it differs from the stored one.
				if (joinConferenceView.LocalNumber != User.GetLocalPhoneNumber ())
				{
					User.SetLocalPhoneNumber (joinConferenceView.LocalNumber);
				}
				actionMessage = OsSpecific.GetString ("MSG_CALL_ME_CLEAR");
				break;
			case ResponseCode.AuthenticationError:
				actionMessage = OsSpecific.GetString ("MSG_AUTH_ERROR");
				break;
			case ResponseCode.LoginPasswordExpired:
				actionMessage = OsSpecific.GetString ("MSG_PASSWORD_EXPIRE");
				break;
			case ResponseCode.ReservedConferencingNotAllowed:
				actionMessage = OsSpecific.GetString ("MSG_RD_CONF_NOT_ALLOWED");
				break;
			case ResponseCode.ReservationLessConferencingNotAllowed:
				actionMessage = OsSpecific.GetString ("MSG_RL_CONF_NOT_ALLOWED");
				break;
			case ResponseCode.ConferenceScheduledForLaterTime:
				actionMessage = OsSpecific.GetString ("MSG_CONF_DIALOUT_TIME_ERROR");
				break;
			default:
				actionMessage = OsSpecific.GetString ("MSG_CALL_ME_FAILED") + actionResult.ToString ();
				break;
			}

		}

		public void AfterCallMe()
		{
			// A failure keeps the view open so the user can retry, while success shows the message
			// and closes the view.
			if (actionResult != ResponseCode.Ok) {
				joinConferenceView.ShowError (actionMessage);
			} else {
				joinConferenceView.ShowMessage (actionMessage);
				joinConferenceView.Close ();
			}
		}

		public void AskToFilterLogs()
		{
			if (joinConferenceView != null)
			{
				// Both lists are cleared together so they stay aligned.
				joinConferenceView.Numbers.Clear ();
				joinConferenceView.NumberDescription.Clear ();
							
				// An empty search restores every number.
				if (String.IsNullOrEmpty (joinConferenceView.SearchText)) {
					foreach (ConferenceNumber number in Conference.NumberList.Numbers) {
						joinConferenceView.Numbers.Add (number.Number);
						joinConferenceView.NumberDescription.Add (number.Description);
					}
				} else {
					// Descriptions are lowercased before comparing, so the description match
					// ignores case. For example, the query "Main" becomes "main" and matches the
					// description "Main Line". Numbers are compared directly against the
					// lowercased query.
					string query = joinConferenceView.SearchText.ToLower();
					foreach (ConferenceNumber number in Conference.NumberList.Numbers) {
						if ((number.Number.Contains (query)) || (number.Description.ToLower ().Contains (query))) {
							joinConferenceView.Numbers.Add (number.Number);
							joinConferenceView.NumberDescription.Add (number.Description);
						}
					}
				}
							
							
				joinConferenceView.ReloadView ();
			}
		}
	}
}
