/*
 * Activity that lets the user send a conference invite as an SMS or a calendar event. For reserved
 * rooms it also lists start date, start time and duration, which open picker dialogs when input is
 * enabled. OnCreate takes the invite business object from SharedObjects, registers itself with
 * AddView and builds the rows from Stime and Dur. Picker results update date, hour, minute and
 * durationminutes. Only an SMS or calendar request, from a row or a menu item, copies them into
 * Stime and Dur before the business object is asked for the invite. ShowSmsInvite and
 * ShowCalenderInvite open the system SMS and calendar apps with invite text.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Java.Util;
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Android.Net;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    [Activity(Label = "SendMessage", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class SendMessage : Activity, IViewInvite
    {
        /// <summary>
        /// Working copy of the start date, hour, minute and duration edited through the pickers.
        /// Stime and Dur, exposed through the public properties, are refreshed from these only when
        /// an invite is requested.
        /// </summary>
        private DateTime date;
        private int hour;
        private int minute;
        DateTime Stime;
        string Dur;
        Blinvite InviteBL;
        bool enableInput;
        DateTime calenderStartDate;
        DateTime calenderEndDate;
        List<DetailConferenceList> inviteList;
        DetailConferenceList objForDate;
        DetailConferenceList objForTime;
        DetailConferenceList objForDuration;
        DetailConferenceList objForSendSms;
        DetailConferenceList objForSenEmail;
        DetailConferenceList objForCalenderInvite;
        EnConference conference;
        DetailConferenceAdapter InviteAdapter;
        ListView listview;
        /// <summary>
        /// Stays false while OnCreate builds the rows, so the Update methods then only create row
        /// objects. From the first row click on, they replace the row at their fixed position and
        /// refresh the adapter.
        /// </summary>
        bool firstTime;
        int durationminutes;

        public EnConference Conference
        {
            get { return conference; }
            set { conference = value; }
        }

        public DateTime ConferenceStartTime
        {
            get { return Stime; }
            set { this.Stime = value; }
        }

        public bool EnableInput
        {
            get { return enableInput; }
            set { this.enableInput = value; }
        }

        public string ConferenceDuration
        {
            get { return Dur; }
            set { this.Dur = value; }
        }

        /// <summary>
        /// Unix epoch in UTC, the reference point for CurrentTimeMillis.
        /// </summary>
        static readonly DateTime Jan1st1970 = new DateTime
            (1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// The business object must be placed in SharedObjects.InviteBL before this activity
        /// starts; it is taken once and the slot cleared, so a second launch without setting it
        /// again closes the screen.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.SendMessage);

            var b = new CustomActionBar(this, Resource.String.SendingInvitaionOption, Resource.Drawable.header_white, null, 0, null);

            listview = FindViewById<ListView>(Resource.Id.SendInviteView);
            InviteBL = (Blinvite)SharedObjects.InviteBL;
            SharedObjects.InviteBL = null;
            if (InviteBL == null)
            {
                Finish();
                return;
            }
            // By this point Dur must hold an integer string and conference must be set, because
            // the lines below parse Dur with int.Parse and read conference.RoomType.
            InviteBL.AddView(this);

            date = this.Stime.Date;
            UpdateDateDisplay();



            hour = Stime.Hour;
            minute = Stime.Minute;
            UpdateTimeDisplay();

            durationminutes = int.Parse(Dur);
            UpdateMinutesDisplay();



            objForSendSms = new DetailConferenceList { Heading = "Send SMS", subHeading = "A new SMS will open with pre-populated invite.", imageId = Resource.Drawable.phone_icon };
            objForSenEmail = new DetailConferenceList { Heading = "Send Email", subHeading = "Invite mail will be sent by server.", imageId = Resource.Drawable.phone_icon };
            objForCalenderInvite = new DetailConferenceList { Heading = "Calendar Invite", subHeading = "Your phone calender will be opened with pre-populated invite.", imageId = Resource.Drawable.phone_icon };

            inviteList = new System.Collections.Generic.List<DetailConferenceList>();

            // Scheduled rooms list date, time, duration, SMS, calendar (the first three editable
            // only when input is enabled); other rooms list only SMS, calendar. The click handler
            // and the update methods depend on these positions.
            if (conference.RoomType == ConferenceRoomType.Reserved)
            {
                inviteList.Add(objForDate);
                inviteList.Add(objForTime);
                inviteList.Add(objForDuration);
            }


            inviteList.Add(objForSendSms);
            inviteList.Add(objForCalenderInvite);

            InviteAdapter = new DetailConferenceAdapter(this, inviteList);
            listview.Adapter = InviteAdapter;
            listview.ItemClick += OnListItemClick;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            return base.OnCreateOptionsMenu(menu);
        }

        private void OnListItemClick(object sender, global::Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            var listView = sender as ListView;

            DetailConferenceList objSelectControl = inviteList[e.Position];

            if (conference.RoomType == ConferenceRoomType.Reserved)
            {
                if (e.Position == 0)
                {
                    // ShowDialog ids 0, 1 and 2 select the date, time and duration pickers in
                    // OnCreateDialog; with input disabled, only a long toast is shown.
                    if (enableInput)
                        ShowDialog(0);
                    else
                        Toast.MakeText(this, GetString(Resource.String.informationDisableConMoreThen10), ToastLength.Long).Show();
                }
                else if (e.Position == 1)
                {
                    if (enableInput)
                        ShowDialog(1);
                    else
                        Toast.MakeText(this, GetString(Resource.String.informationDisableConMoreThen10), ToastLength.Long).Show();
                }

                else if (e.Position == 2)
                {
                    if (enableInput)
                        ShowDialog(2);
                    else
                        Toast.MakeText(this, GetString(Resource.String.informationDisableConMoreThen10), ToastLength.Long).Show();
                }
                else if (e.Position == 3)
                {
                    // Rebuilds Stime by formatting the date in the current culture's short date
                    // pattern, appending hour:minute and parsing it back with Convert.ToDateTime,
                    // which also uses the current culture. Dur becomes the edited minute count as
                    // text.
                    Stime = Convert.ToDateTime(date.Date.ToString("d") + " " + hour.ToString() + ":" + minute.ToString());
                    Dur = durationminutes.ToString();
                    SMSInvite();
                }
                else if (e.Position == 4)
                {
                    Stime = Convert.ToDateTime(date.Date.ToString("d") + " " + hour.ToString() + ":" + minute.ToString());
                    Dur = durationminutes.ToString();
                    CreateCalenderInvite();
                }
            }
            else
            {
                if (e.Position == 0)
                {
                    Stime = Convert.ToDateTime(date.Date.ToString("d") + " " + hour.ToString() + ":" + minute.ToString());
                    Dur = durationminutes.ToString();
                    SMSInvite();
                }
                else if (e.Position == 1)
                {
                    Stime = Convert.ToDateTime(date.Date.ToString("d") + " " + hour.ToString() + ":" + minute.ToString());
                    Dur = durationminutes.ToString();
                    CreateCalenderInvite();
                }
            }


            // Set after every click, so by the time a picker opened here reports back, the Update
            // methods replace rows instead of only rebuilding them. Pickers open only in the
            // reserved branch, where positions 0 to 2 are the date, time and duration rows.
            firstTime = true;
        }

        public void CreateCalenderInvite()
        {
            // StatusDialog is given the request call, a completion callback and a loading text. A
            // positive errorMessage is a string resource id shown as an error alert; otherwise
            // AfterAskCalenderInvite finishes the step.
            StatusDialog statusDialog = new StatusDialog(this, () => { InviteBL.AskCalenderInvite(); }, (bool networkError, int errorMessage) =>
            {
                if (errorMessage > 0)
                {
                    Alert.ShowError(this, GetString(errorMessage));
                    return;
                }
                InviteBL.AfterAskCalenderInvite();
            }, GetString(Resource.String.loadingInvite));
            statusDialog.Start();
        }

        public void SMSInvite()
        {
            // Same pattern as CreateCalenderInvite, using the SMS request and
            // AfterAskToSendSmsInvite.
            StatusDialog statusDialog = new StatusDialog(this, () => { InviteBL.AskToSendSmsInvite(); }, (bool networkError, int errorMessage) =>
            {
                if (errorMessage > 0)
                {
                    Alert.ShowError(this, GetString(errorMessage));
                    return;
                }

                InviteBL.AfterAskToSendSmsInvite();
            }, GetString(Resource.String.loadingInvite));
            statusDialog.Start();
        }

        void UpdateDateDisplay()
        {
            // The subheading shows the date as day/month/year. The calendar start date follows the
            // same value, and ShowCalenderInvite adds the time to it.
            objForDate = new DetailConferenceList { Heading = "Conference Date", subHeading = date.ToString("dd/MM/yyyy"), imageId = Resource.Drawable.phone_icon };
            if (firstTime)
            {
                inviteList.RemoveAt(0);
                inviteList.Insert(0, objForDate);
                InviteAdapter.NotifyDataSetChanged();
            }

            calenderStartDate = date;
            calenderEndDate = date;
        }

        void UpdateTimeDisplay()
        {
            string time = "";
            // Converts to a 12-hour clock: hour 0 shows as 12 AM, hour 12 as 12 PM, and hour 15
            // with minute 5 as "3:05 PM". Minutes are zero-padded to two digits.
            if (hour < 12)
            {
                time = String.Format("{0}:{1}", hour == 0 ? 12 : hour, minute.ToString().PadLeft(2, '0')) + " AM";
            }

            if (hour >= 12)
            {
                time = String.Format("{0}:{1}", hour > 12 ? hour - 12 : hour, minute.ToString().PadLeft(2, '0')) + " PM";
            }

            objForTime = new DetailConferenceList { Heading = "Start Time", subHeading = time, imageId = Resource.Drawable.phone_icon };
            if (firstTime)
            {
                inviteList.RemoveAt(1);
                inviteList.Insert(1, objForTime);
                InviteAdapter.NotifyDataSetChanged();
            }
        }

        void UpdateMinutesDisplay()
        {
            TimeSpan time = TimeSpan.FromMinutes(durationminutes);
            // hh shows only the hours component of the TimeSpan, so 90 minutes shows as "01:30"
            // while 1500 minutes (one day and one hour) shows as "01:00".
            string duration = time.ToString(@"hh\:mm");

            objForDuration = new DetailConferenceList { Heading = "Duration", subHeading = duration, imageId = Resource.Drawable.phone_icon };
            if (firstTime)
            {
                inviteList.RemoveAt(2);
                inviteList.Insert(2, objForDuration);
                InviteAdapter.NotifyDataSetChanged();
            }
        }



        private void OnDateSet(object sender, DatePickerDialog.DateSetEventArgs e)
        {
            date = e.Date;
            UpdateDateDisplay();
        }

        void OnTimeSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            hour = e.HourOfDay;
            minute = e.Minute;
            UpdateTimeDisplay();
        }

        void OnMinutesSet(object sender, TimePickerDialog.TimeSetEventArgs e)
        {
            // The duration picker reuses a 24-hour time picker, so 1 hour 30 minutes becomes 90.
            durationminutes = e.HourOfDay * 60 + e.Minute;
            UpdateMinutesDisplay();
        }

        protected override Dialog OnCreateDialog(int id)
        {
            // Android creates a managed dialog once per id and shows the same instance on later
            // ShowDialog calls, so the initial values passed here apply to the first opening only.
            switch (id)
            {
                case 0:
                    return new DatePickerDialog(this, OnDateSet, date.Year, date.Month - 1, date.Day); //this is java calander this month start at 0 not 1.

                case 1:
                    return new TimePickerDialog(this, OnTimeSet, hour, minute, false);

                case 2:
                    // Starting hours and minutes come from Dur, so "90" gives 1 and 30, shown in
                    // 24-hour mode.
                    TimePickerDialog t = new TimePickerDialog(this, OnMinutesSet, int.Parse(Dur) / 60, int.Parse(Dur) % 60, true);
                    t.SetTitle(Resource.String.Duration);
                    return t;

            }
            return null;
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The SMS and calendar menu items refresh Stime and Dur like the list rows but call
            // the business object directly, without a status dialog. The picker items only report
            // the event as handled, and any other id closes the activity.
            switch (item.ItemId)
            {
                case Resource.Id.action_datepicker:
                    return true;

                case Resource.Id.action_timepicker:
                    return true;

                case Resource.Id.action_timepickerminutes:
                    return true;

                case Resource.Id.action_sms:
                    Stime = Convert.ToDateTime(date.Date.ToString("d") + " " + hour.ToString() + ":" + minute.ToString());
                    Dur = durationminutes.ToString();
                    InviteBL.AskToSendSmsInvite();
                    return true;

                case Resource.Id.action_calender:
                    Stime = Convert.ToDateTime(date.Date.ToString("d") + " " + hour.ToString() + ":" + minute.ToString());
                    Dur = durationminutes.ToString();
                    InviteBL.AskCalenderInvite();
                    return true;

                default:
                    Finish();
                    return true;
            }
        }

        public static Int64 CurrentTimeMillis(DateTime date)
        {
            // Subtracting the UTC epoch from the UTC form of date gives milliseconds since the
            // epoch. ToUniversalTime treats an Unspecified kind as local time; one second past the
            // epoch in UTC gives 1000.
            return (Int64)(date.ToUniversalTime() - Jan1st1970).TotalMilliseconds;
        }


        public void ShowCalenderInvite(string inviteMail)
        {
            Intent calIntent = new Intent(Intent.ActionInsert);
            calIntent.SetData(global::Android.Provider.CalendarContract.Events.ContentUri);
            // Begin and end are the calendar date's midnight plus minutes of the day. At hour 14,
            // minute 30 and a 45-minute duration, begin is 870 and end 915 minutes after midnight,
            // both sent as epoch milliseconds.
            calIntent.PutExtra("beginTime", CurrentTimeMillis(calenderStartDate.Date.AddMinutes(hour * 60 + minute)));
            calIntent.PutExtra("allDay", false);
            // The event title is the conference name, a localized passcode label and the
            // participant PIN followed by "#".
            calIntent.PutExtra("title", conference.Name + " | " + OsSpecific.GetString("PARTICIPNAT_PASSCODE") + ": " + conference.ParticipantPin.ToString() + "#");
            calIntent.PutExtra("description", inviteMail);
            calIntent.PutExtra("endTime", CurrentTimeMillis(calenderStartDate.Date.AddMinutes(hour * 60 + minute + durationminutes)));
            StartActivity(calIntent);
        }

        public void ShowSmsInvite(string smsInvite)
        {
            // An smsto: URI with no number opens the messaging app with only the body filled,
            // leaving the recipient to the user.
            global::Android.Net.Uri smsUri = global::Android.Net.Uri.Parse("smsto:");
            Intent smsIntent = new Intent(Intent.ActionSendto, smsUri);
            smsIntent.PutExtra("sms_body", smsInvite);
            StartActivity(smsIntent);
        }

        public void ShowMessage(string message)
        {
            Toast.MakeText(this, message, ToastLength.Long).Show();
        }
        protected override void OnResume()
        {
            base.OnResume();
            // OnPause sets isPause, so after this activity's own pause the branch is skipped.
            // ResumeProcessBar runs only when isPause is false on entry and isResumeRequired is
            // set, and both paths clear isPause afterwards.
            if (!SharedObjects.isPause)
            {
                if (SharedObjects.isResumeRequired)
                {
                    SharedObjects.isResumeRequired = false;
                    StatusDialog.ResumeProcessBar();
                }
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
            // Clears the shared pause flag so it does not stay set after this activity is gone.
            SharedObjects.isPause = false;
        }
    }
}
