/*
 * Shows conference DTMF key bindings (an action and its digits) for moderators and participants in
 * a searchable list. OnCreate takes a business-layer object handed over through SharedObjects,
 * registers this screen as its view and starts a loading dialog; the profile lists and ReloadData
 * are public so that object can set and call them. Every handler maps tab position 0 to the
 * moderator list and 1 to the participant list. ForParticipantOnly removes the tabs and fixes the
 * screen on the participant list. Search text goes to the business layer with a flag that names
 * the list to filter.
 */
using System.Collections.Generic;

using Android.App;
using Android.OS;
using Android.Widget;
using Android.Text;
using Android.Content.PM;
using Android.Views;

using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    [Activity (Label = "ConfDtmfProfile")]			
    public class ConfDtmfProfile : Activity, IViewDtmfProfile
    {
        CustomActionBar customActionBar;
        TextView txtSearch;
        TextView lblInformation;
        ListView listView;
        ActionBar.Tab  tab;
        BlDtmfProfile blDtmfProfile;
        ConfDtmfProfileAdapter confDtmfProfileAdapter;
        /// <summary>
        /// When true, no tabs are created and every handler uses ParticipantDtmfProfile without
        /// reading tab.
        /// </summary>
        public bool ForParticipantOnly{ get; set; }

        public List<ConferenceDtmfBinding> ModeratorDtmfProfile { get; set; }

        public List<ConferenceDtmfBinding> ParticipantDtmfProfile { get; set;}

        /// <summary>
        /// Builds a new adapter over the list chosen by the mode or the current tab, then shows
        /// lblInformation only when that list is empty. A tab position other than 0 or 1 keeps the
        /// previous adapter.
        /// </summary>
        public void ReloadData ()
        {
            if(ForParticipantOnly == true){
				confDtmfProfileAdapter = new ConfDtmfProfileAdapter (this, ParticipantDtmfProfile);
				 listView.Adapter = confDtmfProfileAdapter;
			}else{
				switch (tab.Position){
					case 0:
                         confDtmfProfileAdapter = new ConfDtmfProfileAdapter (this, ModeratorDtmfProfile);
                        listView.Adapter = confDtmfProfileAdapter;
                        break;
		
                    case 1:
                        confDtmfProfileAdapter = new ConfDtmfProfileAdapter (this, ParticipantDtmfProfile);
                        listView.Adapter = confDtmfProfileAdapter;
                        break;
                }
            }

            if (confDtmfProfileAdapter.Count > 0) {
                lblInformation.Visibility = ViewStates.Gone;
            } else {
                lblInformation.Visibility = ViewStates.Visible;
            }
        }


        public void ShowError (string error)
        {
            SelvabexDialogBox.Show(this, error, null, null, null);

        }

       
        protected override void OnCreate (Bundle savedInstanceState)
        {
            base.OnCreate (savedInstanceState);

            this.SetContentView(Resource.Layout.conf_dtmfprofile_layout);
            customActionBar = new CustomActionBar (this, Resource.String.dtmfprofile_label, Resource.Drawable.back, null);

            // The business object comes in through SharedObjects and the slot is cleared at once,
            // so each hand-off opens one screen. If the activity starts without one, it closes
            // immediately.
            blDtmfProfile = (BlDtmfProfile)SharedObjects.DtmfProfileBl;
            SharedObjects.DtmfProfileBl = null;
            if (blDtmfProfile == null) {
                Finish ();
                return;
            }
            blDtmfProfile.AddView (this);
			// ForParticipantOnly is read here during OnCreate, so AddView above sets it before this
			// point; setting it later leaves the tabs in place. With no tabs, the tab field stays
			// null, and the branches below that read tab.Position are skipped.
			if (!ForParticipantOnly) {
				ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
				// Adding the first tab selects it. That runs TabOnTabSelected and sets the tab
				// field before the views below are found, and the null checks in that handler
				// cover this early call.
				AddTabToActionBar (Resource.String.moderator);
				AddTabToActionBar (Resource.String.participant);
			}

            txtSearch = FindViewById<TextView> (Resource.Id.txtSearch);
            lblInformation = FindViewById<TextView> (Resource.Id.lblInformation);
            listView = FindViewById<ListView> (Resource.Id.listView);
            txtSearch.TextChanged += TxtSearch_TextChanged;
           
            LoadDtmf();
        }

        /// <summary>
        /// Passes true to filter the moderator list and false for the participant list, matching
        /// the tab order used in ReloadData.
        /// </summary>
        void TxtSearch_TextChanged (object sender, TextChangedEventArgs e)
        {
			if (ForParticipantOnly == true) {
				blDtmfProfile.FilterDtmfProfile (txtSearch.Text, false);
			} else {
				switch (tab.Position){
				case 0:
					blDtmfProfile.FilterDtmfProfile (txtSearch.Text, true);
					break;
		
				case 1:
					blDtmfProfile.FilterDtmfProfile (txtSearch.Text, false);
					break;
				}
            }
            
        }

  
        
        void AddTabToActionBar (int labelResourceId )
        {
            ActionBar.Tab tab = ActionBar.NewTab()
                .SetText(labelResourceId);
            tab.TabSelected += TabOnTabSelected;
            ActionBar.AddTab(tab);
        }

  
        void TabOnTabSelected (object sender, ActionBar.TabEventArgs tabEventArgs)
        {
            // The field is stored before the search box is cleared, because clearing it raises
            // TextChanged, whose handler reads tab.Position to choose the list. Example: switching
            // to tab 1 sets tab, swaps in the participant adapter, then filters the participant
            // list with empty text.
            this.tab = (ActionBar.Tab)sender;

            switch (this.tab.Position){
                case 0:
                    // A list that has not loaded yet is still null, so the adapter is replaced
                    // only once its data exists.
                    if(ModeratorDtmfProfile != null){
                        confDtmfProfileAdapter = new ConfDtmfProfileAdapter (this, ModeratorDtmfProfile);
                        listView.Adapter = confDtmfProfileAdapter;
                    }
                    break;

                case 1:
                    if(ParticipantDtmfProfile != null){
                        confDtmfProfileAdapter = new ConfDtmfProfileAdapter (this, ParticipantDtmfProfile);
                        listView.Adapter = confDtmfProfileAdapter;
                    }
                    break;
            }
            if(txtSearch != null)
                txtSearch.Text = string.Empty;
        }

        void LoadDtmf ()
        {
            // The first lambda runs the profile request and the second handles completion. A
            // positive errorMessage is a string resource id shown as an error; otherwise
            // AfterRequestGetDtmfProfile handles the result.
            StatusDialog loadHistoryScreen = new StatusDialog (this,
                () => {
                    blDtmfProfile.RequestGetDtmfProfile();
                },
                (bool networkError, int errorMessage) => {
                    if (errorMessage>0){
                        Alert.ShowError (this,GetString (errorMessage ));
                    }else{
                        blDtmfProfile.AfterRequestGetDtmfProfile();
                    }
            }, GetString (Resource.String.loading_progress)
               );

            loadHistoryScreen.Start ();
        }
        #region Custom Font
		void SetCustomFont(){
			CustomisePropertyOfControl.SetCustomiseNormalFont (txtSearch);
			CustomisePropertyOfControl.SetCustomiseNormalFont (lblInformation);
		}
		#endregion
        #region Save Bundle
        protected override void OnResume ()
        {
            base.OnResume ();
            // The process bar is resumed only when the shared pause flag is clear and a resume was
            // requested. isResumeRequired is cleared so this runs once per request.
            if(!SharedObjects.isPause && SharedObjects.isResumeRequired){
                SharedObjects.isResumeRequired = false;

                // Resumes processbar
                StatusDialog.ResumeProcessBar ();
            }
            SharedObjects.isPause = false;
        }
        protected override void OnPause ()
        {
            base.OnPause ();
            // Records the pause in the shared flag that OnResume checks.
            SharedObjects.isPause = true;
        }
        protected override void OnDestroy ()
        {
            base.OnDestroy ();
            // Clears the shared pause flag so it does not stay set after this screen is gone.
            SharedObjects.isPause = false;
            
        }
        #endregion
    }
}
