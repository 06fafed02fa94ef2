/*
 * Binds a list of conference participants to rows that show the name, the dial-out number with any
 * extension, and an icon for the participant type. Rows reuse the recycled view when one is given
 * and are refilled on every bind.
 */
using Android.Views;
using Android.Widget;
using System.Collections.Generic;
using Android.App;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Android.Content;


namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    /// <summary>
    /// Holds the list it is given without copying it, so changes the caller makes to that list show
    /// up on the next redraw.
    /// </summary>
    class ContactDashboardAdapter : BaseAdapter<ConferenceParticipant>
    {
        Activity context;
        List<ConferenceParticipant> conferenceParticipants;

        public ContactDashboardAdapter(Activity context, List<ConferenceParticipant> conferenceParticipants)
        {
            this.context = context;
            this.conferenceParticipants = conferenceParticipants;
        }

        /// <summary>
        /// Uses the row position as the id, so ids are not stable if the list order changes.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return this.conferenceParticipants.Count; }
        }

        public override ConferenceParticipant this[int position]
        {
            get { return conferenceParticipants[position]; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ConferenceParticipant participant = conferenceParticipants[position];

            View view = convertView;
            if (view == null)
            {
                // The inflater only runs when there is no recycled row, and every field below is
                // set on each bind so no value from a reused row is left behind.
                view = context.LayoutInflater.Inflate(Resource.Layout.ContactDashboard, null);
            }

            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtContactName));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtContactNumber));

            view.FindViewById<TextView>(Resource.Id.txtContactName).Text = participant.Name;
            view.FindViewById<TextView>(Resource.Id.txtContactNumber).Text = GetPhoneExentsion(participant);

            // Any type other than Moderator gets the external icon.
            if (participant.Type == ConferenceParticipantType.Moderator)
                view.FindViewById<ImageView>(Resource.Id.imgPartcipantType).SetImageResource(Resource.Drawable.intnl_user_blue);
            else
                view.FindViewById<ImageView>(Resource.Id.imgPartcipantType).SetImageResource(Resource.Drawable.external_user_black);

            return view;
        }


        /// <summary>
        /// Appends the localized extension word and the extension to the number only when the
        /// extension has non-space text. For example, number "5551234" with extension "12" gives
        /// "5551234 &lt;extension&gt; 12", while extension " " gives just "5551234".
        /// </summary>
        private string GetPhoneExentsion(ConferenceParticipant contact)
        {
            string number = string.Empty;
            number = contact.DialOutNumber;
            number += !string.IsNullOrWhiteSpace(contact.DialOutExtn) ? " " + this.context.GetString(Resource.String.extension) + " " + contact.DialOutExtn : "";
            return number;
        }
    }
}
