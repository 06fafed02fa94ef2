/*
 * Edits a conference's on/off options as a checkbox list. OnCreate takes the schedule business
 * object from the shared slot and registers this activity as its settings view. It then builds one
 * SettingsModel per option from the boolean properties, adding auto-record only when
 * ShowAutoRecord is true. Taps flip the model entries. When the user leaves through the action bar
 * back icon or the system back key, UpdateValue copies the entries back into the properties by
 * index and the business object is asked to close the view.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    [Activity(Label = "ConferenceSetting")]
    public class ConferenceSetting : Activity, IViewConferenceSettings
    {
        /// <summary>
        /// Taken from SharedObjects in OnCreate; the back handlers rely on it being non-null, which
        /// the Finish-and-return guard there ensures.
        /// </summary>
        BlScheduleEditConference editScheduleBl;
        ListView ListviewConfSetting;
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

        public bool ShowAutoRecord { get; set; }

        public bool AllowDialledInConfUserOnly { get; set; }

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.ConferenceSetting_List);

            new CustomActionBar(this, Resource.String.conferenceheading, Resource.Drawable.icon_back, BackButtonClickEvent, 0, null);

            ListviewConfSetting = FindViewById<ListView>(Resource.Id.confsetting_listview);

            // The slot is cleared right after reading, so the object goes to one screen only; an
            // empty slot closes the activity before any list is built.
            editScheduleBl = (BlScheduleEditConference)SharedObjects.EditScheduleBl;
            SharedObjects.EditScheduleBl = null;
            if (editScheduleBl == null)
            {
                Finish();
                return;
            }
            // Registration comes before the list is built because the list takes its initial
            // Status values from the boolean properties.
            editScheduleBl.AddConferenceSettingView(this);

            // The order here fixes the indexes UpdateValue reads, from 0 for wait-for-moderator to
            // 7 for dialled-in users only, so a new row has to be added in both places at the same
            // index.
            ConfSetting = new List<SettingsModel>
            { 
                new SettingsModel{Heading = GetString(Resource.String.wait_moderator_header),SubHeading = GetString(Resource.String.conf_waiformoderator_help),Status = WaitForModerator},
                new SettingsModel{Heading = GetString(Resource.String.rollcall_heading),SubHeading = GetString(Resource.String.conf_RollCall_help),Status = RollCall},
                new SettingsModel{Heading = GetString(Resource.String.entry_tone_heading),SubHeading = GetString(Resource.String.conf_EntryTone_help),Status = EnterTone},
                new SettingsModel{Heading = GetString(Resource.String.exit_tone_heading),SubHeading = GetString(Resource.String.conf_ExitTone_help),Status = ExitTone},
                new SettingsModel{Heading = GetString(Resource.String.lecture_mode_heading),SubHeading = GetString(Resource.String.conf_lectureMode_help),Status = LectureMode},
                new SettingsModel{Heading = GetString(Resource.String.close_conference_on_leave_heading),SubHeading = GetString(Resource.String.conf_StopConferenceOnExit_help),Status = StopConferenceOnModeratorExit},
                new SettingsModel{Heading = GetString(Resource.String.announce_participant_count_heading),SubHeading = GetString(Resource.String.conf_PlayParticipantCount_help),Status = PlayParticipantCount},
                new SettingsModel{Heading = GetString(Resource.String.dialin_confusers_heading),SubHeading = GetString(Resource.String.dialin_confusers_help),Status = AllowDialledInConfUserOnly}
            };
            // Auto-record goes last, at index 8, and only when it is shown; with ShowAutoRecord
            // false the list has 8 entries.
            if (ShowAutoRecord)
            {
                ConfSetting.Add(new SettingsModel { Heading = GetString(Resource.String.recording_heading), SubHeading = GetString(Resource.String.conf_autoRecord_help), Status = AutoRecord });
            }

            confSettingAdapter = new ConferenceSettingAdapter(this, ConfSetting);
            ListviewConfSetting.Adapter = confSettingAdapter;
            ListviewConfSetting.ItemClick += ListviewConfSetting_ItemClick;
        }

        /// <summary>
        /// Tapping anywhere on a row toggles its entry, and NotifyDataSetChanged redraws the rows
        /// so the checkbox shows the new Status.
        /// </summary>
        void ListviewConfSetting_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            ConfSetting[e.Position].Status = !ConfSetting[e.Position].Status;
            confSettingAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Copies the list entries to the properties by fixed index. For example, when
        /// ShowAutoRecord is false the list has 8 rows, index 8 is never read and AutoRecord is
        /// forced to false.
        /// </summary>
        void UpdateValue()
        {
            WaitForModerator = ConfSetting[0].Status;
            RollCall = ConfSetting[1].Status;
            EnterTone = ConfSetting[2].Status;
            ExitTone = ConfSetting[3].Status;
            LectureMode = ConfSetting[4].Status;
            StopConferenceOnModeratorExit = ConfSetting[5].Status;
            PlayParticipantCount = ConfSetting[6].Status;
            AllowDialledInConfUserOnly = ConfSetting[7].Status;
            if (ShowAutoRecord)
            {
                AutoRecord = ConfSetting[8].Status;
            }
            else {
                AutoRecord = false;
            }
        }

        /// <summary>
        /// Action bar back icon: the properties are written back before the business object is
        /// asked to close the view, so it sees the edited values.
        /// </summary>
        void BackButtonClickEvent()
        {
            UpdateValue();
            editScheduleBl.AskToCloseConferenceSettingView();
            Finish();
        }

        /// <summary>
        /// The system back key follows the same write-back and close steps as the action bar icon.
        /// </summary>
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            UpdateValue();
            editScheduleBl.AskToCloseConferenceSettingView();
            Finish();
        }
    }

}
