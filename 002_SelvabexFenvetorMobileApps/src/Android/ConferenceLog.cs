/*
 * Lists conference call records with paging and search, backed by a BlConferenceLog taken from
 * SharedObjects. OnCreate clears the shared slot, wires the controls, registers the view and loads
 * the first page under a progress dialog. The business object fills the record list, dates, usage
 * total and MoreDataAvailable through the view interface and then calls ReloadView. Get More loads
 * another page, the search box triggers filtering, and tapping a row stores SelectedLog before
 * asking for the detail screen. ShowConferenceLogDetailView passes the business object on through
 * SharedObjects and starts ConferenceLogDetail.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Text;
using Android.Text.Style;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using TypeFace = Android.Graphics.Typeface;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    [Activity(Label = "ConferenceLog",  ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize )]
    public class ConferenceLog : Activity, IViewConferenceLog
    {
        BlConferenceLog blConferenceLogs { get; set; }

        /// <summary>
        /// Index to scroll to on the next ReloadView; it starts at 0 and then holds the last index
        /// of the previous load.
        /// </summary>
        int listviewNextSelection;

        private ListView conferenceLogListView;
        private TextView txtErrorMsg;
        private TextView lblConfLogShowingDataMsg;
        private EditText txtSearch;
        private Button btnGetMore;
        /// <summary>
        /// Shared with the business object through the explicit IViewConferenceLog.ConferenceLog
        /// property, so both read and replace the same list.
        /// </summary>
        private List<ConferenceCdr> conferenceCdr;

        public DateTime StartDate { get; set; }

        public DateTime EndDate { get; set; }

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

        public double TotalUsage { get; set; }

        public ConferenceCdr SelectedLog { get; set; }

        public bool MoreDataAvailable { get; set; }

        List<ConferenceCdr> IViewConferenceLog.ConferenceLog
        {
            get
            {
                return conferenceCdr;
            }
            set
            {
                conferenceCdr = value;
            }
        }
           
        public void ShowError(string error)
        {
            SelvabexDialogBox.Show(this, error);
        }

        /// <summary>
        /// The business object is placed in SharedObjects before starting the detail screen, which
        /// is the same way this screen received its own.
        /// </summary>
        public void ShowConferenceLogDetailView(BlConferenceLog blConferenceLog)
        {
            SharedObjects.ConferenceLog = blConferenceLog;
            var callDetailScreen = new Intent(this, typeof(ConferenceLogDetail));
            StartActivity(callDetailScreen);
        }

        public void ReloadView()
        {
            
            // A new adapter is built on each reload, so the list always shows the current contents
            // of conferenceCdr.
            conferenceLogListView.Adapter = new ConferenceLogAdpter(this, conferenceCdr);
            if (conferenceCdr.Count == 0)
            {
                // #XDAY# becomes the length of the date range in days, never negative: a range of
                // 7 days prints "7", and an end before the start prints "0".
                txtErrorMsg.Text = GetString(Resource.String.ErrorMessage_Conferencelog).Replace("#XDAY#", Math.Max((EndDate - StartDate).TotalDays, 0).ToString());
                txtErrorMsg.Visibility = ViewStates.Visible;
                lblConfLogShowingDataMsg.Visibility = ViewStates.Gone;
            }
            else
            {
                txtErrorMsg.Visibility = ViewStates.Gone;
                lblConfLogShowingDataMsg.Visibility = ViewStates.Visible;
             // #XMIN# becomes TotalUsage as text, alongside the same day count as above.
             lblConfLogShowingDataMsg.Text = GetString(Resource.String.labelStatus_Conferencelog).Replace("#XDAY#", Math.Max((EndDate - StartDate).TotalDays, 0).ToString()).Replace("#XMIN#", (TotalUsage).ToString());
                // Scrolls to the previously stored index and then stores the last index of this
                // list. For example, a first load of 20 rows selects row 0 and stores 19; if a
                // later reload has 40 rows, row 19 is selected and 39 is stored.
                conferenceLogListView.SetSelection(listviewNextSelection);
                listviewNextSelection = conferenceCdr.Count-1;
            }                       

            // Get More is visible only while the business object reports more pages.
            if (MoreDataAvailable)
            {
                btnGetMore.Visibility = ViewStates.Visible;
            }
            else
            {
                btnGetMore.Visibility = ViewStates.Gone;
            }
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ConferenceLogScreen);            

            new CustomActionBar(this, Resource.String.ConferenceLog, Resource.Drawable.KingTreeBackground, null, 0, null);            

            // Read and cleared from the shared slot, so the handed-over object belongs to this
            // instance only.
            blConferenceLogs = (BlConferenceLog) SharedObjects.ConferenceLogBl;
            SharedObjects.ConferenceLogBl = null;

            txtErrorMsg = FindViewById<TextView>(Resource.Id.txtErrorMessage);

            txtSearch = FindViewById<EditText>(Resource.Id.txtSearch);
            
            lblConfLogShowingDataMsg = FindViewById<TextView>(Resource.Id.lblConfLogShowingDataMsg);

            conferenceLogListView = FindViewById<ListView>(Resource.Id.conferenceLogListView);
            
            btnGetMore = FindViewById<Button>(Resource.Id.btnGetMore);
            CustomisePropertyOfControl.SetMoreGetButton(btnGetMore);           

            txtSearch.Hint = GetString(Resource.String.SearchCritera);
            txtErrorMsg.Text = GetString(Resource.String.ConfLogNoRecord);
            txtErrorMsg.Visibility = ViewStates.Gone;
            lblConfLogShowingDataMsg.Visibility = ViewStates.Gone;
            
            btnGetMore.Click += BtnGetMore_Click;                                    
            txtSearch.TextChanged += TxtSearch_TextChanged;
            conferenceLogListView.ItemClick += ConferenceLogListView_ItemClick;

            // The view is registered before the first load so the business object can call
            // ReloadView when the data arrives.
            blConferenceLogs.AddView(this);
            
            LoadMoreConferenceLogs();
            
            SetCustomFont();
        }


        /// <summary>
        /// Loads a page under a progress dialog; a positive errorMessage is a string resource id to
        /// show, and on success AfterAskToLoadLogs processes the page.
        /// </summary>
        private void LoadMoreConferenceLogs()
        {
            new StatusDialog(this, 
                    () => blConferenceLogs.AskToLoadLogs(), 
                    (networkError, errorMessage) =>
                    {
                        if (errorMessage > 0)
                        {
                            Alert.ShowError(this, GetString(errorMessage));
                        }
                        else
                        {
                            blConferenceLogs.AfterAskToLoadLogs();                            
                            
                        }
                    }, GetString(Resource.String.Progress_Loading_Conference_Logs)).Start();
        }

        private void TxtSearch_TextChanged(object sender, TextChangedEventArgs e)
        {
            // No text is passed; the business object reads SearchText through the view interface.
            blConferenceLogs.AskToFilterConferenceLogs();
        }
                

        private void BtnGetMore_Click(object sender, EventArgs e)
        {
            LoadMoreConferenceLogs();
        }

        void ConferenceLogListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // SelectedLog must be set before the request, because the detail flow reads it from
            // this view.
            this.SelectedLog = conferenceCdr[e.Position];
            blConferenceLogs.AskToShowConferenceLogDetail();
        }
        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtErrorMsg);
            CustomisePropertyOfControl.SetCustomiseNormalFont(lblConfLogShowingDataMsg);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtSearch);
            CustomisePropertyOfControl.SetCustomiseNormalFont(btnGetMore);
        }

        protected override void OnResume()
        {
            base.OnResume();
            // Resumes the progress bar only when no pause is recorded and a resume was requested,
            // clearing the request so it happens once.
            if (SharedObjects.isPause == false && SharedObjects.isResumeRequired)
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
            SharedObjects.isPause = false;
        }
    }
}
