/*
 * Hosts the screen for adding participants to a conference being edited, with three action-bar
 * tabs that each show one fragment: pick from contacts, pick from groups, or enter a single
 * participant. The activity takes its BlScheduleEditConference from SharedObjects in OnCreate, has
 * it load data behind a StatusDialog, and adds the tabs only after that load reports no error.
 * AllContacts, NumberStatus, AllGroups and SelectedGroups are public properties that
 * ReloadContacts and ReloadGroups read when they rebuild the list adapters. Selection state lives
 * in NumberStatus, where a contact is chosen when its entry is non-null, and in SelectedGroups.
 */
using System.Collections.Generic;
using Android.App;
using Android.OS;
using Selvabex.Fenvetor.Mobile.Apps.Android.Midatia;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Android.Views;
using Android.Widget;
using Java.Lang;
using Android.Text;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{

    [Activity(Label = "AddParticipant")]
    public class AddParticipant : Activity, IViewConferenceParticipantAdd
    {
        /// <summary>
        /// Taken over from SharedObjects.EditScheduleBl in OnCreate; the nested fragments reach it
        /// through their activity reference to load, filter and add participants.
        /// </summary>
        private BlScheduleEditConference editScheduleBl;

        public List<ConferenceContactGroup> AllGroups { get; set; }

        public List<ConferenceContactGroup> SelectedGroups { get; set; }

        public List<ConferenceParticipant> AllContacts { get; set; }

        /// <summary>
        /// Keyed by Utility.GetContactId; a non-null value means that contact is selected and null
        /// means it is not. Both the contact fragment's ItemClick and the adapter's checkbox write
        /// it, and the dictionary indexer throws on a missing key, so every listed contact needs an
        /// entry.
        /// </summary>
        public Dictionary<string, ConferenceParticipant> NumberStatus { get; set; }

        /// <summary>
        /// At most one of the three fragment fields is non-null at a time: TabOnTabSelected sets
        /// the one for the chosen tab and clears the others, so the Reload methods only touch the
        /// fragment on screen.
        /// </summary>
        private AddParticipantFromContact addParticipantFromContact;

        private AddParticipantFromGrop addParticipantFromGroup;

        private AddSingleParticipant addSingleParticipant;

        private AddParticipantFromContactAdapter addParticipantFromContactAdapter;

        private GroupDialOutAdapter addParticipantFromGroupAdapter;

        public void ReloadContacts()
        {
            // The adapter is rebuilt on every call, so it sees whatever AllContacts and
            // NumberStatus hold now; it is built even when the contact tab is not showing, and
            // only the assignment waits for that fragment.
            addParticipantFromContactAdapter = new AddParticipantFromContactAdapter(
                this,
                AllContacts,
                NumberStatus,
                Utility.GetContactId);

            if (this.addParticipantFromContact != null)
            {
                this.addParticipantFromContact.contactListView.Adapter = addParticipantFromContactAdapter;
                // Example: with 5 contacts the hint reads message_search; with an empty or null
                // list it reads NoContactList_text.
                if (AllContacts != null && AllContacts.Count > 0)
                    this.addParticipantFromContact.warrningMsg.Text = GetString(Resource.String.message_search);
                else
                    this.addParticipantFromContact.warrningMsg.Text = GetString(Resource.String.NoContactList_text);
            }

        }
        public void ReloadGroups()
        {
            // Same pattern as ReloadContacts: the warning is hidden when there is at least one
            // group and shown for a null or empty list.
            addParticipantFromGroupAdapter = new GroupDialOutAdapter(
                this,
                AllGroups,
                SelectedGroups);

            if (this.addParticipantFromGroup != null)
            {
                this.addParticipantFromGroup.listViewGroup.Adapter = addParticipantFromGroupAdapter;

                if (AllGroups != null && AllGroups.Count > 0)
                    this.addParticipantFromGroup.warringMsg.Visibility = ViewStates.Gone;
                else
                    this.addParticipantFromGroup.warringMsg.Visibility = ViewStates.Visible;
            }
        }

        public void ShowMessage(string message)
        {
            Toast.MakeText(this, message, ToastLength.Long).Show();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.AddParticipant);
            // The back button lets the business layer run BeforeClose before the activity
            // finishes.
            var initialiseActionBar = new CustomActionBar(this, Resource.String.Participant_Add, Resource.Drawable.ic_back, () => { this.editScheduleBl.BeforeClose(); ; Finish(); });
            this.ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            // The business layer is handed over through the static SharedObjects slot, and the
            // slot is cleared at once so a later screen cannot take the same instance from it; if
            // nothing was handed over the activity finishes before any tab is built.
            this.editScheduleBl = (BlScheduleEditConference)SharedObjects.EditScheduleBl;
            SharedObjects.EditScheduleBl = null;
            if (editScheduleBl == null)
            {
                Finish();
                return;
            }
            this.Initialisepage();
        }

        private void Initialisepage()
        {
            // The first callback asks the business layer to load data for this view; the second
            // runs afterwards. A positive errorMessage is a string resource id shown as an error,
            // and in that case no tabs are added.
            var status = new StatusDialog(this,
                () =>
                {
                    editScheduleBl.AddPariticipnatAddView(this);
                },
                (networkError, errorMessage) =>
                {
                    if (errorMessage > 0) { Alert.ShowError(this, GetString(errorMessage)); return; }

                    this.editScheduleBl.AfterAddPariticipnatAddView();

                    // Tab order matters because TabOnTabSelected maps position 0 to contacts, 1 to
                    // groups and 2 to the single-participant form; adding the first tab also
                    // selects it, which shows the contacts fragment.
                    AddTabToActionBar(Resource.String.WhoCanYouInvite);
                    AddTabToActionBar(Resource.String.Add_Participant_Add_From_Group);
                    AddTabToActionBar(Resource.String.Participant_Add_Single);

                },
                GetString(Resource.String.LoadingData_text));

            status.Start();
        }

        private void AddTabToActionBar(int labelResourceId)
        {
            ActionBar.Tab tab = ActionBar.NewTab()
                          .SetText(labelResourceId);
            // The handler is attached before AddTab so the selection raised when the first tab is
            // added is not missed.
            tab.TabSelected += this.TabOnTabSelected;
            this.ActionBar.AddTab(tab);

        }

        private void TabOnTabSelected(object sender, ActionBar.TabEventArgs tabEventArgs)
        {

            ActionBar.Tab obj = (ActionBar.Tab)sender;

            // A new fragment is created on each selection, so returning to a tab re-inflates it
            // and repeats its initial filter request.
            switch (obj.Position)
            {
                case 0:
                    {
                        {
                            addParticipantFromGroup = null;
                            addSingleParticipant = null;

                            addParticipantFromContact = new AddParticipantFromContact(this);

                            this.showFragment(addParticipantFromContact);

                        } ;

                        break;
                    }


                case 1:
                    {
                        {
                            addParticipantFromContact = null;
                            addSingleParticipant = null;

                            addParticipantFromGroup = new AddParticipantFromGrop(this);

                            this.showFragment(addParticipantFromGroup);

                        } ;

                        break;
                    }

                case 2:
                    {
                        {
                            addParticipantFromContact = null;
                            addParticipantFromGroup = null;

                            addSingleParticipant = new AddSingleParticipant(this);

                            this.showFragment(addSingleParticipant);
                        };
                        break;
                    }

                default:
                    break;
            }
        }

        /// <summary>
        /// Replaces whatever fragment is in the addParticipant container; the old one is not put on
        /// a back stack.
        /// </summary>
        private void showFragment(Fragment obj)
        {
            var fragmentManager = FragmentManager;
            var tx = fragmentManager.BeginTransaction();
            tx.Replace(Resource.Id.addParticipant, obj);
            tx.Commit();
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The progress bar is resumed only when isResumeRequired is set and isPause is false,
            // and the flag is cleared first so this happens once; isPause is reset to false
            // afterwards in every case.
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
            // OnPause and OnDestroy share the static isPause flag that OnResume reads.
            SharedObjects.isPause = true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            SharedObjects.isPause = false;
        }

        public class AddParticipantFromContact : Fragment
        {
            private AddParticipant addParticipant;
            public ListView contactListView;
            private EditText search;
            public TextView warrningMsg;

            /// <summary>
            /// Android recreates fragments through the parameterless constructor, leaving
            /// addParticipant null; OnCreateView then falls back to the hosting activity.
            /// </summary>
            public AddParticipantFromContact()
            {
            }

            public AddParticipantFromContact(AddParticipant addParticipant)
            {
                this.addParticipant = addParticipant;
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
                Bundle savedInstanceState)
            {
                if (addParticipant == null)
                {
                    addParticipant = Activity as AddParticipant;
                }

                var view = inflater.Inflate(Resource.Layout.ParticipantAdd_FromContact, null);

                contactListView = view.FindViewById<ListView>(Resource.Id.Pariticipant_Add_From_Contact_List);
                search = view.FindViewById<EditText>(Resource.Id.Pariticipant_Add_From_Contact_Txt_Filter);
                warrningMsg = view.FindViewById<TextView>(Resource.Id.Pariticipant_SearchMessage_text);

                SetCustomFont();

                // A filter is requested with the current text, empty on first show, before any
                // typing, and again on every edit.
                this.addParticipant.editScheduleBl.AskToFilterContacts(search.Text);
                contactListView.ItemClick += ContactListView_ItemClick;

                search.TextChanged += (object sender, TextChangedEventArgs e) =>
                {
                    this.addParticipant.editScheduleBl.AskToFilterContacts(search.Text);
                };

                return view;
            }


            private void ContactListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                // e.Position indexes AllContacts, the list ReloadContacts gave the adapter.
                // Tapping toggles the entry: null becomes the participant, non-null becomes null,
                // and the row's checkbox is then set from the new value.
                var participant = this.addParticipant.AllContacts[e.Position];

                var index = Utility.GetContactId(participant);

                if (this.addParticipant.NumberStatus[index] == null)
                    this.addParticipant.NumberStatus[index] = participant;
                else
                    this.addParticipant.NumberStatus[index] = null;

                var checkBox = e.View.FindViewById<CheckBox>(Resource.Id.pariticipant_Add_Name_Check);

                checkBox.Checked = this.addParticipant.NumberStatus[index] != null ? true : false;
            }

            private void SetCustomFont()
            {
                CustomisePropertyOfControl.SetCustomiseNormalFont(search);

                CustomisePropertyOfControl.SetCustomiseNormalFont(warrningMsg);
            }

        }

        public class AddParticipantFromGrop : Fragment
        {
            public ListView listViewGroup;
            public TextView warringMsg;
            private AddParticipant addParticipant;
            private EditText txtsearch;

            public AddParticipantFromGrop()
            {
            }

            public AddParticipantFromGrop(AddParticipant addParticipant)
            {
                this.addParticipant = addParticipant;
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
                Bundle savedInstanceState)
            {
                if (addParticipant == null)
                {
                    addParticipant = Activity as AddParticipant;
                }
                var view = inflater.Inflate(Resource.Layout.Add_Participant_From_Grop, null);
                listViewGroup = view.FindViewById<ListView>(Resource.Id.Add_Particiant_GroupList);
                warringMsg = view.FindViewById<TextView>(Resource.Id.Add_Participant_Show_Search_Warrning); ;
                txtsearch = view.FindViewById<EditText>(Resource.Id.Add_Participant_From_Group_txtSearch);

                SetCustomFont();

                // Same initial and per-keystroke filter request as the contact tab, using
                // AskToFilterGroup.
                this.addParticipant.editScheduleBl.AskToFilterGroup(txtsearch.Text);

                txtsearch.TextChanged += (object sender, TextChangedEventArgs e) =>
                {
                    this.addParticipant.editScheduleBl.AskToFilterGroup(txtsearch.Text);
                };

                listViewGroup.ItemClick += ListViewGroup_ItemClick;
                return view;
            }

            private void ListViewGroup_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                var selectedGroup = this.addParticipant.AllGroups[e.Position];

                // Contains and Remove use the group's equality, so tapping the same group twice
                // leaves it unselected.
                if (this.addParticipant.SelectedGroups.Contains(selectedGroup))
                    this.addParticipant.SelectedGroups.Remove(selectedGroup);
                else
                    this.addParticipant.SelectedGroups.Add(selectedGroup);
            }

            private void SetCustomFont()
            {
                CustomisePropertyOfControl.SetCustomiseNormalFont(warringMsg);

                CustomisePropertyOfControl.SetCustomiseNormalFont(txtsearch);
            }

        }

        public class AddSingleParticipant : Fragment
        {
            private AddParticipant addParticipant;
            private EditText txtParticipantName;
            private EditText txtParticipantNumber;
            private EditText txtParticipantExt;
            private EditText txtParticipantEmail;
            private Button btnParticipantDialout;

            public AddSingleParticipant()
            {
            }

            public AddSingleParticipant(AddParticipant addParticipant)
            {
                this.addParticipant = addParticipant;
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container,
                Bundle savedInstanceState)
            {
                if (addParticipant == null)
                {
                    addParticipant = Activity as AddParticipant;
                }
                var view = inflater.Inflate(Resource.Layout.Participant_Add_Single, null);
                txtParticipantName = view.FindViewById<EditText>(Resource.Id.Participant_Add_Single_Name);
                txtParticipantNumber = view.FindViewById<EditText>(Resource.Id.Participant_Add_Single_Number);
                txtParticipantExt = view.FindViewById<EditText>(Resource.Id.Participant_Add_Single_ext);
                btnParticipantDialout = view.FindViewById<Button>(Resource.Id.Participant_add_single_dialout);
                txtParticipantEmail = view.FindViewById<EditText>(Resource.Id.Participant_Add_Single_email);

                SetCustomFont();

                btnParticipantDialout.Click += BtnParticipantDialout_Click;
                return view;
            }

            private void BtnParticipantDialout_Click(object sender, System.EventArgs e)
            {
                // Arguments go as name, email, number, extension. The fields are cleared only when
                // the business layer reports the participant as added, so rejected input stays for
                // correction.
                var added = this.addParticipant.editScheduleBl.AddSingalParticipant(txtParticipantName.Text,
                    txtParticipantEmail.Text,
                    txtParticipantNumber.Text, txtParticipantExt.Text);

                if (added)
                {
                    txtParticipantName.Text = string.Empty;
                    txtParticipantNumber.Text = string.Empty;
                    txtParticipantExt.Text = string.Empty;
                    txtParticipantEmail.Text = string.Empty;
                }
            }

            private void SetCustomFont()
            {
                CustomisePropertyOfControl.SetCustomiseNormalFont(this.txtParticipantName);

                CustomisePropertyOfControl.SetCustomiseNormalFont(this.txtParticipantNumber);

                CustomisePropertyOfControl.SetCustomiseNormalFont(this.txtParticipantExt);

                CustomisePropertyOfControl.SetCustomiseBoldFont(this.btnParticipantDialout);
            }

        }
    }
}
