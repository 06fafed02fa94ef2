/*
 * Binds a list of heading and value pairs to two-line rows for the participant detail screen. The
 * list is held by reference, so changes its owner makes appear once the list view redraws.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class ConferenceParticipantLogDetailAdapter : BaseAdapter<DetailConferenceList>
    {
        List<DetailConferenceList> list;
        /// <summary>
        /// Used only for its LayoutInflater.
        /// </summary>
        Activity context;

        public ConferenceParticipantLogDetailAdapter(Activity context, List<DetailConferenceList> list)
        {
            this.list = list;
            this.context = context;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override int Count
        {
            get { return list.Count; }
        }

        public override DetailConferenceList this[int position]
        {
            get { return list[position]; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            DetailConferenceList ParticipantDetailList = list[position];
            View view = convertView;

            // Inflation happens only when the list view has no recycled row to offer; a reused row
            // keeps its layout and just has both texts replaced.
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.ConfParticipantLogDetailRow, null);
            }

            view.FindViewById<TextView>(Resource.Id.participantlog_row_heading).Text = ParticipantDetailList.Heading;
            view.FindViewById<TextView>(Resource.Id.participantlog_row_subheading).Text = ParticipantDetailList.subHeading;

            // Font styling is applied on every bind, so new and recycled rows look the same.
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.participantlog_row_heading));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.participantlog_row_subheading));

            return view;
        }
    }
}
