/*
 * Formats a participant's dial-out number for display, adding a localized extension label and the
 * extension when one is set.
 */
using Android.App;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    class AppUtility
    {

        public static string GetPhoneExentsion(ConferenceParticipant contact)
        {
            string number = string.Empty;

            number = contact.DialOutNumber;

            // A blank or whitespace extension adds nothing. Number "2001" with extension "34"
            // gives "2001 <extn text> 34".
            number += !string.IsNullOrWhiteSpace(contact.DialOutExtn) ? " " + Application.Context.GetString(Resource.String.extn) + " " + contact.DialOutExtn : "";

            return number;
        }
    }
}
