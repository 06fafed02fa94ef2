/*
 * Address-book screen for picking contacts to add to a group. It gets a BlUserContactsGroups
 * instance through SharedObjects.AddEditGroup, registers itself as the IViewAddresBook, and loads
 * the address book inside a StatusDialog. After a successful load it asks for an unfiltered list.
 * The search box re-filters on every keystroke, and RefershData rebuilds the adapter with the
 * filtered contacts. Tapping a contact flips its selection through the business layer, using
 * NumberStatus as the current selected state keyed by dial-out number.
 */
using Android.App;
using Android.Content;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Android.Widget;
using System.Collections.Generic;
using Android.Graphics;
using Android.Content.PM;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Android.Text;
using Java.Lang;
namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    [Activity(Label = "GroupDetailAdressBook", ConfigurationChanges = ConfigChanges.KeyboardHidden | ConfigChanges.Orientation)]
    public class GroupDetailAdressBook : Activity, IViewAddresBook
    {
        UserDetailAdressBookAdapter adressBookAdpter;
        List<ConferenceParticipant> contact;
        ListView contactListView;
        EditText search;
        TextView warrningMsg;
        
        /// <summary>
        /// Selection state keyed by DialOutNumber, shared with the row adapter; true means the
        /// number is currently selected.
        /// </summary>
        Dictionary<string, bool> numberStatus;
        public Dictionary<string, bool> NumberStatus
        {
            get
            {
                return numberStatus;
            }
            set
            {
                this.numberStatus = value;
            }
        }
        BlUserContactsGroups bl;
        /// <summary>
        /// Replaces the shown contacts with a new adapter instead of refreshing the old one, then
        /// picks the hint text: a "tap contact" prompt when there are rows, and a "no contact
        /// found" message when the list is empty.
        /// </summary>
        public void RefershData(List<ConferenceParticipant> filteredContects)
        {
            contact = filteredContects;
            adressBookAdpter = new UserDetailAdressBookAdapter(this, contact, this.NumberStatus, bl);
            contactListView.Adapter = adressBookAdpter;
            if (contact.Count > 0)
            {
                warrningMsg.Text = GetString(Resource.String.TapContact);
            }
            else
            {
                warrningMsg.Text = GetString(Resource.String.NoContactFound);
            }
        }
        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.AddressBook);
            new CustomActionBar(this, Resource.String.AddUsers, Resource.Drawable.ic_nav_back_normal, BackButtonClickEvent);
                contactListView = FindViewById<ListView>(Resource.Id.listViewContacts);
                search = FindViewById<EditText>(Resource.Id.editTextSearch);
                warrningMsg = FindViewById<TextView>(Resource.Id.textViewnoContact);
                SetCustomFont();
                contactListView.RequestFocus();
                contactListView.ItemClick += OnListItemClick;

                // The shared slot is cleared after reading, so the business layer reaches this
                // screen only once per hand-off.
                bl = (BlUserContactsGroups)SharedObjects.AddEditGroup;
                SharedObjects.AddEditGroup = null;
                bl.AddIViewAddressBook(this);
                // The first delegate runs the load; the callback's errorMessage is a string
                // resource id, and any value above zero is shown as an error instead of finishing
                // the load.
                StatusDialog status = new StatusDialog(this, () => { bl.LoadAddressBook(); }, (networkError, errorMessage) =>
                {
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this, GetString(errorMessage));
                    }
                    else
                    {
                        bl.AfterLoadAddressBook();
                        // An empty filter requests the full list, which is the same call the
                        // search box makes with its own text.
                        bl.AskToFilter(string.Empty);
                    }
                }, GetString(Resource.String.WaitScreenReloadingList));
                status.Start();

                search.TextChanged += (sender, e) =>
                {
                    bl.AskToFilter(search.Text);
                };
        }
       
        private void BackButtonClickEvent()
        {
            bl.CloseIViewAddressBook();
            
            Finish();
        }
        /// <summary>
        /// The tapped row's number must be a key in numberStatus, otherwise the dictionary lookup
        /// throws. The negated current state is sent, so each tap toggles the selection.
        /// </summary>
        private void OnListItemClick(object sender, global::Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            bl.AddContects(contact[e.Position].DialOutNumber, !numberStatus[contact[e.Position].DialOutNumber]);
            adressBookAdpter.NotifyDataSetChanged();
        }
       
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            bl.CloseIViewAddressBook();
            Finish();
        }
        
        /// <summary>
        /// The progress bar is resumed only when a resume is pending and no OnPause of this
        /// activity has run since isPause was last cleared; in both cases isPause is cleared
        /// afterwards.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (!SharedObjects.isPause && SharedObjects.isResumeRequired)
            {
                SharedObjects.isResumeRequired = false;
                StatusDialog.ResumeProcessBar();
            }
            SharedObjects.isPause = false;
           
        }
        protected override void OnPause()
        {
            base.OnPause();
            SharedObjects.isPause = true;
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            SharedObjects.isPause = false;
        }
        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(search);
            CustomisePropertyOfControl.SetCustomiseNormalFont(warrningMsg);

        }
        
    }
}
