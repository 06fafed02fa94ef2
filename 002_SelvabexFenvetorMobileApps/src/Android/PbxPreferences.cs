/*
 * Edits the user's PBX call and mailer preferences in a two-tab list whose rows are SettingsModel
 * items drawn by PbxPreferenceAdapter. PbxPreferences takes its BlUserPbxPreferences from
 * SharedObjects, registers as its view and starts a load through a StatusDialog. ReloadData then
 * builds a General list (record internal, record external, call forwarding, and a
 * forwarding-number row while forwarding is on) and a two-row Mailer list. Tapping a row or its
 * checkbox flips that row's Status, and toggling call forwarding adds or removes the
 * forwarding-number row at index 3. Save copies row states back into the properties by fixed index
 * before asking the business layer to store them.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::Android.App;
    using global::Android.Content.PM;
    using global::Android.OS;
    using global::Android.Views;
    using global::Android.Widget;
    using Selvabex.Fenvetor.Mobile.Apps.Shared;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.View;

    /// <summary>
    /// Draws one tab's preference rows; the activity creates a new instance whenever the tab or its
    /// data changes.
    /// </summary>
    internal class PbxPreferenceAdapter : BaseAdapter<SettingsModel>
    {
        /// <summary>
        /// The activity's own list object, not a copy, so Status changes made here and rows the
        /// activity adds or removes are both seen on the next redraw.
        /// </summary>
        private List<SettingsModel> PbxPreferenceSetting;
        private Activity context;
        /// <summary>
        /// Called after a checkbox click with the row index; the activity passes
        /// AddRemoveViewReminderBeforeMin so the forwarding row can be added or removed.
        /// </summary>
        private PbxPreferenceAddRemoveView addRemoveView;
        /// <summary>
        /// Tab label the adapter was built for, compared with the GeneralSetting string to decide
        /// whether row 3's checkbox is hidden.
        /// </summary>
        private string CurrentSelectedTab;

        public PbxPreferenceAdapter(Activity context, List<SettingsModel> PbxPreferenceSetting, string CurrentSelectedTab, PbxPreferenceAddRemoveView addRemoveView) : base()
        {
            this.context = context;
            this.PbxPreferenceSetting = PbxPreferenceSetting;
            this.addRemoveView = addRemoveView;
            this.CurrentSelectedTab = CurrentSelectedTab;
        }

        public override int Count
        {
            get { return this.PbxPreferenceSetting.Count(); }
        }
        public override SettingsModel this[int position]
        {
            get { return this.PbxPreferenceSetting[position]; }
        }
        /// <summary>
        /// The row position doubles as its id.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }
        /// <summary>
        /// Reuses convertView when the list supplies one and inflates a new row otherwise. The
        /// child views are looked up again on each call, and Tag is always refreshed to the current
        /// position.
        /// </summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            SettingsModel currentSettingItem = this.PbxPreferenceSetting[position];
            TextView heading, subHeading;
            CheckBox status;
            ImageView img;


            View view = convertView;
            if (view == null)
            {
                view = this.context.LayoutInflater.Inflate(Resource.Layout.PbxPreferencesList, null);
                heading = view.FindViewById<TextView>(Resource.Id.PbxPreferencesHeading);
                subHeading = view.FindViewById<TextView>(Resource.Id.PbxPreferencesSubHeading);
                status = view.FindViewById<CheckBox>(Resource.Id.PbxPreferencesStatus);
                status.Tag = position;
                img = view.FindViewById<ImageView>(Resource.Id.PbxImageParam);
                //assigning checkbox state handler
                status.Click += (object sender, EventArgs e) =>
                {
                    // The model is updated before the callback so that
                    // AddRemoveViewReminderBeforeMin sees the new state when it decides whether to
                    // add or remove the forwarding row.
                    this.PbxPreferenceSetting[(int)status.Tag].Status = status.Checked;
                    this.addRemoveView((int)status.Tag);
                };
            }
            else
            {
                heading = view.FindViewById<TextView>(Resource.Id.PbxPreferencesHeading);
                subHeading = view.FindViewById<TextView>(Resource.Id.PbxPreferencesSubHeading);
                status = view.FindViewById<CheckBox>(Resource.Id.PbxPreferencesStatus);
                status.Tag = position;
                img = view.FindViewById<ImageView>(Resource.Id.PbxImageParam);
            }

            //working on Image Icon
            if (currentSettingItem.ImageId == 0)
            {
                img.Visibility = ViewStates.Gone;
            }
            else
            {
                img.Visibility = ViewStates.Visible;
                img.SetImageResource(currentSettingItem.ImageId);
            }

            //hiding CheckBox of Item - because of change in Design.
            if (this.CurrentSelectedTab == context.GetString(Resource.String.GeneralSetting))
            {
                // On the General tab, row 3 is the forwarding-number row, which is created without
                // a Status of its own. Invisible hides its checkbox but keeps its space, so the
                // text lines up with the other rows.
                if ((int)status.Tag == 3)
                {
                    status.Visibility = ViewStates.Invisible;
                }
                else
                {
                    status.Visibility = ViewStates.Visible;
                }
            }
            heading.Text = currentSettingItem.Heading;
            subHeading.Text = currentSettingItem.SubHeading;
            // Checked state is re-applied from the model on every bind, because a recycled view
            // may still show another row's state.
            status.Checked = currentSettingItem.Status;

            //Set Custom font.
            CustomisePropertyOfControl.SetCustomiseNormalFont(heading);
            CustomisePropertyOfControl.SetCustomiseNormalFont(subHeading);
            
            return view;
        }
    }

    [Activity(Label = "PbxPreferences", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class PbxPreferences : Activity, Selvabex.Fenvetor.Mobile.Apps.Shared.View.IViewPbxPreferences, IViewPbxForwardingNumChange
    {
        private BlUserPbxPreferences blUserPbxPreferences;
        private ListView pbxPreferenceListView;
        /// <summary>
        /// Rebuilt on every ReloadData; the row order is fixed because UpdateFlag and
        /// AddRemoveViewReminderBeforeMin address rows by index.
        /// </summary>
        private List<SettingsModel> pbxPreferenceGeneralSettingList;
        private List<SettingsModel> pbxPreferenceMailerSettingList;
        private PbxPreferenceAdapter pbxPrefereneAdapter;
        /// <summary>
        /// Holds the localized label of the active tab and is compared with GetString results; it
        /// stays null until a tab is selected.
        /// </summary>
        private string CurrentSelectedTab;
        /// <summary>
        /// Only written through ExternalCallingAllowed; when false, the forwarding dialog hides the
        /// external-number option.
        /// </summary>
        private bool externalCallingAllowed;

        public bool CallForwardingEnabled{ get; set; }

        public bool RecordAllExternalCalls { get; set; }

        public bool RecordAllInternalCalls { get; set; }

        public bool RecordingEmailEnabled { get; set; }

        public bool VoiceMailEmailEnabled { get; set; }

        public bool AllowUpdateRecordingSetting { get; set; }

        public bool ExternalCallingAllowed { set { this.externalCallingAllowed = value; } }

        /// <summary>
        /// Chooses which radio button the forwarding dialog preselects and which field receives
        /// ForwardingNumber.
        /// </summary>
        public bool ForwardingOnExtension { get; set; }

        public string ForwardingNumber { get; set; }

        /// <summary>
        /// Shown as the subheading of the forwarding-number row.
        /// </summary>
        public string ForwardOn { get; set; }

        /// <summary>
        /// Rebuilds both lists from the current properties, which discards any toggles not yet
        /// copied back by UpdateFlag. Only the active tab's adapter is replaced; if no tab has been
        /// selected yet, neither branch runs.
        /// </summary>
        public void ReloadData()
        {
            this.blUserPbxPreferences.AddViewForwardingNumChange(this);
            this.pbxPreferenceGeneralSettingList = new List<SettingsModel>
                            {
                                new SettingsModel { Heading = GetString(Resource.String.RecordAllInternalCalls), SubHeading = GetString(Resource.String.RecordAllInternalCallsSub), Status = this.RecordAllInternalCalls , ImageId = 0 },
                                new SettingsModel { Heading = GetString(Resource.String.RecordAllExternalCalls), SubHeading = GetString(Resource.String.RecordAllExternalCallsSub), Status = this.RecordAllExternalCalls , ImageId = 0 },
                                new SettingsModel { Heading = GetString(Resource.String.CallForwarding), SubHeading = string.Empty, Status = this.CallForwardingEnabled, ImageId = 0 },
                            };
            this.pbxPreferenceMailerSettingList = new List<SettingsModel>
                            {
                                new SettingsModel { Heading = GetString(Resource.String.DirectionalMessage), SubHeading = GetString(Resource.String.DirectionalMessageSub) , Status = this.VoiceMailEmailEnabled, ImageId = 0},
                                new SettingsModel { Heading = GetString(Resource.String.AutomaticRecord), SubHeading = GetString(Resource.String.AutomaticRecordSub), Status = this.RecordingEmailEnabled , ImageId = 0},
                            };
            //Adding Forwarding To Number to the List
            if (this.CallForwardingEnabled)
            {
                // Appended at index 3, the index that AddRemoveViewReminderBeforeMin and the
                // row-click dialog check depend on.
                this.pbxPreferenceGeneralSettingList.Add(
                    new SettingsModel
                    {
                        Heading = GetString(Resource.String.ForwardingNoTitle),
                        SubHeading = this.ForwardOn,
                        ImageId = Resource.Drawable.ForwardingNoPreferenceIcon
                    });
            }
            
            //checking for the corresponding view in the tab and populating the list with data
            if (this.CurrentSelectedTab == GetString(Resource.String.GeneralSetting))
            {
                this.CreateGeneralSettingPreference();
            }
            else if(this.CurrentSelectedTab == GetString(Resource.String.AutoMailer))
            {
                this.CreateAutoMailerSettingPreference();
            }
        }

        public void ShowError(string error)
        {
            Alert.ShowError(this, error);
        }

        public void ShowMessage(string message)
        {
            SelvabexDialogBox.Show(this,message);
        }

        public void ShowForwardingNumChangeView(BlUserPbxPreferences bl)
        {
        }

        /// <summary>
        /// Add a tab to action bar.
        /// </summary>
        /// <param name="labelResourceId">The label resource ID</param>
        private void AddTabToActionBar(int labelResourceId)
        {
            // Every tab uses the same handler, which tells tabs apart by their position.
            ActionBar.Tab tab = this.ActionBar.NewTab()
                .SetText(labelResourceId);
            tab.TabSelected += this.TabOnTabSelected;
            ActionBar.AddTab(tab);
        }

        /// <summary>
        /// Event handle when action bar tab selection.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="tabEventArgs">The event data</param>
        private void TabOnTabSelected(object sender, ActionBar.TabEventArgs tabEventArgs)
        {
            // Position 0 is General and 1 is Mailer, matching the order in which OnCreate adds the
            // tabs; any other position is ignored.
            switch (((ActionBar.Tab)sender).Position)
            {
                case 0:
                    this.CurrentSelectedTab = GetString(Resource.String.GeneralSetting);
                    CreateGeneralSettingPreference();
                    break;
                case 1:
                    this.CurrentSelectedTab = GetString(Resource.String.AutoMailer);
                    CreateAutoMailerSettingPreference();
                    break;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            this.SetContentView(Resource.Layout.PbxPreferences);
            // The action bar's Save button calls SavePbxPreferences.
            new CustomActionBar(this, Resource.String.Preferences, Resource.Drawable.AppIcon, null, Resource.String.Save_btn, () =>  this.SavePbxPreferences( ));
            // Tab navigation mode is set before any tab is added.
            this.ActionBar.NavigationMode = ActionBarNavigationMode.Tabs; 
            this.pbxPreferenceListView = this.FindViewById<ListView>(Resource.Id.PbxPreferences_MaListView);

            // The business layer is taken from the shared slot and the slot is cleared; OnCreate
            // needs it to be set, because the next line uses it.
            this.blUserPbxPreferences = SharedObjects.UserPbxPreferencesBl;
            SharedObjects.UserPbxPreferencesBl = null;
            this.blUserPbxPreferences.AddViewPreferences(this);
            // The load is started before the tabs exist. Whichever comes second, tab selection or
            // ReloadData, builds the adapter, and the null checks in the Create methods cover a
            // tab selected before the lists are built.
            this.LoadPreferences();

            this.pbxPreferenceListView.ItemClick += this.PbxPreferenceListView_ItemClick;
            this.AddTabToActionBar(Resource.String.GeneralSetting); 
            this.AddTabToActionBar(Resource.String.AutoMailer);
        }

        /// <summary>
        /// On listView OnitemClickListener to toggle Checkbox state.
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">The event data</param>
        private void PbxPreferenceListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // On the General tab the tapped row's Status is flipped, and
            // AddRemoveViewReminderBeforeMin then adds or removes the forwarding row if the tapped
            // row is call forwarding.
            if (this.CurrentSelectedTab == GetString(Resource.String.GeneralSetting))
            {
                this.pbxPreferenceGeneralSettingList[e.Position].Status = !this.pbxPreferenceGeneralSettingList[e.Position].Status;
                this.AddRemoveViewReminderBeforeMin(e.Position);

                // Row 3 is the forwarding-number row; its Status is flipped too, but UpdateFlag
                // never reads it.
                if (e.Position == 3)
                {
                    //Customized Call Forwarding Dialog
                    Dialog dialog = new Dialog(this);
                    dialog.SetContentView(Resource.Layout.CallForwardingDailog);
                    dialog.SetTitle(this.GetString(Resource.String.ForwardingNoTitle));
                    RadioButton rdoCallForwardToExtension = dialog.FindViewById<RadioButton>(Resource.Id.rdo_CallForwardToExtension);
                    EditText txtCallForwardToExtension = dialog.FindViewById<EditText>(Resource.Id.txt_CallForwardToExtension);
                    RadioButton rdoCallForwardToExternalNumber = dialog.FindViewById<RadioButton>(Resource.Id.rdo_CallForwardToExternalNumber);
                    EditText txtCallForwardToExternalNumber = dialog.FindViewById<EditText>(Resource.Id.txt_CallForwardToExternalNumber);
                    TextView msgbox = dialog.FindViewById<TextView>(Resource.Id.CallForwardMsg);
                    Button BtnOK = dialog.FindViewById<Button>(Resource.Id.btn_CallForwardOK);
                    // Without external calling, only the extension option remains in the dialog.
                    if (!this.externalCallingAllowed)
                    {
                        rdoCallForwardToExternalNumber.Visibility = ViewStates.Gone;
                        txtCallForwardToExternalNumber.Visibility = ViewStates.Gone;
                        msgbox.Visibility = ViewStates.Gone;
                    }
                    // One radio is preselected from ForwardingOnExtension, and the other option's
                    // field is disabled.
                    if (this.ForwardingOnExtension)
                    {
                        rdoCallForwardToExtension.Checked = true;
                        txtCallForwardToExtension.Text = this.ForwardingNumber;
                        txtCallForwardToExternalNumber.Enabled = false;
                    }
                    else
                    {
                        rdoCallForwardToExternalNumber.Checked = true;
                        txtCallForwardToExternalNumber.Text = this.ForwardingNumber;
                        txtCallForwardToExtension.Enabled = false;
                    }
                    // Switching options enables the chosen field and clears and disables the
                    // other, so only one number is kept.
                    rdoCallForwardToExtension.Click += (object sender1, EventArgs e1) =>
                    {
                        if (rdoCallForwardToExtension.Checked)
                        {
                            txtCallForwardToExtension.Enabled = true;
                            txtCallForwardToExternalNumber.Enabled = false;
                            txtCallForwardToExternalNumber.Text = string.Empty;
                            txtCallForwardToExtension.Focusable = true;
                        }
                    };
                    rdoCallForwardToExternalNumber.Click += (object sender1, EventArgs e1) =>
                    {
                        if (rdoCallForwardToExternalNumber.Checked)
                        {
                            txtCallForwardToExternalNumber.Enabled = true;
                            txtCallForwardToExtension.Enabled = false;
                            txtCallForwardToExtension.Text = string.Empty;
                            txtCallForwardToExternalNumber.Focusable = true;
                        }
                    };
                    // A blank value for the checked option shows a toast and returns, leaving the
                    // dialog open. If neither radio is checked, both branches are skipped and the
                    // current forwarding values are saved unchanged.
                    BtnOK.Click += (object sender1, EventArgs e1) =>
                    {
                        //Check for validation 
                        if (rdoCallForwardToExtension.Checked == true)
                        {
                            //Check for internal Number
                            if (string.IsNullOrWhiteSpace(txtCallForwardToExtension.Text))
                            {
                                Toast.MakeText(this, Resource.String.BlankInternalErrorMsg, ToastLength.Long).Show();
                                return;
                            }
                            this.ForwardingOnExtension = true;
                            this.ForwardingNumber = txtCallForwardToExtension.Text;
                        }
                        else if (rdoCallForwardToExternalNumber.Checked == true)
                        {
                            //Check for external number
                            if (string.IsNullOrWhiteSpace(txtCallForwardToExternalNumber.Text))
                            {
                                Toast.MakeText(this, Resource.String.BlankExternalErrorMsg, ToastLength.Long).Show();
                                return;
                            }
                            this.ForwardingOnExtension = false;
                            this.ForwardingNumber = txtCallForwardToExternalNumber.Text;
                        }
                        // Row states are copied into the properties before SetForwardingNumber is
                        // called, and the dialog closes only after that call.
                        this.UpdateFlag();
                        this.blUserPbxPreferences.SetForwardingNumber();
                        dialog.Dismiss();
                    };
                    dialog.Show();
                }
            }
            if (this.CurrentSelectedTab == GetString(Resource.String.AutoMailer))
            {
                // On the Mailer tab the same toggle applies; AddRemoveViewReminderBeforeMin does
                // nothing there because it acts only on the General tab.
                this.pbxPreferenceMailerSettingList[e.Position].Status = !this.pbxPreferenceMailerSettingList[e.Position].Status;
                this.AddRemoveViewReminderBeforeMin(e.Position);
            }
            // A single refresh covers both tabs and any row added or removed above.
            this.pbxPrefereneAdapter.NotifyDataSetChanged();
        }

        #region General Functions

        /// <summary>
        /// Set Adaptor For List of General Setting.
        /// </summary>
        private void CreateGeneralSettingPreference()
        {
            // The list is null until ReloadData has run, so a tab selected earlier leaves the list
            // view without an adapter.
            if (this.pbxPreferenceGeneralSettingList != null)
            {
                this.pbxPrefereneAdapter = new PbxPreferenceAdapter(this, this.pbxPreferenceGeneralSettingList, CurrentSelectedTab, AddRemoveViewReminderBeforeMin);
                this.pbxPreferenceListView.Adapter = this.pbxPrefereneAdapter;
            }
        }
        /// <summary>
        /// Set Adaptor For List of Auto-Mailer Settings.
        /// </summary>
        private void CreateAutoMailerSettingPreference()
        {
            if (this.pbxPreferenceMailerSettingList != null)
            {
                this.pbxPrefereneAdapter = new PbxPreferenceAdapter(this, this.pbxPreferenceMailerSettingList, this.CurrentSelectedTab, this.AddRemoveViewReminderBeforeMin);
                this.pbxPreferenceListView.Adapter = this.pbxPrefereneAdapter;
            }
        }
        /// <summary>
        /// Items removed when specific options are Enabled/Disabled
        /// </summary>
        /// <param name="position">List Item position.</param>
        public void AddRemoveViewReminderBeforeMin(int position)
        {
            // Acts only on the call-forwarding row (index 2) of the General tab. Turning it on
            // appends the forwarding-number row; with three rows this lands at index 3. Turning it
            // off removes index 3, so the list must then hold that fourth row.
            if ((position == 2) && (this.CurrentSelectedTab == GetString(Resource.String.GeneralSetting)))
            {
                //Call Forwarding
                if (this.pbxPreferenceGeneralSettingList[position].Status)
                {
                    this.pbxPreferenceGeneralSettingList.Add(
                        new SettingsModel
                        {
                            Heading = GetString(Resource.String.ForwardingNoTitle),
                            SubHeading = this.ForwardOn,
                            ImageId = Resource.Drawable.ForwardingNoPreferenceIcon
                        });
                    this.pbxPrefereneAdapter.NotifyDataSetChanged();
                    // Scrolls to the row just added.
                    this.pbxPreferenceListView.SmoothScrollToPosition(3); // for smooth scroll--Keyboard Pop-up issue
                }
                else
                {
                    this.pbxPreferenceGeneralSettingList.RemoveAt(3);
                    this.pbxPrefereneAdapter.NotifyDataSetChanged();
                    this.pbxPreferenceListView.SmoothScrollToPosition(2); // for smooth scroll--Keyboard Pop-up issue
                }
            }
        }

        private void LoadPreferences()
        {
            // The business layer load runs as the StatusDialog's work action. A positive
            // errorMessage is shown as a string resource; otherwise AfterLoadPreferences is
            // called, and the view's ReloadData can then build the lists.
            StatusDialog retStatusDialog = new StatusDialog(this, () =>
            {
                this.blUserPbxPreferences.LoadPreferences();
            },
            (networkError, errorMessage) =>
            {
                if (errorMessage > 0)
                {
                    Alert.ShowError(this, this.GetString(errorMessage));
                }
                else
                {
                    this.blUserPbxPreferences.AfterLoadPreferences();
                }
            
            },GetString(Resource.String.DeviceStatus_LoadingPopup_Message));
            retStatusDialog.Start();
        }
        /// <summary>
        /// update settings from GUI
        /// </summary>
        private void UpdateFlag()
        {
            // The index mapping mirrors the build order in ReloadData: General rows 0 to 2 are
            // record internal, record external and call forwarding, and Mailer rows 0 and 1 are
            // voicemail email and recording email. Row 3 is ignored.
            this.RecordAllInternalCalls = this.pbxPreferenceGeneralSettingList[0].Status;
            this.RecordAllExternalCalls = this.pbxPreferenceGeneralSettingList[1].Status;
            this.CallForwardingEnabled = this.pbxPreferenceGeneralSettingList[2].Status;

            this.VoiceMailEmailEnabled = this.pbxPreferenceMailerSettingList[0].Status;
            this.RecordingEmailEnabled = this.pbxPreferenceMailerSettingList[1].Status;
        }
        /// <summary>
        /// Settings are saved to the server
        /// </summary>
        public void SavePbxPreferences()
        {
            // The properties are synced from the on-screen rows before the StatusDialog starts, so
            // SetPreferences is called with the current toggles. A positive error code is shown as
            // a string resource; otherwise AfterSetPreferences runs.
            this.UpdateFlag();
            StatusDialog retStatusDialog = new StatusDialog(this, () =>
            {
                this.blUserPbxPreferences.SetPreferences();
            },
            (networkError, errorCode) =>
            {
                if(errorCode > 0)
                {
                    Alert.ShowError(this, this.GetString(errorCode));
                }
                else
                {
                    this.blUserPbxPreferences.AfterSetPreferences();
                }
            }, GetString(Resource.String.DeviceStatus_LoadingPopup_Message));
            retStatusDialog.Start();
        }

        #endregion

        protected override void OnResume()
        {
            base.OnResume();
            // Same shared pause-flag rule as the directory screen: the progress bar resumes only
            // when isResumeRequired is set and isPause is clear, and isPause is cleared
            // afterwards.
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
    }
}
