/*
 * Shows conference DTMF key bindings in a searchable list, with Moderator and Participant tabs
 * unless ForParticipantOnly is set. OnCreate takes the BlDtmfProfile from SharedObjects, registers
 * this activity as its view, builds the tabs and starts LoadDtmf. After loading or filtering, the
 * business object fills the two binding lists and calls ReloadData, which binds the list for the
 * current tab. Typing in the search box asks the business object to filter the list of the current
 * tab. A new ConfDtmfProfileAdapter is created for each rebind instead of updating the old one.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Android.Graphics.Drawables;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    [Activity(Label = "ConfDtmfProfile", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class ConfDtmfProfile : Activity, IViewDtmfProfile
    {
        private CustomActionBar customActionBar;
        private TextView txtSearch;
        private TextView lblInformation;
        private ListView listView;
        /// <summary>
        /// The currently selected action bar tab, set by TabOnTabSelected; ReloadData and the
        /// search handler read its Position (0 = moderator, 1 = participant).
        /// </summary>
        private ActionBar.Tab tab;
        private BlDtmfProfile blDtmfProfile;
        private ConfDtmfProfileAdapter confDtmfProfileAdapter;

        /// <summary>
        /// When true, no tabs are created and only ParticipantDtmfProfile is shown and filtered.
        /// </summary>
        public bool ForParticipantOnly { get; set; }

        public List<ConferenceDtmfBinding> ModeratorDtmfProfile { get; set; }

        public List<ConferenceDtmfBinding> ParticipantDtmfProfile { get; set; }

        /// <summary>
        /// Rebinds the list from the profile list that matches the mode and tab.
        /// </summary>
        public void ReloadData()
        {
            if (ForParticipantOnly)
            {
                confDtmfProfileAdapter = new ConfDtmfProfileAdapter(this, ParticipantDtmfProfile);
                listView.Adapter = confDtmfProfileAdapter;
            }
            else
            {
                switch (tab.Position)
                {
                    case 0://Moderator
                        confDtmfProfileAdapter = new ConfDtmfProfileAdapter(this, ModeratorDtmfProfile);
                        listView.Adapter = confDtmfProfileAdapter;
                        break;
                    case 1: //Participant
                        confDtmfProfileAdapter = new ConfDtmfProfileAdapter(this, ParticipantDtmfProfile);
                        listView.Adapter = confDtmfProfileAdapter;
                        break;
                }

            }

            // Shows the information label only when the bound list is empty.
            if (confDtmfProfileAdapter.Count > 0)
            {
                lblInformation.Visibility = ViewStates.Gone;
            }
            else
            {
                lblInformation.Visibility = ViewStates.Visible;
            }
        }

        public void ShowError(string error)
        {
            SelvabexDialogBox.Show(this, error);
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            SetContentView(Resource.Layout.ConfDtmfProfile);

            customActionBar = new CustomActionBar(this, 
                Resource.String.DtmfProfiles, 
                Resource.Drawable.KingTreeBackground, 
                null, 
                0, 
                null);

            txtSearch = FindViewById<TextView>(Resource.Id.txtSearch);
            lblInformation = FindViewById<TextView>(Resource.Id.lblInformation);
            listView = FindViewById<ListView>(Resource.Id.listView);
           
            txtSearch.Hint = GetString(Resource.String.SearchCritera);
            txtSearch.TextChanged += TxtSearch_TextChanged;

            // Taken and then cleared from the shared slot, so the business object is handed to
            // only this activity instance.
            blDtmfProfile = (BlDtmfProfile)SharedObjects.DtmfProfileBl;
            SharedObjects.DtmfProfileBl = null;
            blDtmfProfile.AddView(this);

            // Read after AddView, so a value set while the view is registered decides whether tabs
            // are built.
            if (!ForParticipantOnly)
            {
                ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
                // Adding the first tab selects it, which runs TabOnTabSelected and sets the tab
                // field before LoadDtmf finishes.
                AddTabToActionBar(Resource.String.Moderator);
                AddTabToActionBar(Resource.String.Participant);
            }

            LoadDtmf();
        }

        /// <summary>
        /// Re-filters on every text change; the bool passed to FilterDtmfProfile is true for the
        /// moderator list and false for the participant list.
        /// </summary>
        private void TxtSearch_TextChanged(object sender, global::Android.Text.TextChangedEventArgs e)
        {
            if (ForParticipantOnly)
            {
                blDtmfProfile.FilterDtmfProfile(txtSearch.Text, false);
            }
            else
            {
                switch (tab.Position)
                {
                    case 0://Moderator
                        blDtmfProfile.FilterDtmfProfile(txtSearch.Text, true);
                        break;
                    case 1: //Participant
                        blDtmfProfile.FilterDtmfProfile(txtSearch.Text, false);
                        break;
                }
            }
        }

        private void AddTabToActionBar(int labelResourceId)
        {
            // This local shadows the tab field; the field is assigned only when a tab is selected.
            var tab = ActionBar.NewTab().SetText(labelResourceId);
            tab.TabSelected += TabOnTabSelected;
            ActionBar.AddTab(tab);
        }

        private void TabOnTabSelected(object sender, ActionBar.TabEventArgs tabEventArgs)
        {
            // Remembers the selected tab so later reloads and searches use the same list.
            tab = (ActionBar.Tab)sender;
            switch (tab.Position)
            {
                case 0://Moderator
                    // The lists are null until the first load completes, so the list is only
                    // rebound when data already exists.
                    if (ModeratorDtmfProfile != null)
                    {
                        confDtmfProfileAdapter = new ConfDtmfProfileAdapter(this, ModeratorDtmfProfile);
                        listView.Adapter = confDtmfProfileAdapter;
                    }
                    break;
                case 1: //Participant
                    if (ParticipantDtmfProfile != null)
                    {
                        confDtmfProfileAdapter = new ConfDtmfProfileAdapter(this, ParticipantDtmfProfile);
                        listView.Adapter = confDtmfProfileAdapter;
                    }
                    break;
            }
            // Clearing the search raises TextChanged, so the filter is re-run with empty text for
            // the newly selected tab.
            if (txtSearch != null)
            {
                txtSearch.Text = string.Empty;
            }
        }

        private void LoadDtmf()
        {
            // Requests the profiles under a progress dialog; on success AfterRequestGetDtmfProfile
            // processes the result, and a positive errorMessage is a string resource id to show.
            new StatusDialog(this, () => blDtmfProfile.RequestGetDtmfProfile(), (networkError, errorMessage) =>
            {
                if (errorMessage > 0)
                {
                    Alert.ShowError(this, GetString(errorMessage));
                }
                else
                {
                    blDtmfProfile.AfterRequestGetDtmfProfile();
                }
            }, GetString(Resource.String.Progress_List_Dtmfprofile)).Start();
        }

        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtSearch);
            CustomisePropertyOfControl.SetCustomiseNormalFont(lblInformation);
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


    /// <summary>
    /// Binds ConferenceDtmfBinding items to rows showing the action description and the key digits.
    /// </summary>
    class ConfDtmfProfileAdapter : BaseAdapter<ConferenceDtmfBinding>
    {
        Activity context;
        List<ConferenceDtmfBinding> conferenceDtmfBinding;

        private bool isMenuOpen = true;

        public ConfDtmfProfileAdapter(Activity context, List<ConferenceDtmfBinding> conferenceDtmfBinding)
        {
            this.context            = context;
            // Keeps the list reference that was passed in; Count and the indexer read that list on
            // every call.
            this.conferenceDtmfBinding = conferenceDtmfBinding;
        }

        public override int Count
        {
            get { return conferenceDtmfBinding.Count; }
        }

        public override ConferenceDtmfBinding this[int position]
        {
            get { return conferenceDtmfBinding[position]; }
        }

        /// <summary>
        /// Row ids are the positions, so ids change when the list is rebuilt.
        /// </summary>
        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            ConferenceDtmfBinding conferenceDtmfBinding = this.conferenceDtmfBinding[position];
            View view = convertView;
            // Reuses convertView when Android offers one and inflates a new row otherwise; either
            // way both texts are set again, because a reused row holds another item's values.
            if (view == null) view = context.LayoutInflater.Inflate(Resource.Layout.ConfDtmfProfileListviewItem, null);
            view.FindViewById<TextView>(Resource.Id.txtAction).Text = Utility.GetConfDtmfActionDescription(conferenceDtmfBinding.Action);
            view.FindViewById<TextView>(Resource.Id.txtKey).Text   = conferenceDtmfBinding.Digits;
            // The font is applied on every bind, so reused rows keep the custom font as well.
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtAction));
            CustomisePropertyOfControl.SetCustomiseNormalFont(view.FindViewById<TextView>(Resource.Id.txtKey));            
            return view;
        }

        private void OpenMenu_DismissEvent(object sender, PopupMenu.DismissEventArgs e)
        {
            isMenuOpen = true;
        }
    }
}
