/*
 * Shows a user's conference settings as two tabbed lists of toggle rows and writes the toggles
 * back when Save is tapped. OnCreate takes the preferences business object from a shared slot and
 * registers this activity with it through AddView. It then builds one SettingsModel list per tab
 * from the interface properties. Selecting a tab swaps in a new ConferencePreferenceAdapter over
 * that tab's list. Row clicks here and checkbox clicks in the adapter change the same
 * SettingsModel objects, and saveUserPreference copies them back to the properties by fixed index
 * before running the save inside a StatusDialog.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.App;
using Android.OS;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Android.Support.V4.Content;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    /// <summary>
    /// Orientation and screen-size changes don't recreate the activity, so OnCreate, which empties
    /// the shared slot it reads the preferences object from, runs only once across rotations.
    /// </summary>
    [Activity(Label = "ConferencePreference", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ConferencePreference : Activity, IViewUserPreference
    {
        /// <summary>
        /// Taken once from SharedObjects in OnCreate; the save and after-save calls all go through
        /// this instance.
        /// </summary>
        BlUserPreferences blPreferences;
        ListView confPreferenceListView;
        /// <summary>
        /// General tab rows in fixed order: 0 sync contacts, 1 wait for moderator, 2 roll call, 3
        /// and 4 roll-call name on entry and exit, 5 enter tone, 6 exit tone, 7 lecture mode, 8
        /// stop on moderator exit, 9 participant count, and 10 auto record only when
        /// ShowRecordingSettings. The click handlers, the adapter and saveUserPreference all rely
        /// on these positions.
        /// </summary>
        List<SettingsModel> confPreferenceGeneralSettingList;
        /// <summary>
        /// Mail tab rows 0 to 6 are fixed toggles, with 6 the reserved-start reminder. The
        /// reminder-time row sits at 7 only while row 6 is on, so the optional recording-report row
        /// lands at 8 or 7.
        /// </summary>
        List<SettingsModel> confPreferenceMailerSettingList;
        /// <summary>
        /// Replaced on every tab selection, so each NotifyDataSetChanged call here reaches
        /// whichever tab's adapter is current.
        /// </summary>
        ConferencePreferenceAdapter confPrefereneAdapter;

        #region Ipageable membersName

        /// <summary>
        /// OnCreate reads these properties after AddView(this) to build the rows, and
        /// saveUserPreference writes them back before the save runs.
        /// </summary>
        public bool SyncContacts{get;set;}

        public bool WaitForModerator{get;set;}

        public bool RollCall{get;set;}

        public bool EnterTone{get;set;}

        public bool ExitTone{get;set;}

        public bool AutoRecord{get;set;}

        public bool LectureMode{get;set;}

        public bool StopConferenceOnModeratorExit{get;set;}

        public bool DialOut{get;set;}

        public bool ApplyToRLConference{get;set;}

        public bool PlayParticipantCountMessage{get;set;}

        public bool ConferenceLockedReminder { get; set; }

        public bool ConferencePostCallReport { get; set; }

        public bool ConferenceRecordingReport { get; set; }

        public bool ConferenceStartNotification { get; set; }

        public bool ConferenceWaitForModeratorReminder { get; set; }

        public bool ReservedConferenceCancelled { get; set; }

        public bool ReservedConferenceScheduled { get; set; }

        public bool ReservedConferenceStartReminder { get; set; }

        /// <summary>
        /// Held as total minutes and shown as hh:mm. The picker dialog limits it to 23 hours 59
        /// minutes, which is 1439.
        /// </summary>
        public int ReservedConfereneStartReminderMinutes { get; set; }

        public bool ShowRecordingSettings { get; set; }

        public bool RollCallNameOnEntry { get; set; }

        public bool RollCallNameOnExit { get; set; }

        public bool ShowConferenceRecordingReport { get; set; }

        #endregion

        public void ShowMessage(string message)
        {
            SelvabexDialogBox.Show(this, message, null);
        }

        public void Close()
        {
            Finish();
        }

        /// <summary>
        /// Holds the localized label of the selected tab and is compared by string equality to
        /// decide which list a click belongs to. It is null until the first tab is selected.
        /// </summary>
        private string CurrentSelectedTab;

        void AddTabToActionBar(int labelResourceId)
        {
            global::Android.App.ActionBar.Tab tab = this.ActionBar.NewTab().SetText(labelResourceId);
            tab.TabSelected += TabOnTabSelected;
            this.ActionBar.AddTab(tab);
        }

        void TabOnTabSelected(object sender, ActionBar.TabEventArgs tabEventArgs)
        {
            ActionBar.Tab tab = (ActionBar.Tab)sender;
            // Position 0 is the general tab and 1 is the mail tab. Each selection builds a fresh
            // adapter, but toggle state survives tab switches because it lives in the two lists.
            switch (tab.Position)
            {
                case 0:
                    CurrentSelectedTab = GetString(Resource.String.settingsTab1Label);
                    CreateGeneralSettingPreference();
                    break;
                case 1:
                    CurrentSelectedTab = GetString(Resource.String.settingsTab2Label);
                    CreateAutoMailerSettingPreference();
                    break;
            }
        }

        /// <summary>
        /// Order matters: the business object must be in hand before AddView, the properties are
        /// read only after AddView, and the tabs are added last so the first selection finds both
        /// lists built.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ConferencePreference);

            // Wires the action bar's Save button to saveUserPreference.
            new CustomActionBar(this, Resource.String.ConferenceSetting, Resource.Drawable.back_button, null, Resource.String.Save, saveUserPreference);

            blPreferences = SharedObjects.UserPreferencesBl;
            // The slot is cleared right after reading, so the object is handed to this activity
            // alone.
            SharedObjects.UserPreferencesBl = null;

            ActionBar.NavigationMode = global::Android.App.ActionBarNavigationMode.Tabs;

            #region General setting
            confPreferenceListView = FindViewById<ListView>(Resource.Id.confPreferenceListView);

            blPreferences.AddView(this);

            #region General settings list

            confPreferenceGeneralSettingList = new List<SettingsModel>()
                {
                    new SettingsModel(){Heading=GetString(Resource.String.SyncContacts),SubHeading=GetString(Resource.String.SyncContactsSubHeading),Status=SyncContacts},
                    new SettingsModel(){Heading=GetString(Resource.String.WaitForModerator),SubHeading=GetString(Resource.String.WaitForModeratorSubHeading),Status=WaitForModerator},
                    new SettingsModel(){Heading=GetString(Resource.String.RollCall),SubHeading=GetString(Resource.String.RollCallSubHeading),Status=RollCall},
                    new SettingsModel(){Heading=GetString(Resource.String.RollCallNameOnEntry),SubHeading=GetString(Resource.String.RollCallNameOnEntrySubHeading),Status=RollCallNameOnEntry},
                    new SettingsModel(){Heading=GetString(Resource.String.RollCallNameOnExit),SubHeading=GetString(Resource.String.RollCallNameOnExitSubHeading),Status=RollCallNameOnExit},
                    new SettingsModel(){Heading=GetString(Resource.String.EnterTone),SubHeading=GetString(Resource.String.EnterToneSubHeading),Status=EnterTone},
                    new SettingsModel(){Heading=GetString(Resource.String.ExitTone),SubHeading=GetString(Resource.String.ExitToneSubHeading),Status=ExitTone},
                    new SettingsModel(){Heading=GetString(Resource.String.LectureMode),SubHeading=GetString(Resource.String.LectureModeSubHeading),Status=LectureMode},
                    new SettingsModel(){Heading=GetString(Resource.String.StopConferenceOnModeratorExit),SubHeading=GetString(Resource.String.StopConferenceOnModeratorExitSubHeading),Status=StopConferenceOnModeratorExit},       
                    new SettingsModel(){Heading=GetString(Resource.String.ParticipantCount),SubHeading=GetString(Resource.String.ParticipantCountSubHeading),Status=PlayParticipantCountMessage},     
                };

            

            #endregion

            #region Auto mail setting list

            #region Mail Setting

            confPreferenceMailerSettingList = new List<SettingsModel>()
                {
                    new SettingsModel(){Heading=GetString(Resource.String.ConferencePostCallReport),SubHeading=GetString(Resource.String.ConferencePostCallReportSubHeading),Status=ConferencePostCallReport},     
                    new SettingsModel(){Heading=GetString(Resource.String.ConferenceWaitForModeratorReminder),SubHeading=GetString(Resource.String.ConferenceWaitForModeratorReminderSubHeading),Status=ConferenceWaitForModeratorReminder},
                    new SettingsModel(){Heading=GetString(Resource.String.ConferenceLockedReminder),SubHeading=GetString(Resource.String.ConferenceLockedReminderSubHeading),Status=ConferenceLockedReminder},
                    new SettingsModel(){Heading=GetString(Resource.String.ConferenceStartNotification),SubHeading=GetString(Resource.String.ConferenceStartNotificationSubHeading),Status=ConferenceStartNotification}, 
                    new SettingsModel(){Heading=GetString(Resource.String.ReservedConferenceScheduled),SubHeading=GetString(Resource.String.ReservedConferenceScheduledSubHeading),Status=ReservedConferenceScheduled},
                    new SettingsModel(){Heading=GetString(Resource.String.ReservedConferenceCancelled),SubHeading=GetString(Resource.String.ReservedConferenceCancelledSubHeading),Status=ReservedConferenceCancelled},
                    new SettingsModel(){Heading=GetString(Resource.String.ReservedConferenceStartReminder),SubHeading=GetString(Resource.String.ReservedConferenceStartReminderSubHeading),Status=ReservedConferenceStartReminder}  
                };

            // The reminder-time row exists at creation only when the reminder is on. For example,
            // 90 minutes formats as "01:30" and is appended at index 7, right after the seven
            // fixed rows.
            if (ReservedConferenceStartReminder)
            {
                TimeSpan timeSpan = TimeSpan.FromMinutes(ReservedConfereneStartReminderMinutes);
                var reminderTime = timeSpan.ToString(@"hh\:mm");

                confPreferenceMailerSettingList.Add(new SettingsModel { Heading = GetString(Resource.String.ReminderBeforeMins), SubHeading = reminderTime, ImageId = Resource.Drawable.arrow_right_icon });
            }

            // Appended after the optional reminder row, which puts it at index 8 when the reminder
            // is on and at 7 when it is off.
            if (ShowConferenceRecordingReport)
            {
                confPreferenceMailerSettingList.Add(new SettingsModel { Heading = GetString(Resource.String.ConferenceRecordingReport), SubHeading = GetString(Resource.String.ConferenceRecordingReportSubHeading), Status = ConferenceRecordingReport });
            }

            #endregion

            #region Recording Setting

            // Auto record goes last, at index 10, after the ten fixed general rows.
            if (ShowRecordingSettings)
            {
                confPreferenceGeneralSettingList.Add(new SettingsModel { Heading = GetString(Resource.String.AutoRecord), SubHeading = GetString(Resource.String.AutoRecordSubHeading), Status = AutoRecord });
            }

            #endregion
            #endregion

            confPreferenceListView.ItemClick += ConfPreferenceListView_ItemClick;
            // Adding the first tab makes it the selected tab, which raises TabSelected and builds
            // the first adapter. That is why the click handler is registered before this point.
            AddTabToActionBar(Resource.String.settingsTab1Label);

            AddTabToActionBar(Resource.String.settingsTab2Label);

            #endregion

        }

        void ConfPreferenceListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (CurrentSelectedTab == GetString(Resource.String.settingsTab1Label))
            {
                // Only switching sync contacts on needs a confirmation step; switching it off
                // falls through to the plain toggle below.
                if (e.Position == 0 && !confPreferenceGeneralSettingList[e.Position].Status)
                {
                    if (Utility.AndroidPermission.IsMarshmallowOrAbove())
                    {
                        // Without the contacts permission the user gets a message and the row
                        // stays off.
                        if (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadContacts) != global::Android.Content.PM.Permission.Granted)
                        {
                            ShowMessage(GetString(Resource.String.SyncContactPermissionMessage));
                            confPreferenceGeneralSettingList[e.Position].Status = false;
                        }
                        else
                        {
                            SelvabexDialogBox.Show(this, GetString(Resource.String.SyncContactPermissionAlertMessage), null, () =>
                            {
                                // The toggle happens only in the confirm callback, which refreshes
                                // the list itself; cancelling leaves the row off.
                                confPreferenceGeneralSettingList[e.Position].Status = !confPreferenceGeneralSettingList[e.Position].Status;
                                confPrefereneAdapter.NotifyDataSetChanged();
                            }, () =>
                            {

                                return;
                            });
                        }
                    }
                    else
                    {
                        SelvabexDialogBox.Show(this, GetString(Resource.String.SyncContactPermissionAlertMessage), null, () =>
                        {
                            confPreferenceGeneralSettingList[e.Position].Status = !confPreferenceGeneralSettingList[e.Position].Status;
                            confPrefereneAdapter.NotifyDataSetChanged();
                        }, () =>
                           {

                               return;
                           });
                    }

                }
                else
                {
                    confPreferenceGeneralSettingList[e.Position].Status = !confPreferenceGeneralSettingList[e.Position].Status;
                }
                // Turning roll call off also clears name-on-entry and name-on-exit, and the
                // adapter then greys out and disables rows 3 and 4.
                if (e.Position == 2 && !confPreferenceGeneralSettingList[2].Status)
                {
                    confPreferenceGeneralSettingList[3].Status = false;
                    confPreferenceGeneralSettingList[4].Status = false;
                }
            }
            if (CurrentSelectedTab == GetString(Resource.String.settingsTab2Label))
            {
                // Every mail-row click flips its Status first, including the reminder-time row,
                // whose checkbox is hidden. That row's flag is never read back, because when the
                // reminder is on saveUserPreference reads the recording report from index 8.
                confPreferenceMailerSettingList[e.Position].Status = !confPreferenceMailerSettingList[e.Position].Status;
                // Row 6 was just flipped, so this call inserts or removes the reminder-time row to
                // match.
                AddRemoveViewReminderBeforeMin(e.Position);
                // The picker opens only when the clicked row is the reminder-time row, matched by
                // heading rather than by index.
                if (confPreferenceMailerSettingList[e.Position].Heading == GetString(Resource.String.ReminderBeforeMins))
                {
                    Dialog dialog = new Dialog(this);
                    dialog.SetContentView(Resource.Layout.TimePicker);
                    dialog.SetTitle(GetString(Resource.String.StartsTimeSetReminder));
                    NumberPicker numPickerHour = dialog.FindViewById<NumberPicker>(Resource.Id.numPickerHour);
                    NumberPicker numPickerMintues = dialog.FindViewById<NumberPicker>(Resource.Id.numPickerMintues);
                    Button btnSet = dialog.FindViewById<Button>(Resource.Id.btnSet);

                    numPickerHour.MaxValue = 23;
                    numPickerHour.MinValue = 0;
                    // Splits the stored minutes across the two wheels; for example, 90 gives hour
                    // 1 and minute 30.
                    numPickerHour.Value = ReservedConfereneStartReminderMinutes / 60;
                    numPickerHour.WrapSelectorWheel = true;

                    numPickerMintues.MaxValue = 59;
                    numPickerMintues.MinValue = 0;
                    numPickerMintues.Value = ReservedConfereneStartReminderMinutes % 60;
                    numPickerMintues.WrapSelectorWheel = true;

                    btnSet.Click += (object sender1, EventArgs e1) =>
                    {
                        // Recombines the wheels, for example 2 hours and 15 minutes to 135. A zero
                        // result shows a toast and returns with the dialog still open.
                        ReservedConfereneStartReminderMinutes = (numPickerHour.Value * 60) + (numPickerMintues.Value);
                        if (ReservedConfereneStartReminderMinutes == 0)
                        {
                            Toast.MakeText(this, GetString(Resource.String.ValidTextMessages), ToastLength.Long).Show();
                            return;
                        }
                        TimeSpan timeSpan = TimeSpan.FromMinutes(ReservedConfereneStartReminderMinutes);
                        var reminderTime = timeSpan.ToString(@"hh\:mm");
                        // While it is shown, the reminder-time row is always at index 7, so its
                        // text is updated in place.
                        confPreferenceMailerSettingList[7].SubHeading = reminderTime;
                        dialog.Dismiss();
                        confPrefereneAdapter.NotifyDataSetChanged();
                    };
                    dialog.Show();
                }
            }
            // Refreshes after plain toggles in either tab, including the roll-call cascade.
            confPrefereneAdapter.NotifyDataSetChanged();
        }

        void CreateGeneralSettingPreference()
        {
            #region Create Adapter
            // The adapter captures the tab label and this activity's add/remove method, which it
            // calls after each checkbox click.
            confPrefereneAdapter = new ConferencePreferenceAdapter(this, confPreferenceGeneralSettingList,
                CurrentSelectedTab, AddRemoveViewReminderBeforeMin);

            confPreferenceListView.Adapter = confPrefereneAdapter;

            #endregion
        }

        void CreateAutoMailerSettingPreference()
        {
            #region Create Adapter
            confPrefereneAdapter = new ConferencePreferenceAdapter(this, confPreferenceMailerSettingList,
                CurrentSelectedTab, AddRemoveViewReminderBeforeMin);

            confPreferenceListView.Adapter = confPrefereneAdapter;

            #endregion
        }

        /// <summary>
        /// Acts only for row 6 of the mail tab and runs after that row's Status has already been
        /// flipped. On, it inserts the reminder-time row at 7; off, it removes row 7.
        /// </summary>
        public void AddRemoveViewReminderBeforeMin(int position)
        {
            if (position == 6 && CurrentSelectedTab == GetString(Resource.String.settingsTab2Label))
            {
                if (confPreferenceMailerSettingList[position].Status)
                {
                    if (ReservedConfereneStartReminderMinutes == 0)
                    {
                        // A reminder switched on with no stored time defaults to 5 minutes, shown
                        // as "00:05".
                        ReservedConfereneStartReminderMinutes = 5;
                    }
                    TimeSpan timeSpan = TimeSpan.FromMinutes(ReservedConfereneStartReminderMinutes);
                    var reminderTime = timeSpan.ToString(@"hh\:mm");
                    confPreferenceMailerSettingList.Insert(7, new SettingsModel { Heading = GetString(Resource.String.ReminderBeforeMins), SubHeading = reminderTime, ImageId = Resource.Drawable.arrow_right_icon });
                    confPrefereneAdapter.NotifyDataSetChanged();
                    // Scrolls so the newly inserted row is visible below the reminder toggle.
                    confPreferenceListView.SmoothScrollToPosition(7);
                }
                else
                {
                    // Row 6 was on until this click, so the reminder-time row is the one at index
                    // 7.
                    confPreferenceMailerSettingList.RemoveAt(7);
                    confPrefereneAdapter.NotifyDataSetChanged();
                    confPreferenceListView.SetSelection(6);
                }
            }
        }

        /// <summary>
        /// Copies every row back to its property by position, then saves. The index layout
        /// described at the list fields must hold here.
        /// </summary>
        public void saveUserPreference()
        {
            #region General setting List

            SyncContacts = confPreferenceGeneralSettingList[0].Status;
            WaitForModerator = confPreferenceGeneralSettingList[1].Status;
            RollCall = confPreferenceGeneralSettingList[2].Status;
            RollCallNameOnEntry = confPreferenceGeneralSettingList[3].Status;
            RollCallNameOnExit = confPreferenceGeneralSettingList[4].Status;
            EnterTone = confPreferenceGeneralSettingList[5].Status;
            ExitTone = confPreferenceGeneralSettingList[6].Status;
            LectureMode = confPreferenceGeneralSettingList[7].Status;
            StopConferenceOnModeratorExit = confPreferenceGeneralSettingList[8].Status;
            PlayParticipantCountMessage = confPreferenceGeneralSettingList[9].Status;

            if (ShowRecordingSettings)
            {
                // Index 10 exists only when the auto-record row was appended in OnCreate.
                AutoRecord = confPreferenceGeneralSettingList[10].Status;
            }

            #endregion
            #region Auto Mailer

            ConferencePostCallReport = confPreferenceMailerSettingList[0].Status;
            ConferenceWaitForModeratorReminder = confPreferenceMailerSettingList[1].Status;
            ConferenceLockedReminder = confPreferenceMailerSettingList[2].Status;
            ConferenceStartNotification = confPreferenceMailerSettingList[3].Status;
            ReservedConferenceScheduled = confPreferenceMailerSettingList[4].Status;
            ReservedConferenceCancelled = confPreferenceMailerSettingList[5].Status;
            ReservedConferenceStartReminder = confPreferenceMailerSettingList[6].Status;

            // The recording-report row shifts by one depending on whether the reminder-time row
            // sits at index 7.
            if (ReservedConferenceStartReminder && ShowConferenceRecordingReport)
            {
                ConferenceRecordingReport = confPreferenceMailerSettingList[8].Status;
            }
            if (!ReservedConferenceStartReminder && ShowConferenceRecordingReport)
            {
                ConferenceRecordingReport = confPreferenceMailerSettingList[7].Status;
            }

            #endregion
            #region Start Process Bar

            // The first delegate performs the save. The second receives the result: a positive
            // errorMessage is a string resource id shown as an error, and anything else runs
            // AfterSavePreference.
            StatusDialog dialogStatus = new StatusDialog(this, delegate()
            {
                blPreferences.SavePreference();
            }, delegate(bool networkError, int errorMessage)
            {
                if (errorMessage > 0)
                {
                    Alert.ShowError(this, GetString(errorMessage));
                }
                else
                {
                    blPreferences.AfterSavePreference();
                }
            }, GetString(Resource.String.Saving));

            dialogStatus.Start();

            #endregion
        }

        protected override void OnResume()
        {
            base.OnResume();
            // The isPause flag is read here before it is cleared below, so the pending process bar
            // resumes only when isPause was already false on entry.
            if ((!SharedObjects.isPause) && (SharedObjects.isResumeRequired))
            {
                SharedObjects.isResumeRequired = false;
                StatusDialog.ResumeProcessBar();
            }
            SharedObjects.isPause = false;
        }

        protected override void OnPause()
        {
            base.OnPause();
            // Raised on every pause so OnResume can tell whether a pause came before it.
            SharedObjects.isPause = true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Leaves the shared pause flag cleared for whichever screen runs next.
            SharedObjects.isPause = false;
        }
    }
}
