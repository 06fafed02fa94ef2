/*
 * Shows a searchable list of PBX call recordings and plays the one the user taps. OnCreate takes
 * the business-layer object left in SharedObjects, registers itself as its view and starts a load
 * under a StatusDialog. The business layer then fills the IViewPbxCallRecordingLog properties and
 * asks for a redraw through ReloadView or ReloadViewInMainThread. Typing asks it to filter, the
 * more button loads again, and a tapped row becomes SelectedLog before playback is requested. The
 * pause and resume flags are static SharedObjects state that the other screens here also read and
 * write.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Android.OS;
using Android.Text;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Android.Utility;
using System;
using Android.Views;
using System.Collections.Generic;
using Java.IO;
using Android.Net;
using Android.Content;
using Android.Support.V4.Content;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    /// <summary>
    /// Orientation and screen-size changes are handled in place rather than by recreating the
    /// activity, so OnCreate, which consumes the one-time business-layer handoff, does not run
    /// again on rotation.
    /// </summary>
    [Activity(Label = "PbxRecording", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]   
    public class PbxRecording : Activity, IViewPbxCallRecordingLog
    {
        private int listViewNextSelectedItem = 0;
        private TextView txtSearchText;
        private ListView pbxCallRecordingList;
        private TextView txtTotalNoOfRecord;
        private TextView lblPbxRecordingErrorMsg;
        private Button btnGetMoreData;
        private BlPbxCallRecordingLog blPbxCallRecordingLog;

        #region IViewPbxCallRecordingLog Properties

        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Reads and writes the search box itself, so the business layer always sees the text
        /// currently typed rather than a stored copy.
        /// </summary>
        public string SearchText { get { return txtSearchText.Text; } set { txtSearchText.Text = value; } }
        /// <summary>
        /// Filled by the business layer; ReloadView and the item-click handler both index into it,
        /// so it must be set before either runs.
        /// </summary>
        public List<PbxCallRecordingCdr> RecordingLog { get; set; }
        public PbxCallRecordingCdr SelectedLog { get; set; }
        public bool MoreDataAvailable { get; set; }
        public List<string> DownloadingList { get; set; }
        public string PlayingRecordingId { get; set; }
        #endregion
        
        #region IViewPbxCallRecordingLog Methods

        /// <summary>
        /// RunOnUiThread lets the business layer request a redraw from any thread, because
        /// ReloadView touches views and must run on the UI thread.
        /// </summary>
        public void ReloadViewInMainThread()
        {
            RunOnUiThread(ReloadView);
        }

        public void PlayRecording(string filePath)
        {
            Java.IO.File file = new Java.IO.File(filePath);
            
            // From Marshmallow on, the file is exposed as a FileProvider content URI under the
            // authority "<package name>.provider" with a temporary read grant, so the receiving
            // app can open it without direct file access.
            if (AndroidPermission.IsMarshmallowOrAbove())
            {
                global::Android.Net.Uri uri = FileProvider.GetUriForFile(this, Application.Context.PackageName + ".provider", file);
                Intent intent = new Intent(Intent.ActionView);
                intent.SetDataAndType(uri, "audio/*");
                intent.AddFlags(ActivityFlags.GrantReadUriPermission);
                StartActivity(intent);
            }
            else
            {               
                // Older versions pass a plain file URI to a fixed player package; starting from
                // the application context needs the NewTask flag because that context is not an
                // activity.
                Context context = global::Android.App.Application.Context;
                Intent intent = new Intent();
                intent.SetAction(Intent.ActionView);
                intent.SetPackage("com.google.android.music");
                intent.SetFlags(ActivityFlags.NewTask);
                intent.SetDataAndType(global::Android.Net.Uri.FromFile(file), "audio/*");
                context.StartActivity(intent);
            }
        }     
        
        #endregion

        #region StartUpMethods
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            this.SetContentView(Resource.Layout.PbxCallRecordingLog);
            #region declaration
            // Convert.ToInt32(null) evaluates to 0, so no option-button image is passed along with
            // the null option function.
            CustomActionBar customActionBar = new CustomActionBar(
                activity: this,
                titleResourceToShow: Resource.String.btn_txt_pbx_recording,
                androidResourceForBackButton: Resource.Drawable.back_back,
                optionButtonFunction: null,
                optionButtonResource: Convert.ToInt32(null));
            txtSearchText = this.FindViewById<TextView>(Resource.Id.txtPbxRecordingSearchText);
            txtTotalNoOfRecord = this.FindViewById<TextView>(Resource.Id.txtTotalNoOfRecord);
            btnGetMoreData = this.FindViewById<Button>(Resource.Id.btnGetMoreRecordingCall);
            pbxCallRecordingList = this.FindViewById<ListView>(Resource.Id.lstPbxRecordingCall);
            lblPbxRecordingErrorMsg = this.FindViewById<TextView>(Resource.Id.txtPbxRecordingErrorMeaasge);
            #endregion
            #region Customise
            CustomisePropertyOfControl.SetMoreGetButton(btnGetMoreData);
            #endregion
            #region Operation
            txtSearchText.Hint = GetString(Resource.String.dt_hint_search);
            // Both labels stay hidden until the first ReloadView decides which one applies.
            lblPbxRecordingErrorMsg.Visibility = ViewStates.Gone;
            txtTotalNoOfRecord.Visibility = ViewStates.Gone;
            #endregion

            #region events
            pbxCallRecordingList.ItemClick += PbxCallRecordingList_ItemClick;
            txtSearchText.TextChanged += TxtSearchText_TextChanged;
            btnGetMoreData.Click += BtnGetMoreData_Click;
            #endregion

            #region Business Layer
            // The business layer arrives through a static slot that is cleared at once, so only
            // this activity takes it; AddView must come before the load below so its callbacks
            // reach this view.
            blPbxCallRecordingLog = SharedObjects.PbxCallRecordingLogBl;
            SharedObjects.PbxCallRecordingLogBl = null;

            blPbxCallRecordingLog.AddView(this);
            #endregion

            // The list is not filled here; it appears when the business layer calls back after the
            // load.
            LoadPbxCallRecording();
            SetCustomFont();
        }

        #endregion

        #region Event

        private void BtnGetMoreData_Click(object sender, EventArgs e)
        {
            LoadPbxCallRecording();
        }

        /// <summary>
        /// Fires on every text change, so each keystroke asks the business layer to filter the log
        /// again.
        /// </summary>
        private void TxtSearchText_TextChanged(object sender, TextChangedEventArgs e)
        {
            blPbxCallRecordingLog.AskToFilterLogs();
        }

        /// <summary>
        /// From Marshmallow on, storage permission is needed; when it is missing the permission is
        /// requested and the tap is otherwise dropped, so the row must be tapped again to play.
        /// e.Position indexes RecordingLog directly because the adapter is built from that same
        /// list.
        /// </summary>
        private void PbxCallRecordingList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if(AndroidPermission.IsMarshmallowOrAbove())
            {
                if(AndroidPermission.CheckStoragePermission(this))
                {
                    SelectedLog = RecordingLog[e.Position];
                    blPbxCallRecordingLog.AsktoPlayRecording();
                }
                else
                {
                    AndroidPermission.RequestStoragePermission(this);
                }
            }
            else
            {
                SelectedLog = RecordingLog[e.Position];
                blPbxCallRecordingLog.AsktoPlayRecording();
            }
        }
        #endregion

        #region Other Method

        /// <summary>
        /// The StatusDialog runs AskToLoadLogs as its task, then the return function, which gets a
        /// string resource id as errorMessage: any positive id is shown as an alert and skips
        /// AfterAskToLoadLogs, while zero or less lets the business layer finish. Both the first
        /// load and each more-button click use this.
        /// </summary>
        private void LoadPbxCallRecording()
        {
            var statusDailog = new StatusDialog(
                activity: this,
                taskfunction: new TaskFunction(() =>
                {
                    blPbxCallRecordingLog.AskToLoadLogs();
                }),
                returnfunction: new ReturnFunction((networkError, errorMessage) =>
                {
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this, GetString(errorMessage));
                        return;
                    }
                    else
                    {
                        blPbxCallRecordingLog.AfterAskToLoadLogs();
                    }                   
                }),
                loadingStatus: GetString(Resource.String.dt_loadingcontacts)
                );
            statusDailog.Start();
        }

        /// <summary>
        /// Rebuilds the adapter from RecordingLog and DownloadingList on every call instead of
        /// updating it, then shows either the summary label or the empty message.
        /// </summary>
        public void ReloadView()
        {
            pbxCallRecordingList.Adapter = new PbxCallRecordingAdapter(this, RecordingLog, DownloadingList);
            if(RecordingLog.Count > 0)
            {

                // The day span replaces {X}: an end seven days after the start gives "7",
                // thirty-six hours gives "1.5", and an end before the start is clamped to "0".
                this.txtTotalNoOfRecord.Text = GetString(Resource.String.lbl_pbx_recording).Replace(
                    oldValue: "{X}",
                    newValue: Math.Max((EndDate - StartDate).TotalDays,0).ToString());
                this.txtTotalNoOfRecord.Visibility = ViewStates.Visible;
                this.lblPbxRecordingErrorMsg.Visibility = ViewStates.Gone;
            }
            else
            {
                this.txtTotalNoOfRecord.Visibility = ViewStates.Gone;
                // The empty message uses a different placeholder, #XDAY#, filled with the same
                // clamped day count.
                this.lblPbxRecordingErrorMsg.Text = GetString(Resource.String.dt_no_Recording).Replace(
                    oldValue: "#XDAY#",
                    newValue: Math.Max((EndDate-StartDate).TotalDays,0).ToString());
                this.lblPbxRecordingErrorMsg.Visibility = ViewStates.Visible;
            }
            
            // The more button is visible only while the business layer reports further data.
            if(MoreDataAvailable)
            {
                btnGetMoreData.Visibility = ViewStates.Visible;
            }
            else
            {
                btnGetMoreData.Visibility = ViewStates.Gone;
            }
        }

       
        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(lblPbxRecordingErrorMsg);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtSearchText);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtTotalNoOfRecord);
            CustomisePropertyOfControl.SetCustomiseNormalFont(btnGetMoreData);
        }

        #endregion

        protected override void OnResume()
        {
            base.OnResume();
            // The progress bar is resumed only when no pause is recorded and a resume was
            // requested; isPause is cleared to false either way.
            if (SharedObjects.isPause == false)
            {
                if (SharedObjects.isResumeRequired == true)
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
            SharedObjects.isPause = false;
            // Releases the business layer on every destroy; the shared slot was cleared in
            // OnCreate, so this activity is the one holding it.
            blPbxCallRecordingLog.CloseBl();
        }

        /// <summary>
        /// Shows the business layer's error text in the app dialog with no button callbacks.
        /// </summary>
        public void ShowError(string error)
        {
            SelvabexDialogBox.Show(
                Context: this,
                Message: error,
                PositiveFunction: null,
                NegativeFunction: null,
                NeutralFunction: null);
        }
    }
}
