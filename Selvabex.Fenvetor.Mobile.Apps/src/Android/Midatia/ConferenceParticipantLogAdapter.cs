/*
 * Feeds a list view with one row per participant call record held by the ConferenceParticipantLog
 * activity, showing the phone number and the formatted join time. Items are read from the
 * activity's Participants list on every call, so the adapter keeps no copy and shows that list as
 * it stands whenever the list view asks.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;


namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class ConferenceParticipantLogAdapter : BaseAdapter<ParticipantCdr>
    {
        Activity context;

        ConferenceParticipantLog ConferenceParticipant;

        public ConferenceParticipantLogAdapter(ConferenceParticipantLog ConferenceParticipant)
        {
            this.ConferenceParticipant = ConferenceParticipant;
            // The same activity object also serves as the context whose LayoutInflater builds the
            // rows.
            context = ConferenceParticipant;
        }

        public override long GetItemId(int position)
        {
            // The position doubles as the item id, since the rows have no stable id of their own.
            return position;
        }

        public override int Count
        {
            get { return ConferenceParticipant.Participants.Count; }
        }

        public override ParticipantCdr this[int position]
        {
            get { return ConferenceParticipant.Participants[position]; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ParticipantCdr participant = ConferenceParticipant.Participants[position];

            View view = convertView;

            // A recycled row already has the layout, so inflation runs only when the list view has
            // none to offer; both texts are overwritten either way.
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.ConfParticipantLogRow, null);
            }

            view.FindViewById<TextView>(Resource.Id.row_1_name).Text = participant.Phone;
            view.FindViewById<TextView>(Resource.Id.row_1_duration).Text = Utility.GetFormatedDateTime(participant.JoinTime);
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.row_1_name));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.row_1_duration));
            return view;
        }
    }
}
