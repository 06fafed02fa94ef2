/*
 * Hosts the screen for adding conference participants in three ways: from phone contacts, from
 * contact groups, or by typing in a single dial-out entry. Each way is an action-bar tab whose
 * fragment reads and changes lists held on this activity. On creation the activity takes the
 * schedule-edit business object out of SharedObjects, clears that slot, and hands itself to it as
 * the view inside a StatusDialog; the three tabs are added only when that step ends without an
 * error message. The fragments send search text to the business object and write selections
 * straight into NumberStatus and SelectedGroups, while ReloadContacts and ReloadGroups rebuild the
 * list adapters from those same collections. The lifecycle callbacks keep the shared
 * SharedObjects.isPause and isResumeRequired flags up to date.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Database;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using Android.Graphics;
using Android.Text;
using Android.Text.Format;

using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    /// <summary>
    /// Orientation and screen-size changes are handled without recreating the activity, so
    /// OnCreate, which empties the shared business-object slot, does not run again on rotation.
    /// </summary>
    [Activity(Label = "AddParticipant", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class AddParticipant : Activity, IViewConferenceParticipantAdd
    {
        /// <summary>
        /// Business object taken from SharedObjects in OnCreate. The back action and every fragment
        /// reach it through this field, so it must be set before any tab is added.
        /// </summary>
        BlScheduleEditConference editScheduleBl;

       

        /// <summary>
        /// At most one of these three fragment fields is non-null at a time: selecting a tab
        /// creates its fragment and nulls the other two, so the reload methods only touch the
        /// fragment on screen.
        /// </summary>
        AddParticipantFromContact addParticipantFromContact;
        AddParticipantFromGrop addParticipantFromGroup;
        AddSingleParticipant addSingleParticipant;

        /// <summary>
        /// Rebuilt on every reload, even when the matching fragment is not showing; it is attached
        /// to a list only if that fragment exists.
        /// </summary>
        AddParticipantFromContactAdapter addParticipantFromContactAdapter;
        GroupDialOutAdapter addParticipantFromGroupAdapter;

        #region IViewConferenceParticipantAdd
        /// <summary>
        /// Gets or sets the all groups.
        /// </summary>
        /// <value>The all groups.</value>
        public List<ConferenceContactGroup> AllGroups
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets the selected groups.
        /// </summary>
        /// <value>The selected groups.</value>
        public List<ConferenceContactGroup> SelectedGroups 
        { 
            get; 
            set;
        }
        /// <summary>
        /// Gets or sets all contacts.
        /// </summary>
        /// <value>All contacts.</value>
        public List<ConferenceParticipant> AllContacts
        {
            get;
            set;
        }
        /// <summary>
        /// Gets or sets all numbers.
        /// </summary>
        /// <value>The number status.</value>
        public Dictionary<string, ConferenceParticipant> NumberStatus
        {
            // Keyed by Utility.GetContactId of a contact; a null value means not selected and a
            // participant value means selected. The contact click handler reads it with the
            // indexer, so every listed contact needs an entry, or the lookup throws
            // KeyNotFoundException.
            get;
            set;
        }
        /// <summary>
        /// Reloads the contacts.
        /// </summary>
        public void ReloadContacts()
        {
            // A new adapter is made from the current AllContacts and NumberStatus each time, so
            // the rows show whatever selection state the dictionary holds at that moment.
            addParticipantFromContactAdapter = new AddParticipantFromContactAdapter(this, AllContacts, NumberStatus, Utility.GetContactId);
            if(addParticipantFromContact!=null)
            {
                addParticipantFromContact.contactListView.Adapter = addParticipantFromContactAdapter;
                // A null or empty AllContacts gives the no-contact message; otherwise the label
                // prompts the user to select someone.
                if (AllContacts != null && AllContacts.Count > 0)
                {
                    addParticipantFromContact.warrningMsg.Text = GetString(Resource.String.MSG_SELECT_ONE_USER);
                }
                else
                {
                    addParticipantFromContact.warrningMsg.Text = GetString(Resource.String.MSG_NO_CONTACT);
                }
            }
            
        }
        /// <summary>
        /// Reloads the groups.
        /// </summary>
        public void ReloadGroups()
        {
            // Built from AllGroups and SelectedGroups, so groups already chosen are passed to the
            // adapter along with the full list.
            addParticipantFromGroupAdapter = new GroupDialOutAdapter(this, AllGroups, SelectedGroups);
            if (addParticipantFromGroup != null)
            {
                addParticipantFromGroup.listViewGroup.Adapter = addParticipantFromGroupAdapter;
                // The group warning is hidden when there is at least one group, and shown when
                // AllGroups is null or empty.
                if (AllGroups != null && AllGroups.Count > 0)
                {
                    addParticipantFromGroup.warringMsg.Visibility = ViewStates.Gone;
                }
                else
                {
                    addParticipantFromGroup.warringMsg.Visibility = ViewStates.Visible;
                }
            }
        }
        /// <summary>
        /// Shows the message.
        /// </summary>
        /// <param name="message">Message.</param>
        public void ShowMessage(string message)
        {
            Toast.MakeText(this, message, ToastLength.Long).Show();
        }
        
        #endregion
        #region Base Method
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.AddParticipant);
            // The back icon gives the business object its BeforeClose step before the activity
            // finishes.
            new CustomActionBar(this, Resource.String.picker_participant, Resource.Drawable.icon_back, () =>
            {
                editScheduleBl.BeforeClose();
                Finish();
            });
            // Tab navigation is switched on here, but the tabs themselves are added later, only
            // after loading succeeds.
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            // The business object is passed in through a static slot and cleared at once, so this
            // activity keeps it from here on; opening the screen again reads null unless the slot
            // is set again first.
            editScheduleBl = (BlScheduleEditConference)SharedObjects.EditScheduleBl;
            SharedObjects.EditScheduleBl = null;
            Initialisepage();
        }

        private void Initialisepage()
        {
            // The first action hands this activity to the business object as its view. The second
            // gets the outcome: errorMessage is a string resource id, treated as an error only
            // when above zero, and networkError is not read here.
            new StatusDialog(this, () =>
            {
                editScheduleBl.AddPariticipnatAddView(this);
            }, (networkError, errorMessage) =>
            {
                if (errorMessage > 0)
                {
                    Alert.ShowError(this, GetString(errorMessage));
                }
                else
                {
                    // On success the business object's after-load step runs before any tab exists.
                    // Adding the first tab can select it, which creates the contacts fragment.
                    editScheduleBl.AfterAddPariticipnatAddView();
                    // Tab order matters, because TabOnTabSelected maps positions 0, 1 and 2 to
                    // contacts, groups and single dial-out.
                    AddTabToActionBar(Resource.String.title_user_contacts);
                    AddTabToActionBar(Resource.String.title_group);
                    AddTabToActionBar(Resource.String.title_single_dial_out);
                }
            },GetString(Resource.String.MSG_LOADING_CONTACKT)).Start();
        }
        #endregion
        #region Navigation Block
        
        private void AddTabToActionBar(int labelResourceId)
        {
            ActionBar.Tab tab = ActionBar.NewTab().SetText(labelResourceId);
            tab.TabSelected += TabOnTabSelected;
            ActionBar.AddTab(tab);
        }

       
        private void TabOnTabSelected(object sender, ActionBar.TabEventArgs tabEventArgs)
        {
            // Each selection builds a fresh fragment, so search text from an earlier visit to a
            // tab is not kept; a position outside 0 to 2 changes nothing.
            switch ((sender as ActionBar.Tab).Position)
            {
                case 0:
                    addParticipantFromGroup = null;
                    addSingleParticipant = null;
                    addParticipantFromContact = new AddParticipantFromContact(this);
                    showFragment(addParticipantFromContact);
                    break;
                case 1:
                    addParticipantFromContact = null;
                    addSingleParticipant = null;
                    addParticipantFromGroup = new AddParticipantFromGrop(this);
                    showFragment(addParticipantFromGroup);
                    break;
                case 2:
                    addParticipantFromContact = null;
                    addParticipantFromGroup = null;
                    addSingleParticipant = new AddSingleParticipant(this);
                    showFragment(addSingleParticipant);
                    break;
            }
        }
        private void showFragment(Fragment obj)
        {
            var transaction = FragmentManager.BeginTransaction();
            // Replace takes out whatever fragment is in the container, so only the chosen tab's
            // fragment is shown.
            transaction.Replace(Resource.Id.launcherfragmentContainer, obj);
            transaction.Commit();
        }
        #endregion
        protected override void OnResume()
        {
            base.OnResume();
            // After this activity's own OnPause, isPause is true and that resume skips the
            // restore. The progress bar is resumed only when isPause is false and isResumeRequired
            // is set, and isPause is cleared in every case.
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
            // Clears the shared pause flag so the next screen does not start with it set.
            SharedObjects.isPause = false;
        }
        #region Sub class

        /// <summary>
        /// Add participant from contact.
        /// </summary>
       public class AddParticipantFromContact : Fragment
        {
            /// <summary>
            /// Owning activity, passed in through the constructor; the business object and the
            /// shared lists are reached through it.
            /// </summary>
            AddParticipant addParticipant;
            public ListView contactListView;
            EditText search;
            public TextView warrningMsg;
            /// <summary>
            /// Initializes a new instance of the <see cref="Selvabex.Fenvetor.Mobile.Apps.Android.AddParticipant+AddParticipantFromContact"/> class.
            /// </summary>
            /// <param name="addParticipant">Add participant.</param>
            public AddParticipantFromContact(AddParticipant addParticipant)
            {
                this.addParticipant = addParticipant;
            }
            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                var view = inflater.Inflate(Resource.Layout.AddParticipantFromContact, null);
                contactListView = view.FindViewById<ListView>(Resource.Id.participantToAdd);
                search = view.FindViewById<EditText>(Resource.Id.search);
                warrningMsg = view.FindViewById<TextView>(Resource.Id.warningMessageParticipant);
                SetCustomFont();

                // The views are looked up first, so a reload that this call may cause already
                // finds contactListView set. Nothing here attaches an adapter; the list gets one
                // through ReloadContacts.
                addParticipant.editScheduleBl.AskToFilterContacts(search.Text);
                contactListView.ItemClick += ContactListView_ItemClick;
                search.TextChanged += delegate
                {
                    addParticipant.editScheduleBl.AskToFilterContacts(search.Text);
                };
                return view;
            }

            /// <summary>
            /// Contacts the list view_ item click.
            /// </summary>
            /// <param name="sender">Sender.</param>
            /// <param name="e">E.</param>
            void ContactListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                // The click position indexes AllContacts directly, so the adapter's rows must be
                // in the same order as that list.
                var tempParticipant = addParticipant.AllContacts[e.Position];
                var key = Utility.GetContactId(tempParticipant);
                // Toggles selection: a click on a contact whose entry is null stores the
                // participant and ticks the box; a second click stores null and clears the box.
                if (addParticipant.NumberStatus[key] == null)
                    addParticipant.NumberStatus[key] = tempParticipant;
                else
                    addParticipant.NumberStatus[key] = null;
                e.View.FindViewById<CheckBox>(Resource.Id.selvabexContactCheckBox).Checked = addParticipant.NumberStatus[key] == null ? false : true;
            }
            private void SetCustomFont()
            {
                CustomisePropertyOfControl.SetCustomiseNormalFont(search);
                CustomisePropertyOfControl.SetCustomiseNormalFont(warrningMsg);
            }
        }
        /// <summary>
        /// Add participant from Group
        /// </summary>
        public class AddParticipantFromGrop : Fragment
        {
            AddParticipant addParticipant;
            EditText txtsearch;
            public ListView listViewGroup;
            public TextView warringMsg;
            public AddParticipantFromGrop(AddParticipant addParticipant)
            {
                this.addParticipant = addParticipant;
            }
            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                var view = inflater.Inflate(Resource.Layout.AddParticipantToGroup, null);
                listViewGroup = view.FindViewById<ListView>(Resource.Id.groupToAdd);
                warringMsg = view.FindViewById<TextView>(Resource.Id.warningMessageGroup);
                txtsearch = view.FindViewById<EditText>(Resource.Id.edt_participant_search);
                SetCustomFont();

                // Filtering runs once with the starting search text and then again on every text
                // change, as in the contacts tab.
                addParticipant.editScheduleBl.AskToFilterGroup(txtsearch.Text);

                txtsearch.TextChanged += delegate
                {
                    addParticipant.editScheduleBl.AskToFilterGroup(txtsearch.Text);
                };
                listViewGroup.ItemClick += ListViewGroup_ItemClick;
                return view;
            }

            /// <summary>
            /// Listview the group_ item click.
            /// </summary>
            /// <param name="sender">Sender.</param>
            /// <param name="e">The e.</param>
            void ListViewGroup_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                // A group already in SelectedGroups is removed and any other is added. Contains
                // and Remove use the type's Equals, so matching depends on how
                // ConferenceContactGroup defines equality.
                var temp = addParticipant.AllGroups[e.Position];
                if (addParticipant.SelectedGroups.Contains(temp))
                {
                    addParticipant.SelectedGroups.Remove(temp);
                }
                else
                {
                    addParticipant.SelectedGroups.Add(temp);
                }
            }
            private void SetCustomFont()
            {
                CustomisePropertyOfControl.SetCustomiseNormalFont(warringMsg);
                CustomisePropertyOfControl.SetCustomiseNormalFont(txtsearch);
            }
        }

        /// <summary>
        /// Add a single parciipant
        /// </summary>
        public class AddSingleParticipant : Fragment
        {
            AddParticipant addParticipant;

            EditText txtParticipantName;
            EditText txtParticipantNumber;
            EditText txtParticipantExt;
            EditText txtParticipantEmail;
            Button btnParticipantDialout;

            /// <summary>
            /// Initializes a new instance of the <see cref="Selvabex.Fenvetor.Mobile.Apps.Android.AddParticipant+AddSingleParticipant"/> class.
            /// </summary>
            /// <param name="addParticipant">Add participant.</param>
            public AddSingleParticipant(AddParticipant addParticipant)
            {
                this.addParticipant = addParticipant;
            }
            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                var view = inflater.Inflate(Resource.Layout.AddSingleParticipant, null);
                txtParticipantName = view.FindViewById<EditText>(Resource.Id.txt_participant_name);
                txtParticipantNumber = view.FindViewById<EditText>(Resource.Id.txt_participant_number);
                txtParticipantExt = view.FindViewById<EditText>(Resource.Id.txt_participant_ext);
                btnParticipantDialout = view.FindViewById<Button>(Resource.Id.btnDialOut);
                txtParticipantEmail = view.FindViewById<EditText>(Resource.Id.txt_participant_email);

                // Hints and the note text come from string resources, so they follow the app's
                // language and branding.
                txtParticipantName.Hint = GetString(Resource.String.MSG_DIAL_OUT_PARTICIPANT_NAME);
                txtParticipantNumber.Hint = GetString(Resource.String.MSG_DIAL_OUT_PARTICIPANT_NUMBER);
                txtParticipantEmail.Hint = GetString(Resource.String.MSG_DIAL_OUT_PARTICIPANT_EMAIL);
                txtParticipantExt.Hint = GetString(Resource.String.MSG_DIAL_OUT_PARTICIPANT_EXT);

                view.FindViewById<TextView>(Resource.Id.textView2).Text = GetString(Resource.String.MSG_DIAL_OUT_PARTICIPANT_NOTE);

                CustomisePropertyOfControl.SetGeneralPurposeButton(btnParticipantDialout);
                SetCustomFont();
                btnParticipantDialout.Click += BtnParticipantDialout_Click;
                return view;
            }

            /// <summary>
            /// Btns the participant dialout_ click.
            /// </summary>
            /// <param name="sender">Sender.</param>
            /// <param name="e">E.</param>
            void BtnParticipantDialout_Click(object sender, EventArgs e)
            {
                // The values are passed in the order name, email, number, extension. The fields
                // are cleared only when the business object returns true, so a rejected entry
                // stays in the fields.
                if (addParticipant.editScheduleBl.AddSingalParticipant(txtParticipantName.Text,
                    txtParticipantEmail.Text,
                    txtParticipantNumber.Text,
                    txtParticipantExt.Text))
                {
                    txtParticipantName.Text = string.Empty;
                    txtParticipantNumber.Text = string.Empty;
                    txtParticipantExt.Text = string.Empty;
                    txtParticipantEmail.Text = string.Empty;
                }
            }
            private void SetCustomFont()
            {
                CustomisePropertyOfControl.SetCustomiseNormalFont(txtParticipantName);
                CustomisePropertyOfControl.SetCustomiseNormalFont(txtParticipantNumber);
                CustomisePropertyOfControl.SetCustomiseNormalFont(txtParticipantExt);
                CustomisePropertyOfControl.SetCustomiseBoldFont(btnParticipantDialout);
            }
        }
        #endregion
    }

    
}
