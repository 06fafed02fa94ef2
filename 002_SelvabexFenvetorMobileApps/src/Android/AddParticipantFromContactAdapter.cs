/*
 * Shows conference participants in a list view, one checkbox row each. Whether a row is checked is
 * stored in a shared dictionary, not in the row itself. For each row, the key from
 * GetNumberStatusKeyFunction is looked up in NumberStatus: a non-null value means selected and
 * null means not. Ticking a box stores the participant under its key and unticking stores null, so
 * the caller reads the selection back from the dictionary it passed in. Rows are recycled, and the
 * position kept in the checkbox Tag ties each click to the participant the row currently shows.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    class AddParticipantFromContactAdapter : BaseAdapter<ConferenceParticipant>
    {
        private Activity context;
        List<ConferenceParticipant> participant;
        /// <summary>
        /// Selection map owned by the caller and written by this adapter. Every participant's key
        /// must already be present, because the Dictionary indexer throws KeyNotFoundException when
        /// an absent key is read.
        /// </summary>
        private Dictionary<string, ConferenceParticipant> NumberStatus = null;
        /// <summary>
        /// Maps a participant to its NumberStatus key. It is called on every bind and every click,
        /// so it must return the same key for the same participant.
        /// </summary>
        private Func<ConferenceParticipant, string> GetNumberStatusKeyFunction;

        public AddParticipantFromContactAdapter(Activity context, List<ConferenceParticipant> participant, Dictionary<string, ConferenceParticipant> NumberStatus, Func<ConferenceParticipant, string> GetNumberStatusKeyFunction)

        {
            this.context = context;
            this.participant = participant;
            this.NumberStatus = NumberStatus;
            this.GetNumberStatusKeyFunction = GetNumberStatusKeyFunction;
        }

        public override ConferenceParticipant this[int position] { get { return participant[position]; } }


        public override int Count
        {
            get { return participant.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            CheckBox chkParticipantName;
            var container = participant[position];
            View view = convertView;

            if (view == null) // no view to re-use, create new
            {

                view = context.LayoutInflater.Inflate(Resource.Layout.AddParticipantFromContactAdapterLayout, null);
                chkParticipantName = view.FindViewById<CheckBox>(Resource.Id.chkParticipantName);
                // The handler below reads the Tag when the click happens, not when it is attached.
                // After recycling, it therefore acts on the participant now shown, not the one the
                // view was created for.
                chkParticipantName.Tag = position;
                chkParticipantName.Text = container.Name;
                var id = GetNumberStatusKeyFunction(container);
                chkParticipantName.Checked = NumberStatus[id] != null;
                view.FindViewById<TextView>(Resource.Id.txtParticipantExtension).Text = AppUtility.GetPhoneExentsion(container);
                CustomisePropertyOfControl.SetCustomiseNormalFont(chkParticipantName);
                CustomisePropertyOfControl.SetCustomiseBoldFont(view.FindViewById<TextView>(Resource.Id.txtParticipantExtension));
                // Attached only when the view is first inflated, and the recycled branch only
                // rebinds data. This keeps each checkbox at one handler.
                chkParticipantName.Click += (object c, EventArgs e) =>
                {
                    var con = participant[(int)chkParticipantName.Tag];
                    if (chkParticipantName.Checked)
                        NumberStatus[GetNumberStatusKeyFunction(con)] = con;
                    else
                        NumberStatus[GetNumberStatusKeyFunction(con)] = null;
                };
            }
            else
            {
                // Reused row: fonts and the click handler are already in place, so only the Tag,
                // text and checked state are refreshed.
                chkParticipantName = view.FindViewById<CheckBox>(Resource.Id.chkParticipantName);
                chkParticipantName.Tag = position;
                chkParticipantName.Text = container.Name;
                var id = GetNumberStatusKeyFunction(container);
                chkParticipantName.Checked = NumberStatus[id] != null;
                view.FindViewById<TextView>(Resource.Id.txtParticipantExtension).Text = AppUtility.GetPhoneExentsion(container);
            }

            return view;
        }

    }
}
