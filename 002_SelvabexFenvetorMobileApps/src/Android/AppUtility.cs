/*
 * Formats a participant's dial-out number, adding the localized extension label and the extension
 * when one is set.
 */
using System;
using System.Text;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Android.App;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
	class AppUtility
	{
		public static string GetPhoneExentsion (ConferenceParticipant contact)
		{
			// A null, empty or whitespace DialOutExtn adds nothing, leaving only DialOutNumber.
			return contact.DialOutNumber +
				(!string.IsNullOrWhiteSpace (contact.DialOutExtn) ? 
					" " + Application.Context.GetString(Resource.String.extn) + " " + contact.DialOutExtn : "");
				
		}
	}
}
