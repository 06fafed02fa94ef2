/*
 * List adapter that shows conference participants with name, number plus extension, and a checkbox
 * whose state is read from numberStatus, keyed by dial-out number. Ticking or unticking a box
 * reports that number and the new state to the BlUserContactsGroups object through AddContects.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    public class UserDetailAdressBookAdapter : BaseAdapter<ConferenceParticipant>
    {
        private List<ConferenceParticipant> contact;
        private Activity context;
        private Dictionary<string, bool> numberStatus;
        private BlUserContactsGroups groupDetailContact;
        /// <summary>
        /// The list and dictionary are kept by reference, not copied. numberStatus needs an entry
        /// for every participant's DialOutNumber.
        /// </summary>
        public UserDetailAdressBookAdapter(Activity context, List<ConferenceParticipant> contact,
              Dictionary<string, bool> numberStatus, BlUserContactsGroups editScheduleBl)
        {
            this.context = context;
            this.contact = contact;
            this.numberStatus = numberStatus;
            groupDetailContact = editScheduleBl;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override ConferenceParticipant this[int position]
        {
            get { return contact[position]; }
        }

        public override int Count
        {
            get { return contact.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ConferenceParticipant item = contact[position];
            View view = convertView;

            // A newly inflated row gets its click handler once, and recycled rows skip this
            // branch. So the handler reads the participant index back from the checkbox Tag, which
            // every bind rewrites, rather than relying on the position at creation.
            if (view == null)
            { 
                view = context.LayoutInflater.Inflate(Resource.Layout.ListParticipantDetailDial, null);
                view.FindViewById<TextView>(Resource.Id.participantName).Text = item.Name;
                view.FindViewById<TextView>(Resource.Id.participantNumber).Text = AppUtility.GetPhoneExentsion(item);

                CheckBox chkCheck = view.FindViewById<CheckBox>(Resource.Id.contactCheckBox);
                CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.participantName));
                CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.participantNumber));
                CustomisePropertyOfControl.SetCustomiseNormalFont(chkCheck);
                // Dictionary indexing throws KeyNotFoundException when the number has no entry;
                // participants sharing a number share one state.
                chkCheck.Checked = numberStatus[item.DialOutNumber];
                chkCheck.Tag = position;
                chkCheck.Click += delegate (object sender, System.EventArgs e)
                {
                    // Click fires after the box toggles, so Checked already holds the new state
                    // passed to AddContects.
                    if (chkCheck.Checked)
                    {
                        groupDetailContact.AddContects(contact[(int)((CheckBox)sender).Tag].DialOutNumber, true);
                    }
                    else
                    {
                        groupDetailContact.AddContects(contact[(int)((CheckBox)sender).Tag].DialOutNumber, false);
                    }
                };
            }
            else
            {
                view.FindViewById<TextView>(Resource.Id.participantName).Text = item.Name;
                view.FindViewById<TextView>(Resource.Id.participantNumber).Text = AppUtility.GetPhoneExentsion(item);
                CheckBox chkCheck = view.FindViewById<CheckBox>(Resource.Id.contactCheckBox);
                CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.participantName));
                CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.participantNumber));
                CustomisePropertyOfControl.SetCustomiseNormalFont(chkCheck);
                // The adapter never writes numberStatus itself, so a rebound row shows whatever
                // the dictionary currently holds for that number.
                chkCheck.Checked = numberStatus[item.DialOutNumber];
                // Rewriting Tag points the existing handler at this row's participant.
                chkCheck.Tag = position;
            }
            return view;
        }
    }
}
