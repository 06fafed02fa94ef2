/*
 * Screen for editing a recurring conference's name, start date, start time, duration and
 * SMS-invite flag. It takes the shared BlRecurringConferenceEdit, registers with AddView, splits
 * StartDateTime into working date, hour and minute fields, and renders four rows through
 * UpdateDisplay into a DetailConferenceAdapter. Tapping a row opens a picker, whose callback
 * updates the working field and re-renders that row. DONE rebuilds Name and StartDateTime and runs
 * AskToEdit inside a StatusDialog, and the delete button confirms before DeleteConference. The
 * calendar methods update or delete device calendar events, matching them by title.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Provider;
using Selvabex.Fenvetor.Mobile.Apps.Android.Midatia;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    [Activity(Label = "RecurringConferenceEdit")]
    public class RecurringConferenceEdit : Activity, IViewRecurringConferenceEdit
    {
        EditText txtRecConfName;
        Button btnRecConfDelete;
        ListView recConflistView;

        /// <summary>
        /// Row order here is the index contract shared by CreateDialog, UpdateDisplay and
        /// updateRow: 0 is the date, 1 the time, 2 the duration and 3 the SMS flag.
        /// </summary>
        List<DetailConferenceList> recConfDetails;
        DetailConferenceList confStartdate;
        DetailConferenceList confStartTime;
        DetailConferenceList confSendSmsInvite;
        DetailConferenceAdapter recConferenceAdapter;
        BlRecurringConferenceEdit blRecurringConferenceEdit;
        DetailConferenceList confDuration;
        /// <summary>
        /// False until the first row tap. While false, UpdateDisplay only builds row objects and
        /// does not push them into the list.
        /// </summary>
        bool firstTime;
        /// <summary>
        /// Unix epoch in UTC, used as the zero point for calendar provider millisecond times.
        /// </summary>
        private static readonly DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        public string Name { get; set; }
        public DateTime StartDateTime { get; set; }
        public int Duration { get; set; }
        public bool SendInviteSms { get; set; }

        public void ShowMessage(string message)
        {
            Toast.MakeText(this, message, ToastLength.Long).Show();
        }

        public void DeleteCalenderInvite(DateTime InviteDate, string inviteTitleLast)
        {
            // Matches by title alone, so every calendar event whose title equals inviteTitleLast
            // is deleted.
            ContentResolver.Delete(CalendarContract.Events.ContentUri, "title= ?", new String[] { inviteTitleLast});
        }

        public void UpdateCalenderInvite(DateTime inviteStartDate, DateTime inviteEndDate, DateTime newInviteStartDate, DateTime newInviteEndDate, string inviteTitleLast, string inviteTitle, string mailTemplate)
        {
            var vals = new ContentValues();
            vals.Put("title", inviteTitle);
            vals.Put("description", mailTemplate);
            vals.Put("dtstart", CurrentTimeMillis(newInviteStartDate));
            vals.Put("dtend", CurrentTimeMillis(newInviteEndDate));
            // Each event still titled inviteTitleLast gets the new title, description, start and
            // end.
            ContentResolver.Update(CalendarContract.Events.ContentUri, vals, "title= ?", new string[] { inviteTitleLast });
        }

        public void CloseView()
        { 
            Finish();
        }

        private static long CurrentTimeMillis(DateTime date)
        {
            // The date is first converted to UTC; for example, one day after the epoch gives
            // 86,400,000.
            return (long)(date.ToUniversalTime() - Jan1st1970).TotalMilliseconds;
        }

        /// <summary>
        /// Working parts of StartDateTime, changed by the pickers and joined again in the DONE
        /// handler.
        /// </summary>
        int hour;
        int minute;
        DateTime date;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.simple_bt_conf_edit);

            var ab = new CustomActionBar(this, Resource.Drawable.midatia_back_button, GetString(Resource.String.editConfTitle), "DONE");
            ab.txtMenu.Click += new EventHandler(CusActionBar_txtMenu_Click);
            ab.backButtonImage.Click += new EventHandler(CusActionBar_backButtonImage_Click);
            RequestedOrientation = global::Android.Content.PM.ScreenOrientation.Nosensor;
            ab.txtTitle.Text = GetString(Resource.String.editConfTitle);
            this.txtRecConfName = FindViewById<EditText>(Resource.Id.txtRecConfName);
            this.btnRecConfDelete = FindViewById<Button>(Resource.Id.btnRecConfDelete);
            this.recConflistView = FindViewById<ListView>(Resource.Id.recConflistView);
            
            blRecurringConferenceEdit = (BlRecurringConferenceEdit)SharedObjects.RecurringConference;
            // The reads below happen after AddView, so they see the StartDateTime that
            // registration leaves on this view.
            blRecurringConferenceEdit.AddView(this);
            hour = StartDateTime.Hour;
            minute = StartDateTime.Minute;
            date = StartDateTime.Date;

            this.txtRecConfName.Text = Name;
            // firstTime is still false here, so these calls only build the row objects. If
            // Duration is 0, UpdateDisplay(2) shows a toast and returns without building
            // confDuration.
            UpdateDisplay(0);
            UpdateDisplay(1);
            UpdateDisplay(2);
            UpdateDisplay(3);
            recConfDetails = new List<DetailConferenceList>();
            recConfDetails.Add(confStartdate);
            recConfDetails.Add(confStartTime);
            recConfDetails.Add(confDuration); 
            recConfDetails.Add(confSendSmsInvite);
            recConferenceAdapter = new DetailConferenceAdapter(this, recConfDetails);
            recConflistView.Adapter = recConferenceAdapter;
            this.recConflistView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(this.OnListItemClick);
            this.btnRecConfDelete.Click += new EventHandler(this .BtnRecConfDelete_Click);
            
        }

        private void BtnRecConfDelete_Click(object sender, EventArgs e)
        {
            DeleteRecurringConference();
        }

        private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            ListView listView = sender as ListView;
            CreateDialog(e.Position);
            // Set after the first tap. The picker callbacks fire later, so from then on they
            // replace rows in the list.
            firstTime = true;
        }

        private void CreateDialog(int dialogNumber)
        {
            // Created for every row. Rows 0 and 1 use managed dialogs from OnCreateDialog instead,
            // so this one is shown and then dismissed straight away for them.
            Dialog dialog = new Dialog(this);

            switch (dialogNumber)
            {
                case 0:
                    ShowDialog(0);
                    break;
                case 1:
                    ShowDialog(1);
                    break;
				case 2:
                    // Picker index 0 to 3 maps to these minute values. For example, Duration 75
                    // opens at hour 1, index 1. Duration 70 has a remainder of 10, which is not a
                    // quarter, so it opens at index 0, and saving without changes gives 60.
                    string[] confDurationMintues = new string[] { "00", "15", "30", "45" };
                    dialog.SetContentView(Resource.Layout.simple_duration_dialog);

                    dialog.SetTitle(Resource.String.confDuration);
                    var numPickerHour = dialog.FindViewById<NumberPicker>(Resource.Id.numPickerHour);
                    var numPickerMintues = dialog.FindViewById<NumberPicker>(Resource.Id.numPickerMintues);
                    var btnOk = dialog.FindViewById<Button>(Resource.Id.btnDurationDialog);

                    numPickerMintues.SetDisplayedValues(confDurationMintues);
                   
                    numPickerHour.MaxValue = 23;
                    numPickerHour.MinValue = 0;
                    numPickerHour.Value = Duration / 60;
                    numPickerHour.WrapSelectorWheel = true;

                    numPickerMintues.MaxValue = 3;
                    numPickerMintues.MinValue = 0;
                    if (Duration % 60 == 15 || Duration % 60 == 30 || Duration % 60 == 45)
                    {
                        numPickerMintues.Value = Duration % 60 / 15;
                    }
                    else
                    {
                        numPickerMintues.Value = 0;
                    }
                    numPickerMintues.WrapSelectorWheel = true;
                    
                    // Each tap builds a new Dialog, so this handler is never attached twice to the
                    // same button.
                    btnOk.Click += (c, e) =>
                            {
                                // For example, hour 2 and index 2 give 2 * 60 + 30 = 150 minutes.
                                Duration = numPickerHour.Value * 60 + int.Parse(confDurationMintues[numPickerMintues.Value]); 
                                UpdateDisplay(2);
                                dialog.Dismiss();
                            };
                break;
                case 3:
                    // Feature 1 removes the title bar; window features must be requested before
                    // SetContentView.
                    dialog.RequestWindowFeature(1);
                    dialog.SetContentView(Resource.Layout.conf_edit_radio);
                    var radioYes = dialog.FindViewById<RadioButton>(Resource.Id.radioYes);
                    var radioNo = dialog.FindViewById<RadioButton>(Resource.Id.radio_no);
                    var sendSmsButton = dialog.FindViewById<Button>(Resource.Id.send_sms_button);
                    // One radio button is always pre-checked, so the send button normally finds
                    // exactly one of them set.
                    if (SendInviteSms)
                    {
                        radioYes.Checked = true;
                    }
                    else
                    {
                        radioNo.Checked = true;
                    }
                    sendSmsButton.Click += (c, e) =>
                        {
                            if (radioYes.Checked)
                            {
                                SendInviteSms = true;
                            }
                            if (radioNo.Checked) 
                            {
                                SendInviteSms = false;
                            }
                            UpdateDisplay(3);
                            dialog.Dismiss();
                        };
                    break;

            }
            dialog.Show();
            if (dialogNumber == 0 || dialogNumber == 1)
            {
                dialog.Dismiss();
            }
        }

        private void CusActionBar_backButtonImage_Click(object sender, EventArgs e)
        {
            Finish();
        }

        private void CusActionBar_txtMenu_Click(object sender, EventArgs e)
        {
            
            Name = txtRecConfName.Text;
			// Builds text from the short date and hour:minute and parses it with the current
			// culture; minute 5 becomes 14:5, which parses as 14:05.
			StartDateTime = Convert.ToDateTime(date.Date.ToString("d") +" "+ hour.ToString() + ":" + minute.ToString());
            
            var statusDialog = new StatusDialog(this, () =>
            {
                blRecurringConferenceEdit.AskToEdit();
            }, (networkError, errorMessage) =>
            {
                if (errorMessage > 0)
                {
                    Alert.ShowError(this, GetString(errorMessage));
                    return;
                }
                blRecurringConferenceEdit.AfterAskToEdit();
            }, GetString(Resource.String.loadingRecurringConferenceEdit));
            statusDialog.Start();
            // Set as soon as the request starts, without waiting for it to succeed.
            SharedObjects.refresh = true;
        }

        private void UpdateDisplay(int row)
        {

            switch (row)
            {
                case 0:
                    // Uses a fixed dd/MM/yyyy pattern whatever the device culture.
                    confStartdate = new DetailConferenceList { Heading = GetString(Resource.String.confStartdate), subHeading = date.ToString("dd/MM/yyyy") };
                    if (firstTime == true)
                    {
                        updateRow(row, confStartdate);
                    }
                    break;
                case 1:
                    string updatedTime = "";
                    // Converts to a 12-hour clock. Hour 0 shows as "0:05 AM", hour 12 as "12:05
                    // PM" and hour 15 as "3:05 PM".
                    if (hour < 12)
                    {
                        updatedTime = string.Format("{0}:{1}", hour, minute.ToString().PadLeft(2,'0')) + " AM";
                    }
                    if (hour >= 12)
                    {
						updatedTime = string.Format("{0}:{1}", hour > 12 ? hour - 12 : hour, minute.ToString().PadLeft(2,'0')) + " PM";
                    }
                    confStartTime = new DetailConferenceList { Heading = GetString(Resource.String.confStartTime), subHeading = updatedTime };
                    if (firstTime == true)
                    {
                        updateRow(row, confStartTime);
                    }
                    break;
                case 2:
					// A zero duration is rejected with a toast, and the row keeps its previous
					// value.
					if(Duration == 0){
						Toast.MakeText(this,GetString(Resource.String.EmptydurationMsg),ToastLength.Long).Show();
						return; 
					}

                    TimeSpan t = TimeSpan.FromMinutes(Duration);
                    // Formats only the hours and minutes part; for example, 90 minutes shows as
                    // "01:30".
                    string formattedTime = t.ToString(@"hh\:mm");
                    confDuration = new DetailConferenceList { Heading = GetString(Resource.String.confDuration), subHeading = formattedTime };
                    if (firstTime == true)
                    {
                        updateRow(row, confDuration);
                    } 
                    break;
                case 3:
                    confSendSmsInvite = new DetailConferenceList { Heading = GetString(Resource.String.ConfSendSmsInvite), subHeading = SendInviteSms ? GetString(Resource.String.sendSmsYes) : GetString(Resource.String.sendSmsNo)  };
                    if (firstTime == true)
                    {
                        updateRow(row, confSendSmsInvite);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Replaces the row in place, so the index must already exist in recConfDetails, then tells
        /// the adapter to redraw.
        /// </summary>
        private void updateRow(int RowNumber, DetailConferenceList obj)
        {
            recConfDetails.RemoveAt(RowNumber);
            recConfDetails.Insert(RowNumber, obj);
            recConferenceAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Managed dialogs for ShowDialog. The activity keeps each dialog after it is first built,
        /// so these initial values are the ones current at the first opening.
        /// </summary>
        protected override Dialog OnCreateDialog(int id)
        {
            switch (id)
            {
                case 0:

                    // DatePickerDialog counts months from zero, so 1 is subtracted.
                    return new DatePickerDialog(this, OnDateSet, date.Year, date.Month - 1, date.Day);
                case 1:
                    return new TimePickerDialog(this, OnTimeSet, hour, minute, false);
				case 2:
                    var dialogDuration = new TimePickerDialog(this, OnMinutesSet, Duration / 60, Duration % 60, true);
                    dialogDuration.SetTitle(Resource.String.confDuration);
                    return dialogDuration;
                default:
                    return null;
            }
        }

        private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            date = e.Date;
            UpdateDisplay(0);
        }

        private void OnTimeSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            hour = e.HourOfDay;
            minute = e.Minute;
            UpdateDisplay(1);
        }

        private void OnMinutesSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            // Converts the picker time into minutes; for example, 1:45 gives 105.
            Duration = e.HourOfDay * 60 + e.Minute;
            UpdateDisplay(2);
        }

        private void DeleteRecurringConference()
        {
            var delete = new AlertDialog.Builder(this);
            // Not cancelable, so the user must choose OK or No to close the prompt.
            delete.SetCancelable(false);
            delete.SetPositiveButton(Resource.String.ok, (c, e) =>
			{
                var statusDialog = new StatusDialog(this, () =>
                {
                    blRecurringConferenceEdit.DeleteConference();
                }, (networkError, errorMessage) =>
                {
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this, GetString(errorMessage));
                        return;
                    }
                    blRecurringConferenceEdit.AfterDeleteConference();
                }, GetString(Resource.String.loadingDeleteRecurringConference));
                statusDialog.Start();
                SharedObjects.refresh = true;
            });
			delete.SetNegativeButton(Resource.String.no, (c, e) => {});
			delete.SetTitle (GetString(Resource.String.recDel));
            delete.SetMessage(GetString(Resource.String.recDelConf));
            delete.Create().Show();
        }

        protected override void OnResume()
        {
            base.OnResume();

            // Same pattern as the other screens: a progress bar is resumed only when this instance
            // was not just paused and a resume was requested.
            if (!(SharedObjects.isPause) && SharedObjects.isResumeRequired)
            {
                SharedObjects.isResumeRequired = false;
                if (null != StatusDialog.ResumeProcessBar) { StatusDialog.ResumeProcessBar(); }
            }

            SharedObjects.isPause = false;

            // Redraws the rows on return, so any row objects replaced while the screen was away
            // are shown.
            if (recConferenceAdapter != null)
            {
                recConferenceAdapter.NotifyDataSetChanged();
            }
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
