/*
 * Shows an Android preference screen for a conference's automatic dial-out settings and its email
 * and SMS notification lead times, and hands the chosen values back to a BlScheduleEditConference
 * business object. OnCreate takes that object from SharedObjects and registers this view with it.
 * It then fills the list preferences with parallel label/value arrays, seeds the checkboxes from
 * this view's properties and calls initializedPage to decide which preferences are enabled and
 * selected. While the screen is open, OnPreferenceChange routes each edit to handlers that enable,
 * disable or reset dependent preferences and refresh their summaries. On the action-bar back arrow
 * or the back key, the current preference values are parsed into the properties before
 * CloseAutoDialoutView is called and the activity finishes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    /// <summary>
    /// Rotation and screen-size changes don't recreate this activity, so OnCreate does not run
    /// again for them; that matters because OnCreate can take the business object out of
    /// SharedObjects only once.
    /// </summary>
    [Activity(Label = "AutoDialoutView", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class AutoDialoutView : PreferenceActivity, Preference.IOnPreferenceChangeListener, IViewAutoDialout
    {
        /// <summary>
        /// Taken from SharedObjects in OnCreate; every closing path calls CloseAutoDialoutView on
        /// it, so it is non-null once OnCreate gets past its null check.
        /// </summary>
        private BlScheduleEditConference editScheduleBl = null;
        private CheckBoxPreference autoDialOutPreference = null;
        private ListPreference dialOutType = null;
        private ListPreference timeBase = null;
        private ListPreference ParticipantCount = null;
        private CheckBoxPreference emailNotification = null;
        private ListPreference emailNotificationBeforeMinutes = null;
        private CheckBoxPreference smsNotification = null;
        private ListPreference smsNotificationBeforeMinutes = null;
        /// <summary>
        /// Set only by Close and read only when OK is pressed in a ShowMessage dialog, so calling
        /// Close by itself doesn't end the screen.
        /// </summary>
        private bool tryToclose = false;
        /// <summary>
        /// Each Enteries/Values pair is parallel: position i of the labels describes position i of
        /// the stored values, and the index lookups in OnPreferenceChange and
        /// DialoutTypeChangeHandler rely on that.
        /// </summary>
        private List<string> dialOutEnteries = null;
        private List<string> dialOutValues = null;
        /// <summary>
        /// The time-base pair also feeds both notification-minute lists, so all three lists share
        /// the labels and values for 1 to 60 minutes.
        /// </summary>
        private List<string> timeBaseEnteries = null;
        private List<string> timeBaseValues = null;
        private List<string> PaticipantCountEnteries = null;
        private List<string> PaticipantCountValues = null;
        /// <summary>
        /// Backing fields for the properties below; they start as false or zero unless they are set
        /// before OnCreate reads them.
        /// </summary>
        private bool autoDialout = false;
        private bool mailAlert = false;
        private int mailAlertMinute = 0;
        private bool smsAlert = false;
        private int smsAlertMinute = 0;

        public System.Boolean AutoDialout
        {
            get { return this.autoDialout; }
            set { this.autoDialout = value; }
        }
        public System.Boolean MailAlert
        {
            get { return this.mailAlert; }
            set { this.mailAlert = value; }
        }
        public System.Int32 MailAlertMinute
        {
            get { return this.mailAlertMinute; }
            set { this.mailAlertMinute = value; }
        }
        public System.Boolean SmsAlert
        {
            get { return this.smsAlert; }
            set { this.smsAlert = value; }
        }
        public System.Int32 SmsAlertMinute
        {
            get { return this.smsAlertMinute; }
            set { this.smsAlertMinute = value; }
        }
        /// <summary>
        /// initializedPage uses AutoDialoutType as a list position and looks up the two numbers as
        /// strings in the time and participant value lists.
        /// </summary>
        public ConferenceAutoDialoutType AutoDialoutType { get; set; }
        public System.Int32 AutoDialoutTime { get; set; }
        public System.Int32 AutoDialoutParticipantCount { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // The XML preferences must be loaded before FindPreference below can return them.
            this.AddPreferencesFromResource(Resource.Xml.AutoDialout);
            // BackButtonClickEvent is handed to the action bar together with the back-arrow
            // drawable.
            CustomActionBar obj = new CustomActionBar(this, Resource.String.AutoDialout, Resource.Drawable.back_arrow, this.BackButtonClickEvent, 0, null);

            // The business object must be placed in SharedObjects before this activity starts.
            // If it is no longer there, as after a recreation, the screen closes.
            this.editScheduleBl = (BlScheduleEditConference)SharedObjects.EditScheduleBl;
            if (this.editScheduleBl == null)
            {
                this.Finish();
                return;
            }
            // The slot is emptied right after the object is taken, so only one instance of this
            // screen receives it.
            SharedObjects.EditScheduleBl = null;
            // The checkboxes set further down come from this view's properties, which are read
            // only after this registration.
            this.editScheduleBl.AddAutoDialoutView(this);

            // All three label/value pairs must exist before the list preferences are filled and
            // before initializedPage indexes into them.
            MakeAutodialOutEnteries(out dialOutEnteries, out dialOutValues);
            MakeAutodialOutDurationEntery(out timeBaseEnteries, out timeBaseValues);
            MakeAutodialOutParticipantEntery(out PaticipantCountEnteries, out PaticipantCountValues);

            // These key strings must match the AutoDialout XML and the cases in
            // OnPreferenceChange; a key that isn't found yields null, and the assignments below
            // would then throw.
            this.autoDialOutPreference = (CheckBoxPreference)FindPreference("AutoDialoutPreferences");
            this.dialOutType = (ListPreference)FindPreference("AutoDialoutType");
            this.timeBase = (ListPreference)FindPreference("TimeBase");
            this.ParticipantCount = (ListPreference)FindPreference("ParticipantCount");
            this.emailNotification = (CheckBoxPreference)FindPreference("EmailNotificationPreferences");
            this.emailNotificationBeforeMinutes = (ListPreference)FindPreference("EmailNotificationMinutesPreferences");
            this.smsNotification = (CheckBoxPreference)FindPreference("SMSNotificationPreferences");
            this.smsNotificationBeforeMinutes = (ListPreference)FindPreference("SMSNotificationMinutesPreferences");


            // The checkbox is set from AutoDialout here because initializedPage chooses its branch
            // by reading the checkbox, not the property.
            this.autoDialOutPreference.Checked = this.AutoDialout;
            this.autoDialOutPreference.OnPreferenceChangeListener = this;

            this.dialOutType.SetEntries(dialOutEnteries.ToArray());
            this.dialOutType.SetEntryValues(dialOutValues.ToArray());
            this.dialOutType.OnPreferenceChangeListener = this;

            this.timeBase.SetEntries(timeBaseEnteries.ToArray());
            this.timeBase.SetEntryValues(timeBaseValues.ToArray());
            this.timeBase.OnPreferenceChangeListener = this;

            this.ParticipantCount.SetEntries(PaticipantCountEnteries.ToArray());
            this.ParticipantCount.SetEntryValues(PaticipantCountValues.ToArray());
            this.ParticipantCount.OnPreferenceChangeListener = this;

            this.emailNotification.Checked = this.MailAlert;
            this.emailNotification.OnPreferenceChangeListener = this;
            this.emailNotification.Summary = this.GetString(Resource.String.EmailSMSNotification);

            // The email and SMS minute lists reuse the 1 to 60 minute pair, so their stored values
            // are the strings "1" to "60".
            this.emailNotificationBeforeMinutes.SetEntries(timeBaseEnteries.ToArray());
            this.emailNotificationBeforeMinutes.SetEntryValues(timeBaseValues.ToArray());
            this.emailNotificationBeforeMinutes.OnPreferenceChangeListener = this;

            this.smsNotification.Checked = this.SmsAlert;
            this.smsNotification.OnPreferenceChangeListener = this;
            this.smsNotification.Summary = GetString(Resource.String.EmailSMSNotification1);

            this.smsNotificationBeforeMinutes.SetEntries(timeBaseEnteries.ToArray());
            this.smsNotificationBeforeMinutes.SetEntryValues(timeBaseValues.ToArray());
            this.smsNotificationBeforeMinutes.OnPreferenceChangeListener = this;

            // Runs last, after every list has its entries, because it selects items by position.
            initializedPage();
        }

        /// <summary>
        /// Copies each preference's current value into the properties before CloseAutoDialoutView
        /// runs, so the properties are current when the business object is told the view is
        /// closing. Enum.Parse works because the type list stores enum names, and int.Parse works
        /// because the other lists store digit strings. For example, a stored "ScheduledTime"
        /// becomes ConferenceAutoDialoutType.ScheduledTime, and a stored "15" becomes 15.
        /// </summary>
        private void BackButtonClickEvent()
        {
            this.autoDialout = this.autoDialOutPreference.Checked;
            this.AutoDialoutType = (ConferenceAutoDialoutType)Enum.Parse(typeof(ConferenceAutoDialoutType), this.dialOutType.Value);
            this.AutoDialoutTime = int.Parse(this.timeBase.Value);
            this.AutoDialoutParticipantCount = int.Parse(this.ParticipantCount.Value);
            this.mailAlert = this.emailNotification.Checked;
            this.mailAlertMinute = int.Parse(this.emailNotificationBeforeMinutes.Value);
            this.SmsAlert = this.smsNotification.Checked;
            this.SmsAlertMinute = int.Parse(this.smsNotificationBeforeMinutes.Value);

            this.editScheduleBl.CloseAutoDialoutView();
            this.Finish();
        }

        /// <summary>
        /// Shows a modal alert that can't be dismissed by tapping outside it. OK closes the screen
        /// only if Close was called earlier, and that path calls CloseAutoDialoutView without first
        /// copying the preference values into the properties, as the back paths do.
        /// </summary>
        public void ShowMessage(string message)
        {
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetCancelable(false);
            alert.SetPositiveButton(Resource.String.Ok, (c, e) =>
            {
                if (this.tryToclose)
                {
                    this.editScheduleBl.CloseAutoDialoutView();
                    this.Finish();
                }
            });
            alert.SetMessage(message);
            alert.Create().Show();
        }
        /// <summary>
        /// Only records the request; the screen then closes when the user presses OK on the next
        /// ShowMessage dialog.
        /// </summary>
        public void Close()
        {
            this.tryToclose = true;
        }
        /// <summary>
        /// Same copy-then-close sequence as BackButtonClickEvent, run after the base back handling.
        /// </summary>
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            this.autoDialout = this.autoDialOutPreference.Checked;
            this.AutoDialoutType = (ConferenceAutoDialoutType)Enum.Parse(typeof(ConferenceAutoDialoutType), this.dialOutType.Value);
            this.AutoDialoutTime = int.Parse(this.timeBase.Value);
            this.AutoDialoutParticipantCount = int.Parse(this.ParticipantCount.Value);
            this.mailAlert = this.emailNotification.Checked;
            this.mailAlertMinute = int.Parse(this.emailNotificationBeforeMinutes.Value);
            this.SmsAlert = this.smsNotification.Checked;
            this.SmsAlertMinute = int.Parse(this.smsNotificationBeforeMinutes.Value);

            this.editScheduleBl.CloseAutoDialoutView();
            this.Finish();
        }

        /// <summary>
        /// Walks the enum in declaration order and adds a label and the enum name for each of the
        /// four handled members; any other member gets no item. The resulting order defines the
        /// list positions, and initializedPage treats a position as equal to the enum's numeric
        /// value.
        /// </summary>
        private void MakeAutodialOutEnteries(out List<string> entey, out List<string> values)
        {
            entey = new List<string>();
            values = new List<string>();
            foreach (ConferenceAutoDialoutType item in Enum.GetValues(typeof(ConferenceAutoDialoutType)))
            {

                switch (item)
                {
                    case ConferenceAutoDialoutType.Time:
                        entey.Add(this.GetString(Resource.String.WaitUntilPaticipantReady));
                        values.Add(ConferenceAutoDialoutType.Time.ToString());
                        break;
                    case ConferenceAutoDialoutType.ParticipantCount:
                        entey.Add(this.GetString(Resource.String.DialoutAfterParticipantReadyAtSpecificTime));
                        values.Add(ConferenceAutoDialoutType.ParticipantCount.ToString());
                        break;
                    case ConferenceAutoDialoutType.ScheduledTime:
                        entey.Add(this.GetString(Resource.String.ForceStartConferenceAccordingToTime));
                        values.Add(ConferenceAutoDialoutType.ScheduledTime.ToString());
                        break;
                    case ConferenceAutoDialoutType.ModeratorEntry:
                        entey.Add(this.GetString(Resource.String.StartConferenceAtSpecificTime));
                        values.Add(ConferenceAutoDialoutType.ModeratorEntry.ToString());
                        break;
                }
            }

        }
        /// <summary>
        /// Builds 60 items: position i holds the label "(i+1) Minutes" and the value "(i+1)", so
        /// position 14 has the value "15".
        /// </summary>
        private void MakeAutodialOutDurationEntery(out List<string> entey, out List<string> values)
        {
            entey = new List<string>();
            values = new List<string>();
            for (int i = 1; i <= 60; i++)
            {
                entey.Add(i + " " + this.GetString(Resource.String.Minutes));
                values.Add(i.ToString());
            }
        }
        /// <summary>
        /// Same scheme with 100 items for participant counts: position 0 is "1" and position 99 is
        /// "100".
        /// </summary>
        private void MakeAutodialOutParticipantEntery(out List<string> entey, out List<string> values)
        {
            entey = new List<string>();
            values = new List<string>();
            for (int i = 1; i <= 100; i++)
            {
                entey.Add(i + " " + this.GetString(Resource.String.Participants));
                values.Add(i.ToString());
            }
        }

        /// <summary>
        /// Central listener for all eight preferences, keyed by the same strings used with
        /// FindPreference. For a list preference, newValue is one of the value strings set on that
        /// list, and its position in the matching value list picks the summary label; for example,
        /// "5" in TimeBase is position 4, giving the summary "5 Minutes". Returning true lets the
        /// preference keep the new value.
        /// </summary>
        public bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue)
        {
            int x = 0;
            switch (preference.Key)
            {
                case "AutoDialoutPreferences":
                    // Checkbox preferences deliver a boxed boolean, hence the casts here and for
                    // the two notification checkboxes.
                    this.AutoDialoutChangeHandler((bool)newValue);
                    break;
                case "AutoDialoutType":
                    this.DialoutTypeChangeHandler(newValue.ToString());
                    break;
                case "TimeBase":
                    // TimeBase and both minute lists look values up in timeBaseValues because they
                    // share that pair.
                    x = timeBaseValues.IndexOf(newValue.ToString());
                    this.timeBase.SetValueIndex(x);
                    this.timeBase.Summary = this.timeBaseEnteries[x];
                    break;
                case "ParticipantCount":

                    x = PaticipantCountValues.IndexOf(newValue.ToString());
                    this.ParticipantCount.SetValueIndex(x);
                    this.ParticipantCount.Summary = this.PaticipantCountEnteries[x];
                    break;
                case "EmailNotificationPreferences":
                    // Toggling a notification checkbox only enables or disables its minute list;
                    // the chosen minute is kept.
                    this.emailNotificationBeforeMinutes.Enabled = (bool)newValue;
                    break;
                case "EmailNotificationMinutesPreferences":
                    x = timeBaseValues.IndexOf(newValue.ToString());
                    this.emailNotificationBeforeMinutes.SetValueIndex(x);
                    this.emailNotificationBeforeMinutes.Summary = this.timeBaseEnteries[x];
                    break;
                case "SMSNotificationPreferences":
                    this.smsNotificationBeforeMinutes.Enabled = (bool)newValue;
                    break;
                case "SMSNotificationMinutesPreferences":
                    x = timeBaseValues.IndexOf(newValue.ToString());
                    this.smsNotificationBeforeMinutes.SetValueIndex(x);
                    this.smsNotificationBeforeMinutes.Summary = this.timeBaseEnteries[x];
                    break;
            }
            return true;
        }

        /// <summary>
        /// Checking enables only the type list and the two notification checkboxes; the time,
        /// participant and minute lists stay as they were until a type or a notification is picked.
        /// Unchecking disables and unchecks everything and moves each list back to position 0, so
        /// the time base returns to the value "1".
        /// </summary>
        public void AutoDialoutChangeHandler(bool ischecked)
        {
            if (ischecked)
            {
                this.dialOutType.Enabled = true;
                this.emailNotification.Enabled = true;
                this.smsNotification.Enabled = true;
            }
            else
            {
                this.dialOutType.Enabled = false;
                this.timeBase.Enabled = false;
                this.ParticipantCount.Enabled = false;
                this.emailNotification.Enabled = false;
                this.emailNotificationBeforeMinutes.Enabled = false;
                this.smsNotification.Enabled = false;
                this.smsNotificationBeforeMinutes.Enabled = false;
                this.emailNotification.Checked = false;
                this.smsNotification.Checked = false;
                // Position 0 is the first handled enum member in declaration order; the summary
                // note used here is the same one the Time case uses.
                this.dialOutType.SetValueIndex(0);
                this.dialOutType.Summary = this.dialOutType.Entry + "\n\n" + this.GetString(Resource.String.IfAnyoneParticZero);
                this.timeBase.SetValueIndex(0);
                this.timeBase.Summary = this.timeBase.Entry;
                this.ParticipantCount.SetValueIndex(0);
                this.ParticipantCount.Summary = this.ParticipantCount.Entry;
                this.emailNotificationBeforeMinutes.SetValueIndex(0);
                this.emailNotificationBeforeMinutes.Summary = this.emailNotificationBeforeMinutes.Entry;
                this.smsNotificationBeforeMinutes.SetValueIndex(0);
                this.smsNotificationBeforeMinutes.Summary = this.smsNotificationBeforeMinutes.Entry;
            }
        }
        /// <summary>
        /// value is an enum name from the type list. Time enables only the time base, and
        /// ParticipantCount enables only the participant list; the other list is disabled but keeps
        /// its current selection. ScheduledTime and ModeratorEntry disable both lists and reset
        /// them to position 0. Each case rebuilds the type summary from the label at value's
        /// position plus a note specific to that type, and members without a case change nothing.
        /// </summary>
        public void DialoutTypeChangeHandler(string value)
        {
            switch ((ConferenceAutoDialoutType)Enum.Parse(typeof(ConferenceAutoDialoutType), value))
            {
                case ConferenceAutoDialoutType.Time:
                    this.timeBase.Enabled = true;
                    this.ParticipantCount.Enabled = false;
                    this.dialOutType.Summary = this.dialOutEnteries[this.dialOutValues.IndexOf(value)] + "\n\n" + this.GetString(Resource.String.IfAnyoneParticZero);
                    break;
                case ConferenceAutoDialoutType.ParticipantCount:
                    this.ParticipantCount.Enabled = true;
                    this.timeBase.Enabled = false;
                    this.dialOutType.Summary = this.dialOutEnteries[this.dialOutValues.IndexOf(value)] + "\n\n" + this.GetString(Resource.String.IfAnyoneParticZero1);
                    break;
                case ConferenceAutoDialoutType.ScheduledTime:
                    this.timeBase.Enabled = false;
                    this.timeBase.SetValueIndex(0);
                    this.timeBase.Summary = this.timeBase.Entry;
                    this.ParticipantCount.Enabled = false;
                    this.ParticipantCount.SetValueIndex(0);
                    this.ParticipantCount.Summary = this.ParticipantCount.Entry;
                    this.dialOutType.Summary = this.dialOutEnteries[this.dialOutValues.IndexOf(value)] + "\n\n" + this.GetString(Resource.String.IfAnyoneParticZero2);
                    break;
                case ConferenceAutoDialoutType.ModeratorEntry:
                    this.timeBase.Enabled = false;
                    this.timeBase.SetValueIndex(0);
                    this.timeBase.Summary = this.timeBase.Entry;
                    this.ParticipantCount.Enabled = false;
                    this.ParticipantCount.SetValueIndex(0);
                    this.ParticipantCount.Summary = this.ParticipantCount.Entry;
                    this.dialOutType.Summary = this.dialOutEnteries[this.dialOutValues.IndexOf(value)] + "\n\n" + this.GetString(Resource.String.IfAnyoneParticZero3);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Brings the enabled state, selections and summaries in line with the stored properties;
        /// the branch follows the dial-out checkbox that OnCreate set.
        /// </summary>
        public void initializedPage()
        {
            int x = 0;
            if (this.autoDialOutPreference.Checked)
            {
                this.dialOutType.Enabled = true;
                // This number is the list position only when the enum's numeric values match the
                // order built by MakeAutodialOutEnteries.
                this.dialOutType.SetValueIndex((int)this.AutoDialoutType);
                switch (this.AutoDialoutType)
                {
                    case ConferenceAutoDialoutType.Time:
                        this.timeBase.Enabled = true;

                        x = 0;
                        // A stored time outside 1 to 60 gives -1, which is clamped to position 0:
                        // AutoDialoutTime 15 selects position 14, while 0 or 90 selects "1".
                        x = this.timeBaseValues.IndexOf(this.AutoDialoutTime.ToString());
                        x = x < 0 ? 0 : x;
                        this.timeBase.SetValueIndex(x);
                        this.timeBase.Summary = this.timeBase.Entry;
                        this.ParticipantCount.Enabled = false;
                        this.ParticipantCount.SetValueIndex(0);
                        this.ParticipantCount.Summary = this.ParticipantCount.Entry;
                        this.dialOutType.Summary = this.dialOutType.Entry + "\n\n" + this.GetString(Resource.String.IfAnyoneParticZero);
                        break;
                    case ConferenceAutoDialoutType.ParticipantCount:
                        this.ParticipantCount.Enabled = true;

                        x = 0;
                        // Same clamp for participant counts: 150 is not among "1" to "100", so
                        // position 0, one participant, is selected.
                        x = this.PaticipantCountValues.IndexOf(this.AutoDialoutParticipantCount.ToString());
                        x = x < 0 ? 0 : x;
                        this.ParticipantCount.SetValueIndex(x);
                        this.ParticipantCount.Summary = this.ParticipantCount.Entry;

                        this.timeBase.Enabled = false;
                        this.timeBase.SetValueIndex(0);
                        this.timeBase.Summary = this.timeBase.Entry;
                        this.dialOutType.Summary = this.dialOutType.Entry + "\n\n" + this.GetString(Resource.String.IfAnyoneParticZero1);
                        break;
                    case ConferenceAutoDialoutType.ScheduledTime:
                        this.timeBase.Enabled = false;
                        this.timeBase.SetValueIndex(0);
                        this.timeBase.Summary = this.timeBase.Entry;
                        this.ParticipantCount.Enabled = false;
                        this.ParticipantCount.SetValueIndex(0);
                        this.ParticipantCount.Summary = this.ParticipantCount.Entry;
                        this.dialOutType.Summary = this.dialOutType.Entry + "\n\n" + this.GetString(Resource.String.IfAnyoneParticZero2);
                        break;
                    case ConferenceAutoDialoutType.ModeratorEntry:
                        this.timeBase.Enabled = false;
                        this.timeBase.SetValueIndex(0);
                        this.timeBase.Summary = this.timeBase.Entry;
                        this.ParticipantCount.Enabled = false;
                        this.ParticipantCount.SetValueIndex(0);
                        this.ParticipantCount.Summary = this.ParticipantCount.Entry;
                        this.dialOutType.Summary = this.dialOutType.Entry + "\n\n" + this.GetString(Resource.String.IfAnyoneParticZero3);
                        break;
                    default:
                        break;
                }

                this.emailNotification.Enabled = true;
                this.emailNotification.Checked = this.mailAlert;
                // The minute list is enabled only when its alert is on, but its selection is
                // restored either way.
                this.emailNotificationBeforeMinutes.Enabled = this.mailAlert;

                x = 0;
                // Same clamp as for the time base, so a MailAlertMinute of 0 shows 1 minute.
                x = this.timeBaseValues.IndexOf(this.MailAlertMinute.ToString());
                x = x < 0 ? 0 : x;
                this.emailNotificationBeforeMinutes.SetValueIndex(x);
                this.emailNotificationBeforeMinutes.Summary = this.emailNotificationBeforeMinutes.Entry;

                this.smsNotification.Enabled = true;
                this.smsNotification.Checked = this.smsAlert;
                this.smsNotificationBeforeMinutes.Enabled = this.smsAlert;

                x = 0;
                x = this.timeBaseValues.IndexOf(this.SmsAlertMinute.ToString());
                x = x < 0 ? 0 : x;
                this.smsNotificationBeforeMinutes.SetValueIndex(x);
                this.smsNotificationBeforeMinutes.Summary = this.smsNotificationBeforeMinutes.Entry;
            }
            else
            {
                this.dialOutType.Enabled = false;
                this.timeBase.Enabled = false;
                this.ParticipantCount.Enabled = false;
                this.emailNotification.Enabled = false;
                this.emailNotificationBeforeMinutes.Enabled = false;
                this.smsNotification.Enabled = false;
                this.smsNotificationBeforeMinutes.Enabled = false;
                this.emailNotification.Checked = false;
                this.smsNotification.Checked = false;
                // With dial-out off, the type list shows ModeratorEntry, using its enum
                // value as the list position.
                this.dialOutType.SetValueIndex((int)ConferenceAutoDialoutType.ModeratorEntry);
                this.dialOutType.Summary = this.dialOutType.Entry + "\n\n" + this.GetString(Resource.String.IfAnyoneParticZero);
                // Of the two summary assignments, this second one remains, so the note shown is
                // the ModeratorEntry note.
                this.dialOutType.Summary = this.dialOutType.Entry + "\n\n" + this.GetString(Resource.String.IfAnyoneParticZero3);
                // Every other list goes back to position 0, the same reset that
                // AutoDialoutChangeHandler applies when the checkbox is unchecked.
                this.timeBase.SetValueIndex(0);
                this.timeBase.Summary = this.timeBase.Entry;
                this.ParticipantCount.SetValueIndex(0);
                this.ParticipantCount.Summary = this.ParticipantCount.Entry;
                this.emailNotificationBeforeMinutes.SetValueIndex(0);
                this.emailNotificationBeforeMinutes.Summary = this.emailNotificationBeforeMinutes.Entry;
                this.smsNotificationBeforeMinutes.SetValueIndex(0);
                this.smsNotificationBeforeMinutes.Summary = this.smsNotificationBeforeMinutes.Entry;
            }
        }
    }
}
