/*
 * Shows a searchable list of PBX voice mails and plays the one the user taps. OnCreate takes the
 * voice-mail business layer left in SharedObjects, registers as its view and loads under a
 * StatusDialog. The business layer fills the IViewPbxVoiceMailLog properties and calls ReloadView,
 * directly or through ReloadViewInMainThread, to redraw. Search typing asks it to filter, the more
 * button loads again, and a tapped row is set as SelectedLog before playback is requested. Static
 * pause and resume flags in SharedObjects are shared with the other screens.
 */
using Android.App;
using Android.Content.PM;
using Android.Widget;
using Android.OS;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Android.Utility;
using System;
using Android.Views;
using System.Collections.Generic;
using Android.Text;
using Android.Runtime;
using Java.IO;
using Android.Content;
using Android.Net;
using Android.Support.V4.Content;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    /// <summary>
    /// Rotation and screen-size changes do not recreate the activity, so the one-time handoff taken
    /// in OnCreate is not needed again.
    /// </summary>
    [Activity(Label = "PbxVoiceMailRecording", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class PbxVoiceMailRecording : Activity, IViewPbxVoiceMailLog
    {
        private int listViewNextSelectedItem = 0;
        private ListView voiceMailListView;
        private TextView txtVoiceMailSearch;
        private TextView lblToalNoOfDaysRec;
        private TextView lblPbxVoiceMailErrorMsg;
        private Button btnGetMoreVoiceMail;
        private BlPbxVoiceMailLog blPbxVoiceMailLog;

        #region IViewPbxVoiceMailLog Methods

        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Backed by the search box, so the business layer always reads the live query.
        /// </summary>
        public string SearchText { get { return txtVoiceMailSearch.Text; } set { txtVoiceMailSearch.Text = value; } }
        public List<PbxVoiceMailCdr> VoiceMailLog { get; set; }
        public PbxVoiceMailCdr SelectedLog { get; set; }
        public bool MoreDataAvailable { get; set; }
        public List<string> DownloadingList { get; set; }
        public string PlayingRecordingId { get; set; }
        public void ShowError(string error)
        {
            SelvabexDialogBox.Show(
                Context: this,
                Message: error,
                PositiveFunction: null,
                NegativeFunction: null,
                NeutralFunction: null);
        }

        /// <summary>
        /// Marshals the redraw onto the UI thread, since ReloadView changes views.
        /// </summary>
        public void ReloadViewInMainThread()
        {
            RunOnUiThread(ReloadView);
        }

        /// <summary>
        /// Replaces the adapter with one over VoiceMailLog and DownloadingList, then shows either
        /// the day summary or the empty message, and the more button only while MoreDataAvailable
        /// is true.
        /// </summary>
        public void ReloadView()
        {
            voiceMailListView.Adapter = new PbxVoiceMailRecordingAdapter(this, VoiceMailLog, DownloadingList);
            if (VoiceMailLog.Count > 0)
            {
                // {X} becomes the clamped day span: an end seven days after the start gives "7",
                // half a day gives "0.5", and a reversed range gives "0".
                lblToalNoOfDaysRec.Text = GetString(Resource.String.btn_pbx_voice_mail).Replace(
                    oldValue: "{X}",
                    newValue: Math.Max((EndDate - StartDate).TotalDays, 0).ToString());
                lblToalNoOfDaysRec.Visibility = ViewStates.Visible;
                lblPbxVoiceMailErrorMsg.Visibility = ViewStates.Gone;
            }

            else
            {
                lblToalNoOfDaysRec.Visibility = ViewStates.Gone;
                // The empty message fills #XDAY# with the same clamped day count.
                this.lblPbxVoiceMailErrorMsg.Text = GetString(Resource.String.dt_no_Record_voice_mail).Replace(
                    oldValue: "#XDAY#",
                    newValue: Math.Max((EndDate - StartDate).TotalDays, 0).ToString());
                this.lblPbxVoiceMailErrorMsg.Visibility = ViewStates.Visible;
            }

            if(this.MoreDataAvailable)
            {
                btnGetMoreVoiceMail.Visibility = ViewStates.Visible;
            }

            else
            {
                btnGetMoreVoiceMail.Visibility = ViewStates.Gone;
            }
        }

        public void PlayRecording(string filePath)
        {
            Java.IO.File file = new Java.IO.File(filePath);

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
            this.SetContentView(Resource.Layout.PbxVoiceMailRecording);
            #region Declaration
            CustomActionBar customActionBar = new CustomActionBar(
                activity: this,
                titleResourceToShow: Resource.String.btn_txt_pbx_voice_mail,
                androidResourceForBackButton: Resource.Drawable.back_back,
                optionButtonFunction: null,
                optionButtonResource: Convert.ToInt32(null));
            voiceMailListView = this.FindViewById<ListView>(Resource.Id.lstPbxVoiceMail);
            txtVoiceMailSearch = this.FindViewById<TextView>(Resource.Id.txtPbxVoiceMailSearch);
            lblToalNoOfDaysRec = this.FindViewById<TextView>(Resource.Id.txtPbxVoiceMailTotalRecord);
            btnGetMoreVoiceMail = this.FindViewById<Button>(Resource.Id.btnVoiceGetMore);
            lblPbxVoiceMailErrorMsg = this.FindViewById<TextView>(Resource.Id.txtPbxVoiceErrorMeaasge);
            #endregion
            #region Operation
            txtVoiceMailSearch.Hint = GetString(Resource.String.dt_hint_search);
            // The more button is styled before any load, and both labels stay hidden until the
            // first ReloadView.
            CustomisePropertyOfControl.SetMoreGetButton(btnGetMoreVoiceMail);
            lblPbxVoiceMailErrorMsg.Visibility = ViewStates.Gone;
            lblToalNoOfDaysRec.Visibility = ViewStates.Gone;
            #endregion
            #region Events

            this.txtVoiceMailSearch.TextChanged += TxtVoiceMailSearch_TextChanged;
            this.btnGetMoreVoiceMail.Click += BtnGetMoreVoiceMail_Click;
            this.voiceMailListView.ItemClick += VoiceMailListView_ItemClick;          
            #endregion
            #region Business Layer

            // The shared slot is read and cleared so only this activity takes the business layer;
            // AddView must precede the load so its callbacks reach this view.
            this.blPbxVoiceMailLog = SharedObjects.PbxVoiceMailLogBl;
            SharedObjects.PbxVoiceMailLogBl = null;

            blPbxVoiceMailLog.AddView(this);            
            #endregion

            LoadPbxVoiceMailRecording();
            SetCustomFont();
        }
        #endregion

        #region events

        private void BtnGetMoreVoiceMail_Click(object sender, EventArgs e)
        {
            LoadPbxVoiceMailRecording();
        }

        private void TxtVoiceMailSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Runs on every text change, so filtering follows each keystroke.
            this.blPbxVoiceMailLog.AskToFilterLogs();
        }

        /// <summary>
        /// Without storage permission on Marshmallow or later, the permission is requested and the
        /// tap is dropped, so the row must be tapped again. e.Position indexes VoiceMailLog because
        /// the adapter was built from that list.
        /// </summary>
        private void VoiceMailListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (AndroidPermission.IsMarshmallowOrAbove())
            {
                if (AndroidPermission.CheckStoragePermission(this))
                {
                    SelectedLog = VoiceMailLog[e.Position];
                    this.blPbxVoiceMailLog.AsktoPlayVoiceMail();
                }
                else
                {
                    AndroidPermission.RequestStoragePermission(this);
                }
            }
            else
            { 
                SelectedLog = VoiceMailLog[e.Position];
                this.blPbxVoiceMailLog.AsktoPlayVoiceMail();
            }
        }
        #endregion

        #region other membmer
        /// <summary>
        /// A positive errorMessage from the task is a string resource id shown as an alert,
        /// skipping AfterAskToLoadLogs; otherwise the business layer finishes the load. The first
        /// load and each more-button click both use this.
        /// </summary>
        private void LoadPbxVoiceMailRecording()
        {
            var statusDailog = new StatusDialog(
               activity: this,
               taskfunction: new TaskFunction(() =>
               {
                   blPbxVoiceMailLog.AskToLoadLogs();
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
                       blPbxVoiceMailLog.AfterAskToLoadLogs();
                   }
               }),
               loadingStatus: GetString(Resource.String.dt_loadingcontacts)
               );
            statusDailog.Start();
        }        

        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(lblPbxVoiceMailErrorMsg);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtVoiceMailSearch);
            CustomisePropertyOfControl.SetCustomiseNormalFont(lblToalNoOfDaysRec);
            CustomisePropertyOfControl.SetCustomiseNormalFont(btnGetMoreVoiceMail);
        }
        #endregion

        protected override void OnResume()
        {
            base.OnResume();
            // The progress bar resumes only when no pause is recorded and a resume was requested;
            // isPause is cleared either way.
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
            // CloseBl runs on every destroy, since the shared slot no longer refers to this
            // business layer.
            this.blPbxVoiceMailLog.CloseBl();
        }
    }
}
