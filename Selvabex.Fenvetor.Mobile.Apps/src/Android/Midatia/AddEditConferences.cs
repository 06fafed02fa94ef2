/*
 * Shows a conference's schedule as a ten-row list, lets the user edit each row, and submits the
 * result through a shared BlScheduleEditConference. OnCreate takes that object from SharedObjects,
 * registers this activity with AddView, splits the start time into editable date, hour and minute
 * fields, and builds every row through UpdateDisplay before binding the list to a
 * DetailConferenceAdapter. A tapped row's position goes to CreateDialog, and the same number is
 * used by UpdateDisplay and updateRow, so the indexes 0 to 9 must stay in step across all three.
 * Edits write back into fields and call UpdateDisplay, which swaps the changed row into the list
 * once the first tap has set firstTime. Done rebuilds the start time and runs ScheduleConference
 * or EditSchedule under a StatusDialog, delete runs DeleteConference after a yes/no prompt, and
 * two helpers update or delete matching device calendar events.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using System.Text;
using Android.Provider;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Android.Content.PM;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Android.Text;
using Android.Support.V4.Content;


namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    /// <summary>
    /// The activity handles orientation, keyboard and screen-size changes itself instead of being
    /// recreated, so the fields below keep their edited values across those changes.
    /// </summary>
    [Activity(Label = "Schedule Conference", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.KeyboardHidden | ConfigChanges.ScreenSize)]
    public class AddEditConferences : Activity,IViewScheduleEditConference
    {
        /// <summary>
        /// Backing rows for the list, in display order: participants, date, time, duration, auto
        /// dialout, added participants, conference settings, mailer settings, SMS invite, email
        /// invite. A row's index here is the row number used by CreateDialog, UpdateDisplay and
        /// updateRow.
        /// </summary>
        List<DetailConferenceList> conferenceDetail;
        /// <summary>
        /// Editing copies of the start time: date, hour (0 to 23) and minute are changed by the
        /// pickers and are combined back into Stime only when Done is pressed.
        /// </summary>
        DateTime date;
        int hour = 0;
        int minute = 0;
        string conferenceName;
        int NumberOfParticipant;
        /// <summary>
        /// Holds "Yes" or "No", set from autodialoutFromServer in OnCreate and turned back into
        /// that flag when Done is pressed.
        /// </summary>
        string repeat;
        string autoDialout;
        /// <summary>
        /// Unix epoch in UTC, used by CurrentTimeMillis to produce calendar timestamps in
        /// milliseconds.
        /// </summary>
        private static readonly DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        DateTime Stime;
        int maxDuration;
        int totalAddedParticipant;
        bool autodialoutFromServer;
        bool enableOutDialout;
        DetailConferenceList confName;
        DetailConferenceList confNoOfParticipant;
        DetailConferenceList confStartdate;
        DetailConferenceList confStartTime;
        DetailConferenceList confDuration;
        DetailConferenceList confRepet;
        DetailConferenceList confautoDialout;
        DetailConferenceList confAddpaticipant;
        DetailConferenceList confPaticipant;
        DetailConferenceList confSetting;
        DetailConferenceList confMailerSetting;
        DetailConferenceList confSendSmsInvite;
        DetailConferenceList confSendEmailInvite;
        DetailConferenceAdapter conferenceAdapter;
        /// <summary>
        /// Conference length in whole minutes; the duration dialog can produce at most 23 * 60 + 45
        /// = 1425.
        /// </summary>
        int durationminutes;
        /// <summary>
        /// Stays false until the first row tap. While false, UpdateDisplay only rebuilds the row
        /// object and never touches conferenceDetail, which is still null during OnCreate's first
        /// round of UpdateDisplay calls.
        /// </summary>
        bool firstTime = false;
        int maxNumberofParticipant;
        BlScheduleEditConference editScheduleBl;
        RecurringType repitationType;
        Dictionary<RecurringType, String> repitationList;
        bool showDeleteButton;
        /// <summary>
        /// Chooses between creating a new conference (true) and editing an existing one (false)
        /// when Done is pressed; read from the launching intent.
        /// </summary>
        bool saveConference;
        EditText txtConferenceName;
        string autoDialoutStatus;
        LinearLayout listViewLayout;
        RelativeLayout deletelayout;
        RelativeLayout mainLayout;

        /// <summary>
        /// The setter refreshes row 4, so a value assigned after the first row tap shows in the
        /// list immediately.
        /// </summary>
        public string AutoDialoutStatus
        {
            get
            {
                return autoDialoutStatus;
            }
            set
            {
                autoDialoutStatus = value;
                UpdateDisplay(4);

            }
        }


        /// <summary>
        /// Holds the text box contents only after Done copies them in, so anything reading Name
        /// during the save sees the committed name.
        /// </summary>
        public string Name
        {
            get
            {
                return conferenceName;
            }
            set
            {
                conferenceName = value;

            }
        }

        /// <summary>
        /// The value read here is split into date, hour and minute in OnCreate, and rebuilt from
        /// them when Done is pressed.
        /// </summary>
        public DateTime StartDateTime
        {
            get
            {
                return Stime;
            }
            set
            {
                Stime = value;

            }
        }
        public bool SendInviteSms {
            get;
            set;
        }

        public bool SendEmailInvite
        {
            get;
            set;
        }
        public int Duration
        {
            get
            {
                return durationminutes;
            }
            set
            {
                durationminutes = value;

            }
        }

        public int MaxNoOfParticipant
        {
            get
            {
                return maxNumberofParticipant;
            }
            set
            {
                maxNumberofParticipant = value;

            }
        }

        public int NoOfParticipant
        {
            get
            {
                return NumberOfParticipant;
            }
            set
            {
                NumberOfParticipant = value;

            }
        }

        public RecurringType RepitationType
        {
            get
            {
                return repitationType;

            }
            set
            {
                repitationType = value;
            }
        }

        public Dictionary<RecurringType, String> RepitationList
        {

            get
            {
                return repitationList;
            }
            set
            {
                repitationList = value;

            }
        }


        public bool EnableAutoDialout
        {
            get
            {
                return enableOutDialout;
            }
            set
            {
                enableOutDialout = value;
            }
        }
        public bool AutoDialout
        {
            get
            {
                return autodialoutFromServer;
            }
            set
            {
                autodialoutFromServer = value;

            }
        }

        /// <summary>
        /// The setter refreshes row 5 so the added-participant count shown follows each assignment.
        /// </summary>
        public int AddedParticipantCount
        {
            get
            {
                return totalAddedParticipant;
            }
            set
            {
                totalAddedParticipant = value;
                UpdateDisplay(5);

            }
        }

        /// <summary>
        /// Helper function to convert a DateTime to timestamp (UTC)
        /// </summary>
        /// <param name="date">Date to convert.</param>
        /// <returns>Convert date to timestamp.</returns>
        public static long CurrentTimeMillis(DateTime date)
        {
            // Converts to UTC first, so a local or unspecified-kind time is shifted by the
            // device's offset. For example, one second after midnight UTC on the epoch day gives
            // 1000.
            return (long)(date.ToUniversalTime() - Jan1st1970).TotalMilliseconds;
        }


        /// <summary>
        /// Insert the calendar data.
        /// </summary>
        /// <param name="inviteStartDate">Invite Start date.</param>
        /// <param name="inviteEndDate">Invite End date.</param>
        /// <param name="inviteTitle">Invite title.</param>
        public bool UpdateCalenderInvite(DateTime inviteStartDate, DateTime inviteEndDate,DateTime newInviteStartDate, DateTime newInviteEndDate, string inviteTitleLast, string inviteTitle, string mailTemplate)
        {
            // On Android 6.0 and later calendar access is a runtime permission; without a grant
            // the method returns false and changes nothing.
            if (AndroidPermission.IsMarshmallowOrAbove())
            {
                if (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.WriteCalendar) != global::Android.Content.PM.Permission.Granted)
                    return false;
            }
            // New values for the event: title, description, and start and end in epoch
            // milliseconds.
            ContentValues values = new ContentValues();
            values.Put("title", inviteTitle);
            values.Put("description", mailTemplate);
            values.Put("dtstart", CurrentTimeMillis(newInviteStartDate));
            values.Put("dtend", CurrentTimeMillis(newInviteEndDate));
            StringBuilder condition = new StringBuilder();
            // Matches events by exact start millisecond and by the previous title; the title is
            // passed as a selection argument for the "?" placeholder, while the timestamp is
            // written into the clause text.
            condition.Append("dtstart= " + CurrentTimeMillis(inviteStartDate).ToString() + " AND ");
            condition.Append("title= ?");
            var iUpdatedRowCount = ContentResolver.Update(global::Android.Provider.CalendarContract.Events.ContentUri, values, condition.ToString(), new String[] { inviteTitleLast });
            // Reports success when at least one matching event row was changed; no match gives
            // false.
            if (iUpdatedRowCount > 0)
            {
               
                return true;
            }
            return false;
        }


        /// <summary>
        /// Delete the Calendar Invite on cancel and delete.
        /// </summary>
        /// <param name="InviteDate">Invite date.</param>
        /// <param name="inviteTitleLast">Invite title last.</param>
        public bool DeleteCalenderInvite(DateTime InviteDate, string inviteTitleLast)
        {
            // Same runtime-permission gate as the update helper: without write-calendar permission
            // nothing is deleted and false is returned.
            if (AndroidPermission.IsMarshmallowOrAbove())
            {
                if (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.WriteCalendar) != global::Android.Content.PM.Permission.Granted)
                    return false;
            }
            StringBuilder condition = new StringBuilder();
            // Deletes every event whose start equals this exact millisecond and whose title equals
            // inviteTitleLast.
            condition.Append("dtstart= " + CurrentTimeMillis(InviteDate).ToString() + " AND ");
            condition.Append("title= ?");
            var iDeletedRowCount = ContentResolver.Delete(global::Android.Provider.CalendarContract.Events.ContentUri, condition.ToString(), new String[] { inviteTitleLast });
            if (iDeletedRowCount > 0)
            {
               
                return true;
            }
            return false;
        }


        public void ShowAutoDialoutView(BlScheduleEditConference blScheduleEditConference)
        {
            // The business object is handed over through the static SharedObjects slot, just as
            // this activity takes it in OnCreate, so the started screen works on the same
            // conference state.
            SharedObjects.EditScheduleBl = blScheduleEditConference;
            Intent editautodialout = new Intent(this, typeof(AutoDialoutView));
            StartActivity(editautodialout);
        }


        public void ShowParticipantView(BlScheduleEditConference blScheduleEditConference)
        {
            SharedObjects.EditScheduleBl = blScheduleEditConference;
            Intent participant = new Intent(this, typeof(Paticipant));
            StartActivity(participant);
        }

        /// <summary>
        /// Always returns true, so any confirmation asked through this method passes; the yes/no
        /// prompt the user sees is the one in showDailog.
        /// </summary>
        public bool DeleteConfermation()
        {
            return true;
        }


        /// <summary>
        /// Same hand-over through SharedObjects.EditScheduleBl as the other Show methods, then
        /// opens the conference settings screen.
        /// </summary>
        public void ShowConferenceSettingView(BlScheduleEditConference blScheduleEditConference)
        {
            SharedObjects.EditScheduleBl = blScheduleEditConference;
            Intent conferenceSetting= new Intent(this, typeof(ConferenceSetting));
            StartActivity(conferenceSetting);

        }
        /// <summary>
        /// Same hand-over through SharedObjects.EditScheduleBl, then opens the mailer settings
        /// screen.
        /// </summary>
        public void ShowMailerSettingsView(BlScheduleEditConference blScheduleEditConference)
        {
            SharedObjects.EditScheduleBl = blScheduleEditConference;
            Intent mailerSettings = new Intent(this, typeof(MailerSettings));
            StartActivity(mailerSettings);

        }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ConferenceDetailsListView);
            // The custom bar's menu text acts as the Done button and its back image closes the
            // screen without saving.
            CustomActionBar cusActionBar = new CustomActionBar(this, Resource.Drawable.back, GetString(Resource.String.schedule_conference_page_title), "DONE");
            cusActionBar.txtTitle.Text = GetString(Resource.String.schedule_conference_page_title);
            cusActionBar.txtMenu.Click += CusActionBar_txtMenu_Click;
            cusActionBar.backButtonImage.Click += CusActionBar_backButtonImage_Click; 
            // Locks the screen to its current orientation rather than rotating with the sensor.
            this.RequestedOrientation = ScreenOrientation.Nosensor;

            txtConferenceName = FindViewById<EditText>(Resource.Id.txtConferenceName);
            Button buttonDelete = FindViewById<Button>(Resource.Id.buttonDelete);
            listViewLayout = FindViewById<LinearLayout>(Resource.Id.listViewLayout);
            // The delete button shows unless the caller passes false; SaveConference defaults to
            // false, which means editing an existing conference.
            showDeleteButton = Intent.GetBooleanExtra("ShowDeleteButton", true);
            saveConference = Intent.GetBooleanExtra("SaveConference",false);
            CustomisePropertyOfControl.SetCustomiseBoldFont(buttonDelete);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtConferenceName);
            // Must be set in SharedObjects before this activity starts; AddView links this
            // activity to it as the view it works with.
            editScheduleBl = (BlScheduleEditConference)SharedObjects.EditScheduleBl;
            editScheduleBl.AddView(this);

            // Whatever StartDateTime holds at this point becomes the initial date and time the
            // pickers and rows show.
            hour = Stime.Hour;
            minute = Stime.Minute;
            date = Stime.Date;

            txtConferenceName.Text = conferenceName;

            if (autodialoutFromServer)
            {
                autoDialout = "Yes";
            }
            else
            {
                autoDialout = "No";
            }

            //display date and time
            UpdateDisplay(0);
            UpdateDisplay(1); //date
            UpdateDisplay(2);//time
            UpdateDisplay(3);
            UpdateDisplay(4);
            UpdateDisplay(5);
            UpdateDisplay(6);
            UpdateDisplay(7);
            UpdateDisplay(8);
            UpdateDisplay(9);

            conferenceDetail = new List<DetailConferenceList>();
           
            // Adds the rows in the order that matches UpdateDisplay's row numbers; changing this
            // order would make taps and refreshes hit the wrong rows.
            conferenceDetail.Add(confNoOfParticipant);
            conferenceDetail.Add(confStartdate);
            conferenceDetail.Add(confStartTime);
            conferenceDetail.Add(confDuration);
            conferenceDetail.Add(confautoDialout);
            conferenceDetail.Add(confAddpaticipant);
            conferenceDetail.Add(confSetting);
            conferenceDetail.Add(confMailerSetting);
            conferenceDetail.Add(confSendSmsInvite);
            conferenceDetail.Add(confSendEmailInvite);


            var conferenceList = FindViewById<ListView>(Resource.Id.conferenceList1);
            conferenceAdapter = new DetailConferenceAdapter(this, conferenceDetail);

            conferenceList.Adapter = conferenceAdapter;
            conferenceList.ItemClick += OnListItemClick;
            // Delete asks for confirmation first; the actual delete happens only on the positive
            // answer in showDailog.
            buttonDelete.Click += delegate {
                showDailog();
            };
            if (showDeleteButton)
            {
                buttonDelete.Visibility = ViewStates.Visible;
            }
            else
            {
                buttonDelete.Visibility = ViewStates.Gone;
            }

        }

        private void CusActionBar_backButtonImage_Click(object sender, EventArgs e)
        {
            // Closes without saving; edits held in fields are discarded with the activity.
            this.Finish();
        }

        /// <summary>
        /// Called when [click done button].
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">Event args.</param>
        private void CusActionBar_txtMenu_Click(object sender, EventArgs e)
        {
            // Commits the edits: the text box into conferenceName, and the date, hour and minute
            // fields back into Stime.
            conferenceName = txtConferenceName.Text;
            // Rebuilds the start time by formatting the date with the culture's short date pattern
            // and parsing it back with the time appended, so formatting and parsing both depend on
            // the current culture.
            Stime = Convert.ToDateTime(date.Date.ToString("d") + " " +
            hour.ToString() + ":" + minute.ToString());
            // Turns the Yes/No string captured in OnCreate back into the AutoDialout flag the
            // business object reads.
            if (autoDialout.ToUpper().Trim() == "yes".ToUpper().Trim())
            {
                autodialoutFromServer = true;
            }
            else
            {
                autodialoutFromServer = false;
            }

            if (saveConference)
            {
                // Runs ScheduleConference inside a StatusDialog; in the completion callback a
                // positive errorMessage is a string resource id shown as an error, and
                // AfterScheduleConference runs only when it is zero or less.
                var task = new StatusDialog(this, () => this.editScheduleBl.ScheduleConference(), (bool networkError, int errorMessage) =>
                {
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this, GetString(errorMessage));
                        return;
                    }
                    this.editScheduleBl.AfterScheduleConference();
                }, GetString(Resource.String.loadingMessageWait));
                task.Start();
                SharedObjects.refresh = true;
            }
            else
            {
                // Same pattern for an existing conference: EditSchedule under a progress dialog,
                // then AfterEditSchedule only when no error resource id came back.
                var task = new StatusDialog(this, () => editScheduleBl.EditSchedule(), (bool networkError, int errorMessage) =>
                {
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this, GetString(errorMessage));
                        return;
                    }
                    editScheduleBl.AfterEditSchedule();
                }, GetString(Resource.String.loadingMessageUpdate));
                task.Start();
            }
            // Set right after the task starts, without waiting for it to finish, so the flag is
            // raised whether or not the save succeeds.
            SharedObjects.refresh = true;
        }

        void OnListItemClick(Object sender, AdapterView.ItemClickEventArgs e)
        {
            var listView = sender as ListView;
            // The list position is passed as the dialog number, so row order in conferenceDetail
            // decides which editor opens.
            CreateDialog(e.Position);
            // Set after the first tap so that every later UpdateDisplay call, including those from
            // the dialogs opened here, replaces its row in the list.
            firstTime = true;
        }

        private void CreateDialog(int dialogNumber)
        {
            // A fresh dialog is built on every tap; cases that use another UI still create it and
            // it is dismissed straight after being shown.
            Dialog dialog = new Dialog(this);

            switch (dialogNumber)
            {

                case 0: //if user wants to set no of participant
                    dialog.RequestWindowFeature(1);
                    dialog.SetContentView(Resource.Layout.participant);
                    EditText txtNoOfParticipant = dialog.FindViewById<EditText>(Resource.Id.txtNoOfPaticipant);
                    Button plus = dialog.FindViewById<Button>(Resource.Id.buttonPlus);
                    Button minus = dialog.FindViewById<Button>(Resource.Id.buttonMinus);
                    Button doneButtom = dialog.FindViewById<Button>(Resource.Id.buttonPartionDone);
                    txtNoOfParticipant.Text = NumberOfParticipant.ToString();

                    // Keeps the buttons in step with the text: empty disables both, zero or less
                    // leaves only plus, and any positive number enables both.
                    txtNoOfParticipant.TextChanged += (object c, TextChangedEventArgs e) =>
                    {
                        if (txtNoOfParticipant.Text.Trim() == string.Empty)
                        {
                            plus.Enabled = false;
                            minus.Enabled = false;
                        }
                        if ((txtNoOfParticipant.Text.Trim() != string.Empty) && (int.Parse(txtNoOfParticipant.Text.Trim()) <= 0))
                        {
                            plus.Enabled = true;
                            minus.Enabled = false;
                        }
                        if ((txtNoOfParticipant.Text.Trim() != string.Empty) && (int.Parse(txtNoOfParticipant.Text.Trim()) > 0))
                        {
                            plus.Enabled = true;
                            minus.Enabled = true;
                        }
                    };
                    plus.Click += delegate
                    {
                        // Adds one to the current count.
                        if ((int.Parse(txtNoOfParticipant.Text.Trim()) >= 0) && txtNoOfParticipant.Text != string.Empty)
                        {
                            plus.Enabled = true;
                            txtNoOfParticipant.Text = (int.Parse(txtNoOfParticipant.Text.Trim()) + 1).ToString();
                        }
                    };
                    minus.Click += delegate
                    {
                        // Only decrements from 1 or more, so the buttons never take the count
                        // below zero.
                        if ((txtNoOfParticipant.Text.Trim() != string.Empty) && (int.Parse(txtNoOfParticipant.Text.Trim()) >= 1))
                        {
                            minus.Enabled = true;
                            txtNoOfParticipant.Text = (int.Parse(txtNoOfParticipant.Text.Trim()) - 1).ToString();
                        }
                    };
                    doneButtom.Click += delegate
                    {
                        // An empty box is saved as 0 rather than being parsed.
                        if (txtNoOfParticipant.Text.Trim() == string.Empty)
                        {
                            txtNoOfParticipant.Text = 0.ToString();
                        }
                        NumberOfParticipant = int.Parse(txtNoOfParticipant.Text);
                        UpdateDisplay(dialogNumber);
                        dialog.Dismiss();
                    };
                    break;
                   

                case 1://if user wants to set date
                    // Row 1 uses the activity's managed dialog 0 (the date picker from
                    // OnCreateDialog); Android reuses a managed dialog after first creating it, so
                    // its starting values come from the first time it opens.
                    ShowDialog(0);
                    break;

                case 2://if user wants to set time
                    // Row 2 opens managed dialog 1, the 12-hour time picker, whose result arrives
                    // in OnTimeSet.
                    ShowDialog(1);
                    break;

                case 3://if user wants to set duration
                    // Display labels for the minute picker, whose indexes 0 to 3 map to 0, 15, 30
                    // and 45 minutes.
                    String[] confDurationMintues = { "00", "15", "30", "45" };
                    dialog.SetContentView(Resource.Layout.Duration );
     
                    dialog.SetTitle(Resource.String.duration_in_minutes);
                    NumberPicker numPickerHour = dialog.FindViewById<NumberPicker>(Resource.Id.numberPickerHour);
                    NumberPicker numPickerMintues = dialog.FindViewById<NumberPicker>(Resource.Id.numberPickerMinutes);
                    Button btnDone = dialog.FindViewById<Button>(Resource.Id.butonDone);

                    numPickerHour.MaxValue = 23;
                    numPickerHour.MinValue = 0;
                    // Hour picker starts at whole hours of the current duration, for example 95
                    // minutes gives 1.
                    numPickerHour.Value = durationminutes / 60;
                    numPickerHour.WrapSelectorWheel = true;
                    numPickerHour.DescendantFocusability = DescendantFocusability.BlockDescendants;

                    numPickerMintues.MaxValue = 3;
                    numPickerMintues.MinValue = 0;
                    // Only exact quarter-hour remainders select a label; any other remainder
                    // resets to index 0. For example 105 minutes gives 45 % ... remainder 45,
                    // index 3, while 100 minutes (remainder 40) shows "00".
                    if (durationminutes % 60 == 15 || durationminutes % 60 == 30 || durationminutes % 60 == 45)
                    {
                        numPickerMintues.Value = durationminutes % 60 / 15 ;
                    }
                    else
                    {
                        numPickerMintues.Value = 0;
                    }

                    numPickerMintues.SetDisplayedValues(confDurationMintues);
                    numPickerMintues.WrapSelectorWheel = true;
                    numPickerMintues.DescendantFocusability = DescendantFocusability.BlockDescendants;

                    btnDone.Click += delegate
                    {

                        // Hours times 60 plus the label's minutes: hour 1 with index 2 gives 60 +
                        // 30 = 90 minutes.
                        durationminutes = numPickerHour.Value * 60 + int.Parse(confDurationMintues[numPickerMintues.Value]);
                        UpdateDisplay(dialogNumber);
                        dialog.Dismiss();
                    };

                    break;

                case 4://AutoDialout
                    // Rows 4 to 7 go through the business object, which is expected to call back
                    // the matching Show method here to open the other screen.
                    editScheduleBl.AskToShowAutoDialoutView();
                    break;

                case 5:
                    editScheduleBl.AskToShowParticipantView();
                    break;

                case 6:

                    editScheduleBl.AskToShowConferenceSettingView();
                    break;
                case 7:
                    editScheduleBl.AskToShowMailerSettingsView();
                    break;
                case 8:
                    // SMS invite reuses the auto dialout layout only for its yes and no radio
                    // buttons.
                    dialog.RequestWindowFeature(1);
                    dialog.SetContentView(Resource.Layout.AutoDialoutSetting);

                    RadioButton radioYes = dialog.FindViewById<RadioButton>(Resource.Id.radioYes);
                    RadioButton radioNo = dialog.FindViewById<RadioButton>(Resource.Id.radioNo);
                    Button doneButton = dialog.FindViewById<Button>(Resource.Id.buttonAutoDialoutDone);

                    // The radio matching the current setting starts checked.
                    if (SendInviteSms)
                    {
                        radioYes.Checked = true;
                    }
                    else
                    {
                        radioNo.Checked = true;
                    }

                    doneButton.Click += delegate
                    {
                        // Whichever radio is checked on Done becomes the new SMS invite setting,
                        // then row 8 is refreshed.
                        if (radioYes.Checked)
                        {
                            SendInviteSms = true;
                        }
                        if (radioNo.Checked)
                        {
                            SendInviteSms = false;
                        }

                        UpdateDisplay(dialogNumber);
                        dialog.Dismiss();
                    };

                    break;
               case 9:
                    // Email invite uses the same yes/no layout as the SMS row, writing
                    // SendEmailInvite and refreshing row 9.
                    dialog.RequestWindowFeature(1);
                    dialog.SetContentView(Resource.Layout.AutoDialoutSetting);

                    RadioButton radioEmailInviteYes = dialog.FindViewById<RadioButton>(Resource.Id.radioYes);
                    RadioButton radioEmailInviteNo = dialog.FindViewById<RadioButton>(Resource.Id.radioNo);
                    Button emailInviteDoneButton = dialog.FindViewById<Button>(Resource.Id.buttonAutoDialoutDone);

                    if (SendEmailInvite)
                    {
                        radioEmailInviteYes.Checked = true;
                    }
                    else
                    {
                        radioEmailInviteNo.Checked = true;
                    }

                    emailInviteDoneButton.Click += delegate
                    {
                        if (radioEmailInviteYes.Checked)
                        {
                            SendEmailInvite = true;
                        }
                        if (radioEmailInviteNo.Checked)
                        {
                            SendEmailInvite = false;
                        }

                        UpdateDisplay(dialogNumber);
                        dialog.Dismiss();
                    };

                    break;
                   

            }

            dialog.Show();
            // For rows that open a picker or another screen, the placeholder dialog is closed at
            // once so only the real UI stays visible.
            if(dialogNumber == 1 || dialogNumber == 2 || dialogNumber == 4 || dialogNumber == 5 || dialogNumber == 6 || dialogNumber == 7)
            {
                dialog.Dismiss();
            }
            

        }

        /// <summary>
        /// Rebuilds one row object from the current fields; the row number must be 0 to 9 and match
        /// the row's index in conferenceDetail.
        /// </summary>
        private void UpdateDisplay(int row)
        {
            switch (row)
            {
                case 0: //participant count
                    // A negative count shows a warning and leaves the existing row object
                    // unchanged.
                    if (NumberOfParticipant < 0)
                    {
                        Toast.MakeText(this, GetString(Resource.String.warning_min_participents), ToastLength.Long).Show();

                    }
                    else
                    {
                        confNoOfParticipant = new DetailConferenceList() { Heading = GetString(Resource.String.enter_no_of_participants), subHeading = NumberOfParticipant.ToString() };
                        if (firstTime)
                        {
                            updateRow(row, confNoOfParticipant);
                        }
                    }
                    break;

                case 1: //date
                    // Date is shown as day/month/year regardless of the device's culture.
                    confStartdate = new DetailConferenceList() { Heading = GetString(Resource.String.enter_date_plz), subHeading = date.ToString("dd/MM/yyyy") };
                    if (firstTime)
                    {
                        updateRow(row, confStartdate);
                    }
                    break;

                case 2: //time
                    string time = string.Empty;
                    // Converts the 24-hour field to a 12-hour label with zero-padded minutes: hour
                    // 0 shows "12:05 AM", hour 12 "12:05 PM", hour 13 "1:05 PM".
                    if (hour < 12)
                    {
                        time = string.Format("{0}:{1}", hour == 0 ? 12 : hour, minute.ToString().PadLeft(2, '0')) + " AM";
                    }
                    if (hour >= 12)
                    {
                        time = string.Format("{0}:{1}", hour == 12 ? 12 : hour - 12, minute.ToString().PadLeft(2, '0')) + " PM";
                    }

                    confStartTime = new DetailConferenceList() { Heading = GetString(Resource.String.enter_time_plz), subHeading = time };
                    if (firstTime)
                    {
                        updateRow(row, confStartTime);
                    }

                    break;

                case 3: //duration
                    // A zero duration only shows a warning; the row keeps its previous value.
                    if (durationminutes == 0)
                    {
                        Toast.MakeText(this, GetString(Resource.String.chk_dura), ToastLength.Long).Show();
                    }
                    else
                    {
                        TimeSpan durationForDisplay = TimeSpan.FromMinutes(durationminutes);
                        // Shows the duration as hours and minutes, for example 90 minutes becomes
                        // "01:30".
                        string formatedDurationForDisplay = durationForDisplay.ToString("hh\\:mm");
                        confDuration = new DetailConferenceList() { Heading = GetString(Resource.String.duration_in_minutes), subHeading = formatedDurationForDisplay };
                        if (firstTime)
                        {
                            updateRow(row, confDuration);
                        }

                    }
                    break;

                case 4: //auto dialout
                    // The subheading comes from AutoDialoutStatus, and the arrow image marks rows
                    // that open another screen.
                    confautoDialout = new DetailConferenceList() { Heading = GetString(Resource.String.auto_dialout), subHeading = AutoDialoutStatus, imageId = Resource.Drawable.right_button_menu };
                    if (firstTime)
                    {
                        updateRow(row, confautoDialout);
                    }

                    break;

                case 5: //added participants
                    confAddpaticipant = new DetailConferenceList() { Heading = GetString(Resource.String.apply_all_paticipant), subHeading = totalAddedParticipant.ToString(), imageId = Resource.Drawable.right_button_menu };
                    if (firstTime)
                    {
                        updateRow(row, confAddpaticipant);
                    }

                    break;
                case 6: //conference settings
                    // Settings rows carry no value, so they are built once and never swapped into
                    // the list.
                    confSetting = new DetailConferenceList() { Heading = GetString(Resource.String.conference_setting), subHeading = string.Empty, imageId = Resource.Drawable.right_button_menu };
                    break;
                case 7: //mailer settings
                    confMailerSetting = new DetailConferenceList() { Heading = GetString(Resource.String.mailer_settings), subHeading = string.Empty, imageId = Resource.Drawable.right_button_menu };
                    break;
                case 8: //sms invite
                    // Yes/no rows show localized text and no arrow image, since they are edited in
                    // place.
                    confSendSmsInvite = new DetailConferenceList() { Heading = GetString(Resource.String.send_sms_invite), subHeading = SendInviteSms ? GetString(Resource.String.option_yes) : GetString(Resource.String.option_no), imageId = 0 };
                    if (firstTime)
                    {
                        updateRow(row, confSendSmsInvite);
                    }
                    break;
                case 9: //email invite
                    confSendEmailInvite = new DetailConferenceList() { Heading = GetString(Resource.String.enable_email_invite), subHeading = SendEmailInvite ? GetString(Resource.String.option_yes) : GetString(Resource.String.option_no), imageId = 0 };
                    if (firstTime)
                    {
                        updateRow(row, confSendEmailInvite);
                    }
                    break;
                   
            }
        }

        private void updateRow(int RowNumber, DetailConferenceList obj)
        {
            // Replaces the row at the same index and tells the adapter to redraw; conferenceDetail
            // and the adapter must already exist, which the firstTime check ensures.
            conferenceDetail.RemoveAt(RowNumber);
            conferenceDetail.Insert(RowNumber, obj);
            conferenceAdapter.NotifyDataSetChanged();
        }

        void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {

            // The picker's chosen date replaces only the date part; hour and minute are kept
            // separately.
            date = e.Date;
            UpdateDisplay(1);

        }
        void OnTimeSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            hour = e.HourOfDay;
            minute = e.Minute;
            UpdateDisplay(2);
        }
        void OnMinutesSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            // Duration from a 24-hour time picker: 1 hour 20 minutes gives 80.
            durationminutes = e.HourOfDay * 60 + e.Minute;
            UpdateDisplay(3);
        }

        protected override Dialog OnCreateDialog(int id)
        {
            switch (id)
            {
                case 0: //date
                    // The platform date picker counts months from 0, hence the minus one.
                    return new DatePickerDialog(this, OnDateSet, date.Year, date.Month - 1, date.Day);

                case 1: //time
                    // Last argument false gives a 12-hour picker; the chosen values come back to
                    // OnTimeSet in 24-hour form.
                    return new TimePickerDialog(this, OnTimeSet, hour, minute, false);

                case 2: //duration
                    // Reuses a 24-hour time picker as a duration editor, starting at the current
                    // hours and leftover minutes.
                    TimePickerDialog dialog = new TimePickerDialog(this, OnMinutesSet, durationminutes / 60, durationminutes % 60, true);
                    dialog.SetTitle(Resource.String.duration_in_minutes);
                    return dialog;
            }
            return null;
        }


        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // Mirrors the Done handler on the custom action bar: commit fields, then schedule
                // or edit under a progress dialog.
                case Resource.Id.done:
                    conferenceName = txtConferenceName.Text;
                    // Same culture-dependent format-and-parse round trip as the action bar
                    // handler.
                    Stime = Convert.ToDateTime(date.Date.ToString("d") + " " +
                    hour.ToString() + ":" + minute.ToString());
                    if (autoDialout.ToUpper().Trim() == "yes".ToUpper().Trim())
                    {
                        autodialoutFromServer = true;
                    }
                    else
                    {
                        autodialoutFromServer = false;
                    }

                    if (saveConference)
                    {
                        var task = new StatusDialog(this, () => this.editScheduleBl.ScheduleConference(), (bool networkError, int errorMessage) =>
                        {
                            if (errorMessage > 0)
                            {
                                Alert.ShowError(this, GetString(errorMessage));
                                return;
                            }
                            this.editScheduleBl.AfterScheduleConference();
                        }, GetString(Resource.String.loadingMessageWait));
                        task.Start();
                        
                    }
                    else
                    {
                        var task = new StatusDialog(this, () => editScheduleBl.EditSchedule(), (bool networkError, int errorMessage) =>
                        {
                            if (errorMessage > 0)
                            {
                                Alert.ShowError(this, GetString(errorMessage));
                                return;
                            }
                            editScheduleBl.AfterEditSchedule();
                        }, GetString(Resource.String.loadingMessageUpdate));
                        task.Start();
                    }
                    SharedObjects.refresh = true;
                    return true;

                // The platform's Up/Home button closes the screen without saving.
                case global::Android.Resource.Id.Home:
                    Finish();
                    return true;

                default:
                    return base.OnOptionsItemSelected(item);
            }
        }
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }


        /// <summary>
        /// Short messages from the business object are shown as a long toast.
        /// </summary>
        public void ShowMessage(string message)
        {
            Toast.MakeText(this, message, ToastLength.Long).Show();
        }


        /// <summary>
        /// Lets the business object close this screen once its work is done.
        /// </summary>
        public void Close()
        {
            Finish();
        }


        private void showMessage(string message)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            // Only the positive button can close this warning; it does nothing beyond dismissing.
            alert.SetCancelable(false); // This blocks the 'BACK' button  
            alert.SetPositiveButton(Resource.String.yes, (object c, DialogClickEventArgs e) =>
            {

            });

            alert.SetTitle(GetString(Resource.String.warning)); // Title  
            alert.SetMessage(message); // Message of alert dialog  
            alert.Create().Show(); // to diaply alert dialog  
        }

        private void showDailog()
        {
            
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetCancelable(false); // This blocks the 'BACK' button  
            // Only the positive answer deletes: DeleteConference runs under a progress dialog, and
            // AfterDeleteConference runs only when no error resource id comes back.
            alert.SetPositiveButton(Resource.String.yes, (object c, DialogClickEventArgs e) =>
            {
                var task = new StatusDialog(this, () => editScheduleBl.DeleteConference(), (bool networkError, int errorMessage) =>
                {
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this, GetString(errorMessage));
                        return;
                    }
                    editScheduleBl.AfterDeleteConference();
                }, GetString(Resource.String.loadingMessageDelete));
                task.Start();
                // Raised as soon as the delete task starts, before its result is known.
                SharedObjects.refresh = true;
            });

            alert.SetNegativeButton(Resource.String.no, (object c, DialogClickEventArgs e) =>
            {
                return;
            });

            alert.SetTitle(GetString(Resource.String.confirm)); // Title  
            alert.SetMessage(GetString(Resource.String.deleteMessage)); // Message of alert dialog  
            alert.Create().Show(); // to diaply alert dialog  
        }
        protected override void OnResume()
        {
            base.OnResume();

            // The progress bar is resumed only when isPause is false here, meaning this activity's
            // OnPause has not set it since it was last cleared, and only once per raised
            // isResumeRequired.
            if (!SharedObjects.isPause)
            {
                if (SharedObjects.isResumeRequired)
                {
                    SharedObjects.isResumeRequired = false;
                    StatusDialog.ResumeProcessBar();
                }
            }
            // Cleared on every resume so the next pause starts from a known state.
            SharedObjects.isPause = false;

            // The adapter exists only after OnCreate has built the list; redrawing here shows
            // values other screens changed through the business object while this one was in the
            // background.
            if (conferenceAdapter != null)
            {
                conferenceAdapter.NotifyDataSetChanged();
            }

        }

        protected override void OnPause()
        {
            base.OnPause();
            // Marks that this screen went to the background, which OnResume checks before resuming
            // a progress bar.
            SharedObjects.isPause = true;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // Cleared on destroy so a stale pause flag does not block the progress-bar resume on
            // the next screen.
            SharedObjects.isPause = false;
        }
    }
}
