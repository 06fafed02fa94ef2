/*
 * Shows a list of on/off conference options and copies the user's choices back into this
 * activity's public properties, which implement IViewConferenceSettings. The business layer is
 * handed over through SharedObjects.EditScheduleBl and registered before the rows are built, so
 * the rows start from whatever the properties hold at that moment. Row order is fixed, and both
 * the click handler and UpdateValue use the same indexes, so the list, the toggle dependencies and
 * the copy-back must change together. Leaving the screen by either back path first writes the rows
 * back into the properties, then asks the business layer to close the view.
 */
using System;
using Android.App;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Android.Widget;
using System.Collections.Generic;
using Android.Content.PM;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    [Activity(Label = "ConferenceSetting",ConfigurationChanges=ConfigChanges.KeyboardHidden|ConfigChanges.Orientation|ConfigChanges.ScreenSize)]
    public class ConferenceSetting : Activity,IViewConferenceSettings
    {
        /// <summary>
        /// Taken from SharedObjects in OnCreate; receives both the view registration and the close
        /// request.
        /// </summary>
        BlScheduleEditConference editScheduleBl;
		ListView ListviewConfSetting;
        /// <summary>
        /// Row model that the adapter shows; indexes 0 to 10 are fixed, and index 11 exists only
        /// when ShowAutoRecord is true.
        /// </summary>
        List<SettingsModel> ConfSetting;
        ConferenceSettingAdapter confSettingAdapter;
        public bool WaitForModerator { get; set; }
        public bool RollCall { get; set; }

        public bool EnterTone { get; set; }
        public bool ExitTone { get; set; }

        public bool AutoRecord { get; set; }
        public bool LectureMode { get; set; }
        public bool StopConferenceOnModeratorExit { get; set; }
        public bool PlayParticipantCount { get; set; }
        public bool RollCallNameOnEntry {get;set;}
        public bool RollCallNameOnExit {get;set;}
        public bool ShowAutoRecord { get; set; }
        public bool AllowDialledInConfUserOnly { get; set; }
        public bool ParticipantGate { get; set; }
        protected override void OnCreate(global::Android.OS.Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ConferenceSetting);

            new CustomActionBar(this, Resource.String.ActionBarTitleSettings, Resource.Drawable.ic_nav_back_normal, BackButtonClickEvent);
            ListviewConfSetting = FindViewById<ListView>(Resource.Id.ListviewConfSetting);
			
            // The shared slot is read once and then cleared, so a later screen cannot pick up this
            // same business layer instance by mistake.
            editScheduleBl = (BlScheduleEditConference)SharedObjects.EditScheduleBl;
            SharedObjects.EditScheduleBl = null;
            // Registration happens before the list is built, so values set on the properties
            // during this call are the ones the rows show.
            editScheduleBl.AddConferenceSettingView(this);

            ConfSetting = new List<SettingsModel>
            {
                new SettingsModel { Heading = GetString(Resource.String.LockConference), SubHeading = GetString(Resource.String.LockConferenceHelp), Status = WaitForModerator},
                new SettingsModel { Heading = GetString(Resource.String.ParticipantGate), SubHeading = GetString(Resource.String.ParticipantGateHelp), Status = ParticipantGate },
                new SettingsModel { Heading = GetString(Resource.String.RollCall), SubHeading = GetString(Resource.String.RollCallHelp), Status = RollCall},
                new SettingsModel { Heading = GetString(Resource.String.RollCallNameOnEntry), SubHeading = GetString(Resource.String.RollCallNameOnEntryHelp), Status = RollCallNameOnEntry},
                new SettingsModel { Heading = GetString(Resource.String.RollCallNameOnExit), SubHeading = GetString(Resource.String.RollCallNameOnExitHelp), Status = RollCallNameOnExit},
                new SettingsModel { Heading = GetString(Resource.String.EnterTone), SubHeading = GetString(Resource.String.EnterToneHelp), Status = EnterTone},
                new SettingsModel { Heading = GetString(Resource.String.ExitTone), SubHeading = GetString(Resource.String.ExitToneHelp), Status = ExitTone},
                new SettingsModel { Heading = GetString(Resource.String.LectureMode), SubHeading = GetString(Resource.String.LectureModeHelp), Status = LectureMode},
                new SettingsModel { Heading = GetString(Resource.String.ConferenceOnModeratorExit), SubHeading = GetString(Resource.String.ConferenceOnModeratorExitHelp), Status = StopConferenceOnModeratorExit},
                new SettingsModel { Heading = GetString(Resource.String.ParticipantCount), SubHeading = GetString(Resource.String.ParticipantCountHelp), Status = PlayParticipantCount},
                new SettingsModel { Heading = GetString(Resource.String.AllowDialledInConfUserOnly), SubHeading = GetString(Resource.String.AllowDialledInConfUserOnlyHelp), Status = AllowDialledInConfUserOnly}
            };
            // AutoRecord is appended last, which keeps indexes 0 to 10 the same whether or not the
            // row is shown.
            if(ShowAutoRecord)
            {
                ConfSetting.Add(new SettingsModel { Heading = GetString(Resource.String.AutoRecord), SubHeading = GetString(Resource.String.AutoRecordHelp), Status = AutoRecord });
            }

            confSettingAdapter = new ConferenceSettingAdapter(this, ConfSetting);
            ListviewConfSetting.Adapter = confSettingAdapter;

            ListviewConfSetting.ItemClick += ListviewConfSetting_ItemClick;

        }
        /// <summary>
        /// Flips the tapped row and enforces dependencies. Turning row 0 (lock) off also clears row
        /// 1 (participant gate). Turning row 2 (roll call) off also clears rows 3 and 4. Example:
        /// with rows 2, 3 and 4 all on, tapping row 2 leaves all three off. Turning a dependent row
        /// on does not turn its parent on.
        /// </summary>
        private void ListviewConfSetting_ItemClick(object sender, global::Android.Widget.AdapterView.ItemClickEventArgs e)
        {
            ConfSetting[e.Position].Status = !ConfSetting[e.Position].Status;
            if (e.Position == 0 && !ConfSetting[0].Status)
            {
                ConfSetting[1].Status = false; 
            }
            if (e.Position == 2 && !ConfSetting[2].Status)
            {
                ConfSetting[3].Status = false;
                ConfSetting[4].Status = false;
            }
            // Rows are edited in place, so the adapter only needs a refresh notice and not a new
            // list.
            confSettingAdapter.NotifyDataSetChanged();
        }
        /// <summary>
        /// Copies each row's Status into its property by fixed index. When the AutoRecord row is
        /// hidden, AutoRecord is forced to false rather than left at its earlier value.
        /// </summary>
        private void UpdateValue()
        {
            WaitForModerator = ConfSetting[0].Status;
            ParticipantGate = ConfSetting[1].Status;
            RollCall = ConfSetting[2].Status;
            RollCallNameOnEntry = ConfSetting[3].Status;
            RollCallNameOnExit = ConfSetting[4].Status;
            EnterTone = ConfSetting[5].Status;
            ExitTone = ConfSetting[6].Status;
            LectureMode = ConfSetting[7].Status;
            StopConferenceOnModeratorExit = ConfSetting[8].Status;
            PlayParticipantCount = ConfSetting[9].Status;
            AllowDialledInConfUserOnly = ConfSetting[10].Status;
            if (ShowAutoRecord)
            {
                AutoRecord = ConfSetting[11].Status;
            }
            else
            {
                AutoRecord = false;
            }
        }

        private void BackButtonClickEvent()
        {
            // Values are written back before the close request, so the business layer reads the
            // updated properties when it handles the close.
            UpdateValue();
            editScheduleBl.AskToCloseConferenceSettingView();
            Finish();
        }
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            UpdateValue();
            editScheduleBl.AskToCloseConferenceSettingView();
            Finish();
        }
        
    }
   
}
