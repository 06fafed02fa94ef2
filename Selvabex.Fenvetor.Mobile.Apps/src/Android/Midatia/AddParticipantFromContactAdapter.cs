/*
 * Binds a list of conference participants to checkbox rows for the contact tab. Each row shows the
 * participant's name on a checkbox and the text from AppUtility.GetPhoneExentsion. The checkbox
 * both reflects and updates the NumberStatus dictionary, keyed through the function passed in, and
 * since that dictionary is the one the activity holds, ticks made here are seen by the activity
 * and survive row recycling.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    class AddParticipantFromContactAdapter : BaseAdapter<ConferenceParticipant>
    {
        private Activity context;
        private List<ConferenceParticipant> participant;
        private Dictionary<string, ConferenceParticipant> NumberStatus;
        /// <summary>
        /// Maps a participant to its NumberStatus key; the activity passes Utility.GetContactId,
        /// the same key its item-click handler uses.
        /// </summary>
        private Func<ConferenceParticipant, string> GetNumberStatusKeyFunction;

        public AddParticipantFromContactAdapter(Activity context, List<ConferenceParticipant> participant, Dictionary<string, ConferenceParticipant> NumberStatus, Func<ConferenceParticipant, string> GetNumberStatusKeyFunction)
        {
            this.context = context;
            this.participant = participant;
            this.NumberStatus = NumberStatus;
            this.GetNumberStatusKeyFunction = GetNumberStatusKeyFunction;
        }

        public override ConferenceParticipant this[int position]
        {
            get { return this.participant[position]; }
        }

        public override int Count
        {
            get { return participant.Count; }
        }

        /// <summary>
        /// Ids are just positions, so they shift if the list changes.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var item = participant[position];

            var view = convertView;

            // A fresh row gets its fonts and click handler once here; a recycled row already has
            // them, so the else branch only refreshes tag, text, checked state and number.
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.AddParticipantContatListTemplate, null);

                var checkBox = view.FindViewById<CheckBox>(Resource.Id.pariticipant_Add_Name_Check);
                // The position is stored on the checkbox because the click handler is attached
                // once per row view and must act on whichever participant the row shows when
                // clicked.
                checkBox.Tag = position;

                checkBox.Text = item.Name;

                var id = GetNumberStatusKeyFunction(item);

                // The dictionary indexer throws on an absent key, so NumberStatus needs an entry
                // for each participant.
                checkBox.Checked = NumberStatus[id] != null ? true : false;

                view.FindViewById<TextView>(Resource.Id.pariticipant_Add_Contact_Number).Text = AppUtility.GetPhoneExentsion(item);

                CustomisePropertyOfControl.SetCustomiseNormalFont(checkBox);

                CustomisePropertyOfControl.SetCustomiseBoldFont(view.FindViewById<TextView>(Resource.Id.pariticipant_Add_Contact_Number));

                checkBox.Click += (object sender, EventArgs e) =>
                        {
                            var conferenceParticipant = this.participant[(int)checkBox.Tag];

                            // By the time Click fires the checkbox has already toggled, so Checked
                            // is the new state: checked stores the participant, unchecked stores
                            // null.
                            if (checkBox.Checked)
                                NumberStatus[GetNumberStatusKeyFunction(conferenceParticipant)] = conferenceParticipant;
                            else
                                NumberStatus[GetNumberStatusKeyFunction(conferenceParticipant)] = null;
                        };
            }
            else
            {
                var checkBox = view.FindViewById<CheckBox>(Resource.Id.pariticipant_Add_Name_Check);

                checkBox.Tag = position;

                checkBox.Text = item.Name;
                var id = GetNumberStatusKeyFunction(item);

                checkBox.Checked = NumberStatus[id] != null ? true : false;

                view.FindViewById<TextView>(Resource.Id.pariticipant_Add_Contact_Number).Text = AppUtility.GetPhoneExentsion(item);
            }

            return view;
        }

    }
}
