/*
 * Shows contacts in an invite list, each row with a name, an email and a checkbox, and keeps
 * SelectedContacts in step with the boxes. A row is checked when SelectedContacts contains its
 * contact. A click adds or removes that contact and then hands the whole updated list to
 * blInvite.AddInvite. Both lists belong to the caller and are changed in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    class AddParticipantsEmailAdapter : BaseAdapter<ConferenceParticipant>
    {
        private Activity context;
        private List<ConferenceParticipant> AllContacts;
        /// <summary>
        /// Checked state comes from List.Contains, which relies on the participant type's equality.
        /// Clicks mutate this list directly.
        /// </summary>
        private List<ConferenceParticipant> SelectedContacts;
        private Blinvite blInvite;
        public AddParticipantsEmailAdapter(Activity context, List<ConferenceParticipant> AllContacts, List<ConferenceParticipant> SelectedContacts,Blinvite blInvite)

        {
            this.context = context;
            this.AllContacts = AllContacts;
            this.SelectedContacts = SelectedContacts;
            this.blInvite = blInvite;
           
        }
        
        public override ConferenceParticipant this[int position] { get { return AllContacts[position]; } }
        public override int Count { get { return AllContacts.Count; } }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var container = AllContacts[position];
            View view = convertView;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.inviteSingleRow, null);
                view.Tag = position;
                view.FindViewById<TextView>(Resource.Id.text1).Text = container.Name;
                view.FindViewById<TextView>(Resource.Id.text2).Text = container.Email;

                view.FindViewById<CheckBox>(Resource.Id.inviteRowChkbox).Checked = SelectedContacts.Contains(container);
                // The row position goes into the checkbox Tag so the single shared click handler
                // can find the contact. On reuse the Tag is overwritten with the new position.
                view.FindViewById<CheckBox>(Resource.Id.inviteRowChkbox).Tag = position;
                // Subscribed only when the view is inflated, so each checkbox keeps one handler
                // across recycling.
                view.FindViewById<CheckBox>(Resource.Id.inviteRowChkbox).Click += AddParticipantsEmailAdapter_Click;
            }
            else
            {
                view.Tag = position;
                view.FindViewById<TextView>(Resource.Id.text1).Text = container.Name;
                view.FindViewById<TextView>(Resource.Id.text2).Text = container.Email;
                view.FindViewById<CheckBox>(Resource.Id.inviteRowChkbox).Tag = position;
                view.FindViewById<CheckBox>(Resource.Id.inviteRowChkbox).Checked = SelectedContacts.Contains(container);
            }
            return view;
        }
        private void AddParticipantsEmailAdapter_Click(object sender, EventArgs e)
        {
            var p = (CheckBox)sender;
            // Tag holds a boxed int and is read back through its string form. By the time Click
            // fires, Checked already holds the new state.
            int i = int.Parse(p.Tag.ToString());
            if (p.Checked)
            {
                SelectedContacts.Add(AllContacts[i]);
            }
            else
            {
                SelectedContacts.Remove(AllContacts[i]);
            }
                // Runs after both an add and a remove, passing the full current selection rather
                // than just the single change.
                blInvite.AddInvite(SelectedContacts);

        }
    }
}
