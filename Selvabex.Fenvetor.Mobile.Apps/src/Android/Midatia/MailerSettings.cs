/*
 * Activity for toggling conference email notifications, working through a BlScheduleEditConference
 * taken from SharedObjects.EditScheduleBl. The public flag and minute properties are read right
 * after AddConferenceMailerSettingsView(this), so they have to be set by then. Rows live in a
 * SettingsModel list whose positions matter. Indices 0 to 4 are the fixed toggles, and index 5 is
 * the reminder-time row while the reserved-start reminder is on. The recording-report row, when
 * shown, is always last. Leaving by the back arrow or back key copies row states into the
 * properties, then calls UpdateMailerSettings and ConferenceMailerViewClose. MailerSettingsAdapter
 * draws the rows and reports reminder checkbox clicks back through AddRemoveViewReminderBeforeMin.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    using System;
    using System.Collections.Generic;
    using global::Android.App;
    using global::Android.Content;
    using global::Android.OS;
    using global::Android.Runtime;
    using global::Android.Views;
    using global::Android.Widget;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
    using Selvabex.Fenvetor.Mobile.Apps.Shared;
    using System.Linq;



    [Activity(Label = "MailerSettings")]
    public class MailerSettings : Activity, IViewConferenceMailSettings
    {
        /// <summary>
        /// Row data is shared with this adapter by reference, so list edits here show after
        /// NotifyDataSetChanged.
        /// </summary>
        MailerSettingsAdapter listviewAdapter;
        private List<SettingsModel> settings;
        ListView mailerSettingListView;
        BlScheduleEditConference editScheduleBl;
        /// <summary>
        /// These flags seed the rows in OnCreate and are overwritten from the rows on exit.
        /// </summary>
        public bool ConferenceLockedReminder { get; set; }

        public bool ConferencePostCallReport { get; set; }

        public bool ConferenceRecordingReport { get; set; }

        public bool ConferenceStartNotification { get; set; }

        public bool ConferenceWaitForModeratorReminder { get; set; }

        public bool ReservedConferenceStartReminder { get; set; }

        /// <summary>
        /// Reminder lead time in minutes, shown as hh:mm; for example 90 becomes "01:30". The hh
        /// format shows only the hour part of the day, and the picker caps input at 23 h 59 min.
        /// </summary>
        public int ReservedConfereneStartReminderMinutes { get; set; }

        public bool ShowConferenceRecordingReport { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ConferenceMailerSettings);           
            CustomActionBar cusActionBar = new CustomActionBar(this, Resource.String.str_title_conferencemailer, Resource.Drawable.back, BackButtonClickEvent: () => BackButtonClickEvent());

            mailerSettingListView = FindViewById<ListView>(Resource.Id.ConferenceMailerSettingView_MailerSettingsListview);
            // The cast throws if EditScheduleBl holds another type; the caller has to store it
            // before starting this activity.
            editScheduleBl = (BlScheduleEditConference)SharedObjects.EditScheduleBl;
			editScheduleBl.AddConferenceMailerSettingsView(this);

            // The order is fixed: BackButtonClickEvent and OnBackPressed read indices 0 to 4 back
            // by position.
            settings = new List<SettingsModel> { 
                                                        new SettingsModel{Heading=GetString(Resource.String.ConferenceMailSettings_PostCAllReport), SubHeading=GetString(Resource.String.ConferenceMailSettings_PostCAllReport_Sub), Status= ConferencePostCallReport},
                                                        new SettingsModel{Heading=GetString(Resource.String.ConferenceMailSettings_WaitForModReminder), SubHeading=GetString(Resource.String.ConferenceMailSettings_WaitForModReminder_Sub), Status= ConferenceWaitForModeratorReminder},
			                                            new SettingsModel{Heading=GetString(Resource.String.ConferenceMailSettings_ConferenceStartNotification), SubHeading=GetString(Resource.String.ConferenceMailSettings_ConferenceStartNotification_Sub), Status= ConferenceStartNotification},
			                                            new SettingsModel{Heading=GetString(Resource.String.ConferenceMailSettings_ConferenceLockedReminder), SubHeading=GetString(Resource.String.ConferenceMailSettings_ConferenceLockedReminder_Sub), Status=ConferenceLockedReminder},
			                                            new SettingsModel{Heading=GetString(Resource.String.ConferenceMailSettings_ReservedConferenceStartReminder), SubHeading=GetString(Resource.String.ConferenceMailSettings_ReservedConferenceStartReminder_Sub), Status= ReservedConferenceStartReminder},
                                                };
            // The time row sits at index 5 only while the reminder is on; it carries no Status,
            // and the adapter hides its checkbox.
            if (ReservedConferenceStartReminder)
            {
                TimeSpan t = TimeSpan.FromMinutes(ReservedConfereneStartReminderMinutes);
                string time = t.ToString(@"hh\:mm");
                settings.Add(new SettingsModel { Heading = GetString(Resource.String.ConferenceMailSettings_IfNoConferenceBeforeTime), SubHeading = time, ImageId = Resource.Drawable.circle_green_background });
            }
            // Appended last, after the time row if present, which is why it is read back as
            // settings[Count - 1].
            if (ShowConferenceRecordingReport)
            {
                settings.Add(new SettingsModel { Heading = GetString(Resource.String.Conferencing_conferencerecording), SubHeading = GetString(Resource.String.ConferenceMailSettings_ConferenceRecordingReport_Sub), Status = ConferenceRecordingReport });
            }


            // Passing AddRemoveViewReminderBeforeMin lets checkbox clicks inside rows add or
            // remove the time row.
            listviewAdapter = new MailerSettingsAdapter(this, settings, AddRemoveViewReminderBeforeMin);
            mailerSettingListView.RequestFocus();
            mailerSettingListView.Adapter = listviewAdapter;
            mailerSettingListView.ItemClick += MailerSettingListView_ItemClick;
                   

        }

        /// <summary>
        /// Rows are matched by view Tag, which the adapter sets to the heading, so headings have to
        /// be distinct. The time row opens the duration picker, and any other row's Status is
        /// flipped. A flip on the reserved-start row then adds or removes the time row.
        /// </summary>
        void MailerSettingListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            string viewTagName = e.View.Tag.ToString();
            if (viewTagName == GetString(Resource.String.ConferenceMailSettings_IfNoConferenceBeforeTime))
            {
              ShowDurationDialog();
            }
            else
            {
                // Status becomes the opposite of the checkbox's current state, for example checked
                // gives false; the checkbox is redrawn from Status by the notification below.
                settings.Find(x => x.Heading == viewTagName).Status = !e.View.FindViewById<CheckBox>(Resource.Id.ConferenceMailerSettingsView_selectedCheckBox).Checked;
            }
            if (viewTagName == GetString(Resource.String.ConferenceMailSettings_ReservedConferenceStartReminder))
            {
                AddRemoveViewReminderBeforeMin(settings.Find(x => x.Heading == viewTagName).Status);
            }
            listviewAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Index 5 is right after the five fixed rows. With the recording row present, a list of 6
        /// grows to 7 and the recording row moves to index 6. Removal expects the time row to be at
        /// index 5.
        /// </summary>
        public void AddRemoveViewReminderBeforeMin(bool isShowRow)
        {
            if (isShowRow)
            {
                TimeSpan t = TimeSpan.FromMinutes(ReservedConfereneStartReminderMinutes);
                string time = t.ToString(@"hh\:mm");
                settings.Insert(5, new SettingsModel { Heading = GetString(Resource.String.ConferenceMailSettings_IfNoConferenceBeforeTime), SubHeading = time, ImageId = Resource.Drawable.circle_green_background });
                listviewAdapter.NotifyDataSetChanged();
                // Scrolls toward position 6, just past the inserted row.
                mailerSettingListView.SmoothScrollToPosition(6);
            }
            else
            {
                settings.RemoveAt(5);

                listviewAdapter.NotifyDataSetChanged();
                // Selects the reserved-start row, which is now the one above the removed time row.
                mailerSettingListView.SetSelection(4);
            }
        }

        /// <summary>
        /// Builds a dialog with hour (0 to 23) and minute (0 to 59) pickers, seeded by splitting
        /// the stored minutes by 60: for example 95 gives 1 and 35.
        /// </summary>
        public void ShowDurationDialog()
        {
            Dialog dialog = new Dialog(this);
            dialog.SetContentView(Resource.Layout.MaillerSettingsDialog);
            dialog.SetTitle(this.GetString(Resource.String.str_PickDurationTitle));
            NumberPicker numPickerHour = dialog.FindViewById<NumberPicker>(Resource.Id.MaillSettingsDialog_NumberPicker_Hours);
            NumberPicker numPickerMintues = dialog.FindViewById<NumberPicker>(Resource.Id.MaillSettingsDialog_NumberPicker_Minutes);
            Button btnSet = dialog.FindViewById<Button>(Resource.Id.MaillSettingsDialog_ButtonSetDuration);
			numPickerHour.MaxValue = 23;
			numPickerHour.MinValue = 0;
			numPickerHour.Value = (ReservedConfereneStartReminderMinutes / 60);
			numPickerHour.WrapSelectorWheel = true;
			numPickerHour.DescendantFocusability = DescendantFocusability.BlockDescendants;

			numPickerMintues.MaxValue = 59;
			numPickerMintues.MinValue = 0;
			numPickerMintues.Value = (ReservedConfereneStartReminderMinutes % 60);
			numPickerMintues.WrapSelectorWheel = true;
			numPickerMintues.DescendantFocusability = DescendantFocusability.BlockDescendants;

            btnSet.Click += delegate
            {
                // Zero is rejected with a toast and the dialog stays open. Otherwise 2 h 5 min
                // gives 125, shown as "02:05" in the time row at index 5.
                ReservedConfereneStartReminderMinutes = (numPickerHour.Value * 60) + (numPickerMintues.Value);
                if (ReservedConfereneStartReminderMinutes == 0)
                {
                    Toast.MakeText(this, this.GetString(Resource.String.str_ConferenceDurationDurationZeroMessage), ToastLength.Long).Show();
                }
                else
                {
                    TimeSpan t = TimeSpan.FromMinutes(ReservedConfereneStartReminderMinutes);
                    string time = t.ToString(@"hh\:mm");
                    settings[5].SubHeading = time;
                    dialog.Dismiss();
                    listviewAdapter.NotifyDataSetChanged();
                }
            };
            dialog.Show();
        }
       
        /// <summary>
        /// Copies row states back by fixed index. The time row has no Status and is not read; the
        /// minutes were already stored when the dialog's Set button was pressed.
        /// </summary>
        private void BackButtonClickEvent()
        {
            if (ShowConferenceRecordingReport)
            {
                ConferencePostCallReport = settings[0].Status;
                ConferenceWaitForModeratorReminder = settings[1].Status;
                ConferenceStartNotification = settings[2].Status;
                ConferenceLockedReminder = settings[3].Status;
                ReservedConferenceStartReminder = settings[4].Status;

                // The recording row is last whether or not the time row is present, so Count - 1
                // finds it in both layouts.
                ConferenceRecordingReport = settings[settings.Count - 1].Status;
            }
            else
            {
                ConferencePostCallReport = settings[0].Status;
                ConferenceWaitForModeratorReminder = settings[1].Status;
                ConferenceStartNotification = settings[2].Status;
                ConferenceLockedReminder = settings[3].Status;
                ReservedConferenceStartReminder = settings[4].Status;
            }

            // The business object is updated from these properties before the view is closed and
            // the activity finished.
            editScheduleBl.UpdateMailerSettings();
            editScheduleBl.ConferenceMailerViewClose();
            Finish();
        }
        /// <summary>
        /// The back key goes through the same write-back, update and close sequence as the back
        /// arrow.
        /// </summary>
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            if (ShowConferenceRecordingReport)
            {
                ConferencePostCallReport = settings[0].Status;
                ConferenceWaitForModeratorReminder = settings[1].Status;
                ConferenceStartNotification = settings[2].Status;
                ConferenceLockedReminder = settings[3].Status;
                ReservedConferenceStartReminder = settings[4].Status;

                ConferenceRecordingReport = settings[settings.Count - 1].Status;
            }
            else
            {
                ConferencePostCallReport = settings[0].Status;
                ConferenceWaitForModeratorReminder = settings[1].Status;
                ConferenceStartNotification = settings[2].Status;
                ConferenceLockedReminder = settings[3].Status;
                ReservedConferenceStartReminder = settings[4].Status;
            }
			editScheduleBl.UpdateMailerSettings();
			editScheduleBl.ConferenceMailerViewClose();
            Finish();
        }

        /// <summary>
        /// Clears the shared business object only when the activity is really finishing, not when
        /// it is destroyed for recreation.
        /// </summary>
        protected override void OnDestroy()
        {
            if (IsFinishing)
            {
                SharedObjects.EditScheduleBl = null;
            }
            base.OnDestroy();
        }

    }

    /// <summary>
    /// Draws one SettingsModel per row: heading, subheading, checkbox and optional icon. Checkbox
    /// clicks are written straight into the model.
    /// </summary>
    public class MailerSettingsAdapter : BaseAdapter<SettingsModel>
    {
        List<SettingsModel> mailSettings;
        Activity context;
        /// <summary>
        /// Callback into the activity for adding or removing the time row when the reserved-start
        /// checkbox changes.
        /// </summary>
        Action<bool> addRemoveView;
        public MailerSettingsAdapter(Activity context, List<SettingsModel> mailSettings, Action<bool> addRemoveView)
        {
            this.context = context;
            this.mailSettings = mailSettings;
            this.addRemoveView = addRemoveView;          
        }
        public override int Count
        {
            get { return mailSettings.Count(); }
        }

        public override SettingsModel this[int position]
        {
            get { return mailSettings[position]; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;

            var myMaillerSettings = mailSettings[position];
            TextView heading, subHeading;
            CheckBox status;
            ImageView minIcon;
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.ConferenceMailerSettingView, null);
                heading = view.FindViewById<TextView>(Resource.Id.ConferenceMailerSettingView_TextViewHeading);
                subHeading = view.FindViewById<TextView>(Resource.Id.ConferenceMailerSettingView_TextsubHeading);
                status = view.FindViewById<CheckBox>(Resource.Id.ConferenceMailerSettingsView_selectedCheckBox);
                // The position is stored in Tag and refreshed on every bind, so the handler below,
                // attached once per inflated view, updates the row currently shown.
                status.Tag = position;
                minIcon = view.FindViewById<ImageView>(Resource.Id.ConferenceMailerSettingsView_Icon);
                status.Click += delegate
                {
                    // view.Tag holds the heading set further down, so only clicks on the
                    // reserved-start row trigger the add or remove callback.
                    mailSettings[(int)status.Tag].Status = status.Checked;
                    if (view.Tag.ToString() == context.GetString(Resource.String.ConferenceMailSettings_ReservedConferenceStartReminder))
                    {
                        addRemoveView(status.Checked);
                    }
                };            
            }
            else
            {
                heading = view.FindViewById<TextView>(Resource.Id.ConferenceMailerSettingView_TextViewHeading);
                subHeading = view.FindViewById<TextView>(Resource.Id.ConferenceMailerSettingView_TextsubHeading);
                status = view.FindViewById<CheckBox>(Resource.Id.ConferenceMailerSettingsView_selectedCheckBox);
                status.Tag = position;
                minIcon = view.FindViewById<ImageView>(Resource.Id.ConferenceMailerSettingsView_Icon);
            }
            // The time row keeps its checkbox Invisible rather than Gone, so the layout space is
            // kept.
            if (myMaillerSettings.Heading == context.GetString(Resource.String.ConferenceMailSettings_IfNoConferenceBeforeTime))
            {
                status.Visibility = ViewStates.Invisible;
            }
            else
            {
                status.Visibility = ViewStates.Visible;
            }
            // The heading in Tag is what MailerSettingListView_ItemClick and the checkbox handler
            // use to identify the row.
            view.Tag = myMaillerSettings.Heading;
            heading.Text = myMaillerSettings.Heading;
            subHeading.Text = myMaillerSettings.SubHeading;
            status.Checked = myMaillerSettings.Status;
            // A recycled row is reset to image id 0 when its model has no positive image id,
            // instead of keeping the icon of the row it showed before.
            if (myMaillerSettings.ImageId > 0)        
                minIcon.SetImageResource(myMaillerSettings.ImageId);
            else
            {
                myMaillerSettings.ImageId = 0;
                minIcon.SetImageResource(myMaillerSettings.ImageId);
            }
            CustomisePropertyOfControl.SetCustomiseNormalFont(heading);
            CustomisePropertyOfControl.SetCustomiseNormalFont(subHeading);
            return view;
        }        
    }
    
}
