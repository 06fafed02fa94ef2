/*
 * Lets the user add conference contacts in two ways, shown as action bar tabs: ticking entries
 * from the phone's contact list, or typing one contact by hand. A BlUserContact taken from
 * SharedObjects does the work, and this activity registers itself as its view. Each request runs
 * inside a StatusDialog: the first delegate does the work, and the second gets an error string
 * resource id, which is positive on failure. Selection lives in PhoneContactStatus, keyed by
 * Utility.GetContactId, which holds the contact when it is ticked and null when it is not. The
 * phone-contact fragment toggles those entries and the adapter reads them.
 */
using Android.App;
using Android.OS;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using System.Collections.Generic;
using Android.Widget;
using Android.Content;
using Android.Views;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using System;
using Android.Runtime;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;


namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    [Activity(Label = "AddContact")]
    public class ContactAdd : Activity, IViewUserContactsAdd
    {
        /// <summary>
        /// Stays null until a tab is selected; AddContacts only acts when this is 0, so the add
        /// action does nothing before the phone-contact tab has been chosen.
        /// </summary>
        private int? SelectedTabIndex = null;
        public BlUserContact BlUserContact;
        private AddParticipantFromContactAdapter addParticipantFromContactAdapter;
        public AddSingleContact addSingleContact;
        public AddContactFromPhoneContact addContactFromPhoneContact;
        public CustomActionBar customActionBar;
        public List<ConferenceParticipant> PhoneContacts { get; set; }
        /// <summary>
        /// Maps each phone contact's id to the contact itself when it is ticked, or to null when it
        /// is not. The item click handler indexes it directly by id, so each listed contact needs
        /// an entry.
        /// </summary>
        public Dictionary<string, ConferenceParticipant> PhoneContactStatus { get; set; }
        public bool PhoneContactSynced { get; set; }

        public void CloseView()
        {
            Finish();
        }

        /// <summary>
        /// Builds a fresh adapter over the current PhoneContacts and PhoneContactStatus each time,
        /// so a new list or filter result shows up. The list is only rebound while the
        /// phone-contact tab's fragment exists; on the other tab the adapter is still rebuilt and
        /// kept for when that fragment next creates its view.
        /// </summary>
        public void ReloadView()
        {
            addParticipantFromContactAdapter = new AddParticipantFromContactAdapter(this, PhoneContacts, PhoneContactStatus, Utility.GetContactId);

            if (addContactFromPhoneContact != null)
            {
                addContactFromPhoneContact.contactListView.Adapter = addParticipantFromContactAdapter;

                // An empty or null contact list swaps the hint text to the no-contacts message
                // instead of the select prompt.
                if (PhoneContacts != null && PhoneContacts.Count > 0)
                {
                    this.addContactFromPhoneContact.warrningMsg.Text = GetString(Resource.String.SelectContact);
                }
                else
                {
                    this.addContactFromPhoneContact.warrningMsg.Text = GetString(Resource.String.ContactsNil);
                }
            }
        }

        public void ShowError(string ErrorMessage)
        {
            SelvabexDialogBox.Show(this, ErrorMessage);
        }

        public void ShowMessage(string message)
        {
            Toast.MakeText(this, message, ToastLength.Long).Show();
        }

        /// <summary>
        /// Clears the manual entry form after a successful add; it goes through addSingleContact,
        /// which is only set while the single-contact tab is showing.
        /// </summary>
        public void SingleContactAdded()
        {
            addSingleContact.ResetValue();
        }

        /// <summary>
        /// Each tab gets the same selection handler, which tells the tabs apart by position, so the
        /// order of calls in OnCreate fixes which tab is which.
        /// </summary>
        private void AddTabToActionBar(int labelResourceId)
        {
            global::Android.App.ActionBar.Tab tab = this.ActionBar.NewTab();
            tab.SetText(labelResourceId);
            tab.TabSelected += new System.EventHandler<global::Android.App.ActionBar.TabEventArgs>(this.TabOnTabSelected);
            ActionBar.AddTab(tab);
        }

        void TabOnTabSelected(object sender, ActionBar.TabEventArgs tabEventArgs)
        {
            ActionBar.Tab tab = (ActionBar.Tab)sender;
            // Position 0 is the phone-contact tab and 1 the single-contact tab, matching the order
            // they are added in OnCreate.
            switch (tab.Position)
            {
                case 0:
                    SelectedTabIndex = 0;
                    this.customActionBar.txtMenu.Visibility = ViewStates.Visible;
                    // Only the fragment of the current tab is referenced; nulling the other keeps
                    // ReloadView and SingleContactAdded from reaching a fragment that is no longer
                    // on screen.
                    addSingleContact = null;
                    addContactFromPhoneContact = new AddContactFromPhoneContact(this);
                    showFragment(addContactFromPhoneContact);
                    break;
                case 1:
                    SelectedTabIndex = 1;
                    // The action bar's add text drives AddContacts, which only works for phone
                    // contacts, so it is hidden on the manual tab, where the form has its own add
                    // button.
                    this.customActionBar.txtMenu.Visibility = ViewStates.Invisible;
                    addContactFromPhoneContact = null;
                    addSingleContact = new AddSingleContact(this);
                    showFragment(addSingleContact);
                    break;
            }
        }

        /// <summary>
        /// Replace swaps out whatever fragment the container held, so only one tab's content is
        /// ever shown. Commit schedules the change rather than running it at once, so the
        /// fragment's views exist only after its OnCreateView runs later.
        /// </summary>
        private void showFragment(Fragment obj)
        {
            FragmentManager fragmentManager = FragmentManager;
            FragmentTransaction fragmentTransaction = fragmentManager.BeginTransaction();

            fragmentTransaction.Replace(Resource.Id.container, obj);

            fragmentTransaction.Commit();
        }

        /// <summary>
        /// Nested fragment that takes its owning activity in the constructor. When the Android
        /// framework rebuilds it through the parameterless constructor, it takes the live ContactAdd
        /// from its activity.
        /// </summary>
        public class AddContactFromPhoneContact : Fragment
        {
            private ContactAdd addContact;
            public ListView contactListView;
            private EditText search;
            public TextView warrningMsg;
            public Button btnAutoSync;

            public AddContactFromPhoneContact()
            {
            }

            public AddContactFromPhoneContact(ContactAdd addContact)
            {
                this.addContact = addContact;
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                if (addContact == null)
                {
                    addContact = Activity as ContactAdd;
                }
                // The layout is inflated without a parent; the transaction attaches the returned
                // view to the container.
                View view = inflater.Inflate(Resource.Layout.ContactAddFromPhoneContact, null);
                contactListView = view.FindViewById<ListView>(Resource.Id.contactListView);
                search = view.FindViewById<EditText>(Resource.Id.edtSearch);
                warrningMsg = view.FindViewById<TextView>(Resource.Id.warrningMsg);

                SetCustomFont();

                this.contactListView.ItemClick += ContactListView_ItemClick;
                // The list is only bound to the activity's shared adapter when contacts are
                // already loaded; otherwise ReloadView binds it after loading finishes.
                if (this.addContact.PhoneContacts != null && this.addContact.PhoneContacts.Count > 0)
                {
                    this.warrningMsg.Text = GetString(Resource.String.SelectContact);
                    this.contactListView.Adapter = addContact.addParticipantFromContactAdapter;
                }
                else
                {
                    this.warrningMsg.Text = GetString(Resource.String.ContactsNil);
                }

                // Every keystroke hands the whole search text to the business layer for filtering;
                // this handler does not touch the list itself.
                this.search.TextChanged += (s, e) =>
                {
                    addContact.BlUserContact.FilterPhoneContact(this.search.Text);
                };

                return view;
            }

            void ContactListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                // The tapped position indexes PhoneContacts directly, so the adapter must show the
                // contacts in that same order.
                ConferenceParticipant contact = addContact.PhoneContacts[e.Position];
                string contactId = Utility.GetContactId(contact);

                // Tapping toggles the selection. For example, the first tap on a contact stores it
                // under its id, and a second tap sets the entry back to null.
                if (this.addContact.PhoneContactStatus[contactId] == null)
                {
                    this.addContact.PhoneContactStatus[contactId] = contact;
                }
                else
                {
                    this.addContact.PhoneContactStatus[contactId] = null;
                }

                // The adapter reads PhoneContactStatus when it draws rows, so refreshing it
                // redraws the tick state.
                this.addContact.addParticipantFromContactAdapter.NotifyDataSetChanged();
            }

            private void SetCustomFont()
            {
                CustomisePropertyOfControl.SetCustomiseNormalFont(search);
                CustomisePropertyOfControl.SetCustomiseNormalFont(warrningMsg);
            }
        }

        public class AddSingleContact : Fragment
        {
            private EditText txtName;
            private EditText txtEmail;
            private EditText txtDialoutNumber;
            private EditText txtDialoutExtension;
            private CheckBox chkParticipantType;
            private Button btnContactAdd;
            private ContactAdd addContact;

            public AddSingleContact()
            {
            }

            public AddSingleContact(ContactAdd addContact)
            {
                this.addContact = addContact;
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                if (addContact == null)
                {
                    addContact = Activity as ContactAdd;
                }
                View view = inflater.Inflate(Resource.Layout.ContactAdd, null);

                txtName = view.FindViewById<EditText>(Resource.Id.txtName);
                txtEmail = view.FindViewById<EditText>(Resource.Id.txtEmail);
                txtDialoutNumber = view.FindViewById<EditText>(Resource.Id.txtDialoutNumber);
                txtDialoutExtension = view.FindViewById<EditText>(Resource.Id.txtDialoutExtension);
                chkParticipantType = view.FindViewById<CheckBox>(Resource.Id.chkParticipantType);
                btnContactAdd = view.FindViewById<Button>(Resource.Id.btnContactAdd);

                btnContactAdd.SetBackgroundResource(Resource.Drawable.buttonSelector);
                btnContactAdd.SetText(Resource.String.Add);

                SetCustomFont();

                btnContactAdd.Click += BtnContactAdd_Click;

                return view;
            }

            void BtnContactAdd_Click(object sender, EventArgs e)
            {
                // The form's raw text and the checkbox state go to the business layer as they are.
                // On a positive error id the message is shown and the form is kept; otherwise
                // AfterAddSingleContact runs.
                StatusDialog statusDialog = new StatusDialog(
                     this.Activity,
                     delegate
                     {
                         addContact.BlUserContact.AskToAddSingleContact(txtName.Text, txtEmail.Text, txtDialoutNumber.Text, txtDialoutExtension.Text, chkParticipantType.Checked);
                     },
                 delegate (bool networkError, int errorMessage)
                 {
                     if (errorMessage > 0)
                     {
                         Alert.ShowError(this.Activity, this.Activity.GetString(errorMessage));
                     }
                     else
                     {
                         addContact.BlUserContact.AfterAddSingleContact();
                     }
                 },
                  GetString(Resource.String.Loading));

                statusDialog.Start();
            }

            /// <summary>
            /// Empties every field and unticks the checkbox; it needs OnCreateView to have run,
            /// since the controls are only found there.
            /// </summary>
            public void ResetValue()
            {
                txtName.Text = string.Empty;
                txtEmail.Text = string.Empty;
                txtDialoutExtension.Text = string.Empty;
                txtDialoutNumber.Text = string.Empty;
                chkParticipantType.Checked = false;
            }

            private void SetCustomFont()
            {
                CustomisePropertyOfControl.SetCustomiseNormalFont(txtName);
                CustomisePropertyOfControl.SetCustomiseNormalFont(txtEmail);
                CustomisePropertyOfControl.SetCustomiseNormalFont(txtDialoutNumber);
                CustomisePropertyOfControl.SetCustomiseNormalFont(txtDialoutExtension);
                CustomisePropertyOfControl.SetCustomiseNormalFont(chkParticipantType);
                CustomisePropertyOfControl.SetCustomiseNormalFont(btnContactAdd);
            }
        }
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // TabOnTabSelected uses customActionBar.txtMenu, so the custom bar has to exist before
            // any tab is added and can be selected. Its add item is wired to AddContacts.
            this.customActionBar = new CustomActionBar(this, Resource.String.AddContact, Resource.Drawable.back, null, Resource.String.Add, AddContacts);

            // Tab navigation mode is set before tabs are added, so the bar shows them as tabs.
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            SetContentView(Resource.Layout.ContactAdding);
            this.AddTabToActionBar(Resource.String.PhoneContact);
            this.AddTabToActionBar(Resource.String.SingleContact);

            // The business object comes from a shared slot filled by the caller. AddView registers
            // this activity before LoadContact runs, so the load's results can reach ReloadView
            // and the message methods.
            this.BlUserContact = SharedObjects.AddEditContact as BlUserContact;
            BlUserContact.AddView(this);
            this.LoadContact();
        }
        private void LoadContact()
        {
            // Loads the phone contacts in the dialog's work delegate and, on success, hands over
            // to AfterLoadPhoneContact; a positive error id is shown as an alert instead.
            StatusDialog statusDialog = new StatusDialog(
                this,
                delegate
                {
                    BlUserContact.AsktoLoadPhoneContact();
                },
            delegate (bool networkError, int errorMessage)
            {
                if (errorMessage > 0)
                {
                    Alert.ShowError(this, GetString(errorMessage));
                }
                else
                {
                    BlUserContact.AfterLoadPhoneContact();
                }
            },
             GetString(Resource.String.Loading));

            statusDialog.Start();
        }

        /// <summary>
        /// Submits the ticked phone contacts, but only on the phone-contact tab; on any other tab,
        /// or before a tab is chosen, it does nothing.
        /// </summary>
        private void AddContacts()
        {
            if (this.SelectedTabIndex == 0)
            {
                StatusDialog statusDialog = new StatusDialog(
                this,
                delegate
                {
                    BlUserContact.AskToAddPhoneContacts();
                },
                delegate (bool networkError, int errorMessage)
                {
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this, GetString(errorMessage));
                    }
                    else
                    {
                        BlUserContact.AfterAddPhoneContacts();
                    }
                },
                 GetString(Resource.String.Loading));

                statusDialog.Start();
            }
        }

        protected override void OnResume()
        {
            base.OnResume();
            // OnPause sets isPause, so a resume that follows this activity's own pause skips this
            // branch. The progress bar is resumed only when isPause was false at resume time and a
            // resume was requested, and that request is used up.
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
            // Records the pause in shared state that OnResume and other screens read.
            SharedObjects.isPause = true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Clears the pause flag when the activity goes away, so the shared flag isn't left set
            // after this screen is gone.
            SharedObjects.isPause = false;
        }
    }
}
