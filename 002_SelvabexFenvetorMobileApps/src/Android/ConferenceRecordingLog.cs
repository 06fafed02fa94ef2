/*
 * Drives the Android screen that lists conference recording logs, filters them as the user types,
 * pages in more entries and plays a chosen recording. OnCreate takes a business-layer object
 * handed over through SharedObjects, registers itself with it as the view and starts the first
 * load inside a StatusDialog. The public properties are the state shared with that object, and
 * ReloadView redraws the list, labels and the Get More button from them. Item taps set SelectedLog
 * and ask the business layer to play it. PlayRecording opens the file at the path it is given.
 * SharedObjects.isPause and isResumeRequired link the activity lifecycle to resuming the progress
 * bar.
 */
using Android.App;
using Android.Widget;
using Android.OS;
using Android.Content;
using Android.Text;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using System.Collections.Generic;
using System;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Android.Content.PM;
using Android.Net;
using Java.IO;
using Android.Support.V4.Content;
using Selvabex.Fenvetor.Mobile.Apps.Android.Utility;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    /// <summary>
    /// Handling orientation and screen-size changes here keeps the activity from being recreated,
    /// so OnCreate does not run a second time and find the handover slot in SharedObjects already
    /// cleared.
    /// </summary>
    [Activity(Label = "ConferenceRecordingLog", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class ConferenceRecordingLog : Activity, IViewConferenceRecordingLog
    {
        int listviewNextSelection = 0;
        TextView txtSearch;
        TextView txtNoConfFound;
        TextView lblShowingDataFromDays;
        ListView ConfRecordingList;
        BlConferenceRecordingLog blConferenceRecordingLog;
        Button btnGetMore;
        ConferenceRecordingLogAdapter recordingLogAdapter;
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Reads and writes the search box directly, so it only works after OnCreate has found
        /// txtSearch.
        /// </summary>
        public string SearchText
        {
            get
            {
                return txtSearch.Text;
            }

            set
            {
                txtSearch.Text = value;
            }
        }
        public List<ConferenceRecordingCdr> RecordingLog { get; set; }
        public ConferenceRecordingCdr SelectedLog { get; set; }
        public bool MoreDataAvailable { get; set; }

        public List<string> DownloadingList { get; set; }
        public string PlayingRecordingId { get; set; }

        public void ReloadViewInMainThread()
        {
            RunOnUiThread(ReloadView);
        }

        /// <summary>
        /// Plays the file at filePath in an outside audio app, using a URI form that depends on the
        /// Android version.
        /// </summary>
        public void PlayRecording(string filePath)
        {
            Java.IO.File Recording = new Java.IO.File(filePath);
            if (AndroidPermission.IsMarshmallowOrAbove())
            {
                // The authority is the package name plus ".provider", and it must match a
                // FileProvider declared for the app. The read grant lets the receiving player open
                // the content URI.
                global::Android.Net.Uri fileuri = FileProvider.GetUriForFile(this, Application.Context.PackageName + ".provider", Recording);
                var intent = new Intent(Intent.ActionView);
                intent.SetDataAndType(fileuri, @"audio/*");
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                StartActivity(intent);
            }
            else
            {
                Context context = Application.Context;
                Intent intent = new Intent();
                intent.SetAction(Intent.ActionView);
                // Below Marshmallow a plain file URI is sent, and it is aimed at one named music
                // package.
                intent.SetPackage("com.google.android.music");
                // NewTask is needed because the activity is started from the application context,
                // not from this activity.
                intent.SetFlags(ActivityFlags.NewTask);
                intent.SetDataAndType(global::Android.Net.Uri.FromFile(Recording), "audio/*");
                context.StartActivity(intent);
            }
        }

        public void ShowError(string error)
        {
            SelvabexDialogBox.Show(this, error, null, null, null);
        }

        /// <summary>
        /// Creates the adapter on the first call and keeps references to RecordingLog and
        /// DownloadingList. Later calls only call NotifyDataSetChanged and never hand the adapter a
        /// new list.
        /// </summary>
        public void ReloadView()
        {
            if (recordingLogAdapter == null)
            {
                recordingLogAdapter = new ConferenceRecordingLogAdapter(this, RecordingLog, DownloadingList);
                ConfRecordingList.Adapter = recordingLogAdapter;
            }
            else
            {
                recordingLogAdapter.NotifyDataSetChanged();
            }
            if (RecordingLog.Count == 0)
            {
                // The day count is the span from StartDate to EndDate, clamped at zero. For
                // example, Jan 1 to Jan 31 gives 30, and a negative span gives 0. TotalDays is a
                // double, so a span of seven and a half days prints as 7.5.
                txtNoConfFound.Text = GetString(Resource.String.NoLogsFoundInLastDays).Replace("#XDAY#", Math.Max((EndDate - StartDate).TotalDays, 0).ToString());
                txtNoConfFound.Visibility = global::Android.Views.ViewStates.Visible;
                lblShowingDataFromDays.Visibility = global::Android.Views.ViewStates.Gone;
            }
            else
            {
                txtNoConfFound.Visibility = global::Android.Views.ViewStates.Gone;
                lblShowingDataFromDays.Text = GetString(Resource.String.ShowingConferenceLastDaysLog).Replace("#XDAY#", Math.Max((EndDate - StartDate).TotalDays, 0).ToString());
                lblShowingDataFromDays.Visibility = global::Android.Views.ViewStates.Visible;
            }
            if (MoreDataAvailable)
            {
                btnGetMore.Visibility = global::Android.Views.ViewStates.Visible;
            }
            else
            {
                btnGetMore.Visibility = global::Android.Views.ViewStates.Gone;
            }
        }

        /// <summary>
        /// Views must be found and handlers wired before AddView and the first load, because the
        /// business layer calls back into ReloadView, which uses these controls.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.ConferenceRecordingLog);
            CustomActionBar actionBar = new CustomActionBar(this, Resource.String.ConferenceRecordingsLog, Resource.Drawable.callrecordinglog_icon_actionbar);
            blConferenceRecordingLog = SharedObjects.ConferenceRecordingLogBl;
            // Clearing the slot makes the handover one-shot, so the next screen opened gets
            // whatever object is placed there next.
            SharedObjects.ConferenceRecordingLogBl = null;
            txtSearch = FindViewById<TextView>(Resource.Id.txtsearchConferenceRecordingLogs);
            ConfRecordingList = FindViewById<ListView>(Resource.Id.ConferenceRecordingLogsList);
            btnGetMore = FindViewById<Button>(Resource.Id.btnGetMoreConferenceRecordings);
            txtNoConfFound = FindViewById<TextView>(Resource.Id.txtNoConferenceRecordingsFound);
            lblShowingDataFromDays = FindViewById<TextView>(Resource.Id.lblShowingDataFromDaysTxt);
            txtNoConfFound.Visibility = global::Android.Views.ViewStates.Gone;

            ConfRecordingList.ItemClick += ConfRecordingList_ItemClick;
            txtSearch.TextChanged += TxtSearch_TextChanged;
            CustomisePropertyOfControl.SetMoreGetButton(btnGetMore);
            btnGetMore.Click += BtnGetMore_Click;
            blConferenceRecordingLog.AddView(this);
            LoadMoreConferenceRecordingLogs();
            SetCustomFont();
        }

        private void BtnGetMore_Click(object sender, EventArgs e)
        {
            LoadMoreConferenceRecordingLogs();
        }

        private void TxtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            blConferenceRecordingLog.AskToFilterConferenceLogs();
        }

        /// <summary>
        /// On Marshmallow and above without storage permission, the tap only requests permission
        /// and returns without selecting anything, so the user must tap again. e.Position indexes
        /// RecordingLog directly, so the list order must match the adapter order.
        /// </summary>
        private void ConfRecordingList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (AndroidPermission.IsMarshmallowOrAbove())
            {
                if (AndroidPermission.CheckStoragePermission(this))
                {
                    SelectedLog = RecordingLog[e.Position];
                    blConferenceRecordingLog.AskToPlayRecording();
                    return;
                }
                AndroidPermission.RequestStoragePermission(this);
                return;
            }

            SelectedLog = RecordingLog[e.Position];
            blConferenceRecordingLog.AskToPlayRecording();
        }

        /// <summary>
        /// Runs AskToLoadLogs under a status dialog. The completion callback treats errorMessage as
        /// a string resource id: any value above zero is shown as an error, otherwise
        /// AfterAskToLoadLogs finishes the load. networkError is not checked.
        /// </summary>
        private void LoadMoreConferenceRecordingLogs()
        {
            StatusDialog statusDialog = new StatusDialog(this, () =>
            {
                blConferenceRecordingLog.AskToLoadLogs();
            },
               (networkError, errorMessage) =>
               {
                   if (errorMessage > 0)
                   {
                       Alert.ShowError(this, GetString(errorMessage));
                   }
                   else
                   {
                       blConferenceRecordingLog.AfterAskToLoadLogs();
                   }
               },
               GetString(Resource.String.GettingConferenceRecordingLogsMessage));
            statusDialog.Start();
        }

        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtSearch);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtNoConfFound);
            CustomisePropertyOfControl.SetCustomiseNormalFont(lblShowingDataFromDays);
            CustomisePropertyOfControl.SetCustomiseNormalFont(btnGetMore);
        }
        protected override void OnResume()
        {
            base.OnResume();

            // The progress bar is resumed only when a resume was flagged and the pause flag is not
            // set. The flag is cleared first so the resume happens once.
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
            // Resets the shared pause flag so the next screen does not start out seen as paused,
            // then closes the business-layer object this activity took over.
            SharedObjects.isPause = false;
            blConferenceRecordingLog.CloseBl();
        }
    }
}
