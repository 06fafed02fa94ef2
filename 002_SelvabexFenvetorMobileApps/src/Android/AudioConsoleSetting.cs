/*
 * Shows and edits a running conference's settings: a room size chosen in a number picker dialog
 * and six on/off options, held as a fixed-order list of SettingsModel rows. OnCreate takes the
 * business-layer object handed over through SharedObjects, registers itself as its settings view,
 * then builds the rows from the public properties as they stand after that call. Edits in the list
 * or its checkboxes change only the rows. The save button copies the rows back into the properties
 * by index and calls RequestToSetNewSettings inside a StatusDialog. Whenever roll call is off, the
 * adapter greys out and disables the two name-announcement rows, and both edit paths clear them.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    /// <summary>
    /// Rotation and screen-size changes do not recreate the activity. Recreation would run OnCreate
    /// again, find the SharedObjects handoff already cleared, and finish.
    /// </summary>
    [Activity(Label = "AudioConsoleSetting", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class AudioConsoleSetting : Activity, IViewRunningConferenceSettings
    {

        BlAudioConsole AudioConsolebl;
        ListView listview;
        /// <summary>
        /// Shares the same settings list as the activity, so row edits made by either are seen by
        /// both.
        /// </summary>
        public AudioConsoleSettingAdapter settingsAdapter;
        public List<SettingsModel> settings;
        /// <summary>
        /// These properties are the values exchanged with the business layer through
        /// IViewRunningConferenceSettings. The rows are built from them and written back to them on
        /// save.
        /// </summary>
        public bool EnterTone { get; set; }

        public bool ExitTone { get; set; }

        public bool RollCall { get; set; }

        public bool RollCallNameOnEntry { get; set; }

        public bool RollCallNameOnExit { get; set; }

        public int RoomSize { get; set; }

        public bool StopConferenceOnModeratorExit { get; set; }

        public int MaxRoomSize { get; set; }

        public void ShowError(string error)
        {
            SelvabexDialogBox.Show(this, error);
        }

        public void ShowMessageAndClose(string message)
        {
            // The activity finishes only when the dialog's action runs.
            SelvabexDialogBox.Show(this, message, null, () => { this.Finish(); });
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.audio_setting);
            new CustomActionBar(this, Resource.String.ButtonSettings, Resource.Drawable.arrow, null, Resource.String.ButtonSave, UpdateSettings);
            listview = FindViewById<ListView>(Resource.Id.listview);
            // The handoff is taken and then cleared, so it can be used only once. Without it the
            // activity finishes immediately.
            AudioConsolebl = SharedObjects.AudioConsoleBl as BlAudioConsole;
            SharedObjects.AudioConsoleBl = null;
            if (AudioConsolebl == null)
            {
                Finish();
                return;
            }
            AudioConsolebl.AddSettingview(this);
            // The order is fixed and used by index elsewhere: 0 room size, 1 stop on moderator
            // exit, 2 roll call, 3 name on entry, 4 name on exit, 5 entry tones, 6 exit tones. Row
            // 0 has no Status; its value is kept as text in SubHeading.
            settings = new List<SettingsModel>() {
                new SettingsModel(){Heading=GetString(Resource.String.ChangeRoomSize),SubHeading=RoomSize.ToString()},
                new SettingsModel(){Heading=GetString(Resource.String.StopConferenceonModeratorexit),SubHeading=GetString(Resource.String.StopConferenceonModeratorexitDescription),Status=StopConferenceOnModeratorExit},
                 new SettingsModel(){Heading=GetString(Resource.String.Rollcall),SubHeading=GetString(Resource.String.RollcallDescription),Status=RollCall},
                 new SettingsModel(){Heading=GetString(Resource.String.RollcallNameOnEntry),SubHeading=GetString(Resource.String.RollcallNameOnEntryDescription),Status=RollCallNameOnEntry},
                 new SettingsModel(){Heading=GetString(Resource.String.RollcallNameOnExit),SubHeading=GetString(Resource.String.RollcallNameOnExitDescription),Status=RollCallNameOnExit},
                 new SettingsModel(){Heading=GetString(Resource.String.PlayEntrytones),SubHeading=GetString(Resource.String.PlayEntrytonesDescription),Status=EnterTone},
                 new SettingsModel(){Heading=GetString(Resource.String.PlayExittones),SubHeading=GetString(Resource.String.PlayExittonesDescription),Status=ExitTone}
            };
            settingsAdapter = new AudioConsoleSettingAdapter(this, settings);
            listview.Adapter = settingsAdapter;
            listview.ItemClick += Listview_ItemClick;
        }

        void Listview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (e.Position == 0)
            {
                var dialog = new Dialog(this);
                dialog.SetContentView(Resource.Layout.dialog_number_picker);
                dialog.SetTitle(Resource.String.ChangeRoomSize);
                var numberPicker = dialog.FindViewById<NumberPicker>(Resource.Id.numberPicker);
                var btnOk = dialog.FindViewById<Button>(Resource.Id.okNumberPickerDialog);
                // Room size can be picked from 0 to 9999, and the wheel wraps past either end.
                numberPicker.MinValue = 0;
                numberPicker.MaxValue = 9999;
                numberPicker.Value = RoomSize;
                numberPicker.WrapSelectorWheel = true;
                // Blocking descendant focus stops the picker's text field from taking focus and
                // opening the keyboard.
                numberPicker.DescendantFocusability = DescendantFocusability.BlockDescendants;
                btnOk.Click += (btnSender, btnArgs) =>
                {
                    // Only the row text changes here. RoomSize itself is parsed from this text on
                    // save, e.g. picking 25 stores "25", which becomes 25.
                    settings[0].SubHeading = numberPicker.Value.ToString();
                    settingsAdapter.NotifyDataSetChanged();
                    dialog.Dismiss();
                };
                dialog.Show();
            }
            else
            {
                // Toggles the tapped option. Turning roll call off also clears both name
                // announcements, matching the adapter's checkbox handler. While roll call is off,
                // IsEnabled makes rows 3 and 4 ignore clicks.
                settings[e.Position].Status = !settings[e.Position].Status;
                if (e.Position == 2 && settings[2].Status == false)
                {
                    settings[3].Status = false;
                    settings[4].Status = false;
                }
                settingsAdapter.NotifyDataSetChanged();
            }

        }
        /// <summary>
        /// Writes every row back into its property by the fixed index, then submits in the
        /// background. On success AfterRequestToSetNewSettings runs; a positive errorMessage is
        /// shown as a string resource instead.
        /// </summary>
        private void UpdateSettings()
        {
            // SubHeading only ever holds RoomSize.ToString() or a picker value, so it is always
            // numeric.
            RoomSize = int.Parse(settings[0].SubHeading);
            StopConferenceOnModeratorExit = settings[1].Status;
            RollCall = settings[2].Status;
            RollCallNameOnEntry = settings[3].Status;
            RollCallNameOnExit = settings[4].Status;
            EnterTone = settings[5].Status;
            ExitTone = settings[6].Status;
            StatusDialog statusDialog = new StatusDialog(this, () =>
            {
                AudioConsolebl.RequestToSetNewSettings();

            }, (bool networkError, int errorMessage) =>
            {
                if (errorMessage > 0)
                {
                    Alert.ShowError(this, GetString(errorMessage));
                }
                else
                {

                    AudioConsolebl.AfterRequestToSetNewSettings();
                }
            }, GetString(Resource.String.MsgSubmittingRequest));
            statusDialog.Start();
        }
        /// <summary>
        /// SharedObjects.isPause is set in OnPause, so after an ordinary pause and resume the check
        /// fails and nothing is resumed. A pending process bar resumes only on a resume that had no
        /// pause before it, such as the first one after creation.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (!SharedObjects.isPause)
                if (SharedObjects.isResumeRequired)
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

            // Clears the shared flag so the next activity's first OnResume is not taken as a
            // return from pause.
            SharedObjects.isPause = false;
        }
    }
    /// <summary>
    /// Binds the activity's settings rows. Row 0 shows an arrow to open the picker, and the other
    /// rows show a checkbox.
    /// </summary>
    public class AudioConsoleSettingAdapter : BaseAdapter<SettingsModel>
    {
        Activity context;
        List<SettingsModel> settings;
        public AudioConsoleSettingAdapter(Activity context, List<SettingsModel> settings)
        {
            this.context = context;
            this.settings = settings;
        }

        public override SettingsModel this[int position]
        {
            get { return settings[position]; }
        }

        public override int Count
        {
            get { return settings.Count; }
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Rows 3 and 4 report disabled while roll call (row 2) is off, so the list ignores taps on
        /// them.
        /// </summary>
        public override bool IsEnabled(int position)
        {
            if (settings[2].Status == false)
            {
                if (position == 3 || position == 4)
                {
                    return false;
                }
            }
            return true;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            SettingsModel list = settings[position];
            if (view == null)
            {
                view = context.LayoutInflater.Inflate(Resource.Layout.setting_item, null);
                // The checkbox handler is attached once per inflated view and finds its row
                // through the Tag, which is set on every bind.
                view.FindViewById<CheckBox>(Resource.Id.chkContact).Click += AudioConsoleSettingAdapter_Click;
            }
            // Both the checkbox and the arrow visibility are set on every bind, since rows are recycled.
            if (position == 0)
            {
                view.FindViewById<CheckBox>(Resource.Id.chkContact).Visibility = ViewStates.Invisible;
                view.FindViewById<ImageView>(Resource.Id.arrow).Visibility = ViewStates.Visible;
            }
            else
            {
                view.FindViewById<ImageView>(Resource.Id.arrow).Visibility = ViewStates.Gone;
                view.FindViewById<CheckBox>(Resource.Id.chkContact).Visibility = ViewStates.Visible;
            }

            // Rows 3 and 4 get a grey background and a disabled checkbox while roll call is off.
            // The other branches reset the background to white and re-enable the checkbox, which
            // recycled rows need.
            if (settings[2].Status == false)
            {
                if (position == 3 || position == 4)
                {

                    view.SetBackgroundColor(global::Android.Graphics.Color.ParseColor("#dedede"));
                    view.FindViewById<CheckBox>(Resource.Id.chkContact).Enabled = false;

                }
                else
                {
                    view.SetBackgroundColor(Color.White);
                    view.FindViewById<CheckBox>(Resource.Id.chkContact).Enabled = true;
                }

            }
            else
            {
                view.SetBackgroundColor(Color.White);
                view.FindViewById<CheckBox>(Resource.Id.chkContact).Enabled = true;
            }
            view.FindViewById<TextView>(Resource.Id.txtHeading).Text = list.Heading;
            view.FindViewById<TextView>(Resource.Id.txtSubHeading).Text = list.SubHeading;
            view.FindViewById<CheckBox>(Resource.Id.chkContact).Checked = list.Status;
            view.FindViewById<CheckBox>(Resource.Id.chkContact).Tag = position;

            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtHeading));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtSubHeading));
            return view;
        }

        /// <summary>
        /// Toggles the model rather than trusting the checkbox's own state, then rebinds so Checked
        /// is redrawn from the model. Turning roll call off clears rows 3 and 4, as in the
        /// activity's item click.
        /// </summary>
        private void AudioConsoleSettingAdapter_Click(object sender, EventArgs e)
        {
            int position = (int)(sender as CheckBox).Tag;
            settings[position].Status = !settings[position].Status;
            if (position == 2 && settings[position].Status == false)
            {
                settings[3].Status = false;
                settings[4].Status = false;
            }
            this.NotifyDataSetChanged();
        }
    }
}
