/*
 * Shows a paged, searchable list of PBX extensions, driven by a BlPbxDirectory taken from
 * SharedObjects when the activity is created. The activity registers itself with that business
 * layer as its view. The Get More and Search buttons each run a business layer call inside a
 * StatusDialog. The completion callback then either shows an error string or calls the matching
 * After method. ReloadData rebuilds the whole screen from Directory, the two count properties and
 * MoreDataAvailable, and a row click hands the chosen extension back to the business layer.
 */
namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    using System;
    using System.Collections.Generic;
    using global::Android.App;
    using global::Android.Content.PM;
    using global::Android.OS;
    using global::Android.Views;
    using global::Android.Views.InputMethods;
    using global::Android.Widget;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
    using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
    using Selvabex.Fenvetor.Mobile.Apps.Shared;
    using Selvabex.Fenvetor.PublicApi.Contracts.v11;

    [Activity(Label = "PbxDirectory", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class PbxDirectory : Activity, IViewPbxDirectory
    {
        /// <summary>
        /// List index to scroll to on the next non-empty reload; it starts at 0 and afterwards
        /// holds the last index of the list as it was at the previous reload.
        /// </summary>
        private int listViewNextSelectedItem;
        private BlPbxDirectory blPbxDirectory;
        private ListView listview;
        private TextView txtSearch;
        private TextView txtShowMsg;
        private TextView lblPbxDirectoryErrorMsg;
        private Button btngetMore;
        private Button btnSearch;
        private InputMethodManager inputMethod;
        /// <summary>
        /// List of extensions to be shown.
        /// </summary>
        public List<PbxExtension> Directory { get; set; }

        /// <summary>
        /// Are there more extensions to show either by Search or by Get More
        /// </summary>
        public bool MoreDataAvailable { get; set; }

        public bool Searching { get; set; }

        public string SearchText { get { return this.txtSearch.Text; } set { this.txtSearch.Text = value; } }

        /// <summary>
        /// Total number of extensions available on the server
        /// </summary>
        public int TotalExtensionOnServer { get; set; }

        /// <summary>
        /// Total number of extensions available in DB (for this customer and search)
        /// </summary>
        public int AvailableExtension { get; set; }

        /// <summary>
        /// Set from the tapped row in Listview_ItemClick before it is passed to the business layer.
        /// </summary>
        public PbxExtension SelectedExtension { get; set; }

        /// <summary>
        /// Show error message
        /// </summary>
        public void ShowError(string error)
        {
            Alert.ShowError(this, error);
        }

        public void ShowMessage(string message)
        {
            SelvabexDialogBox.Show(this, message);
        }

        /// <summary>
        /// Reload GUI on server response
        /// </summary>
        public void ReloadData()
        {
            // A new adapter is built over the full Directory on every reload, so rows added by Get
            // More replace the old adapter rather than being appended to it.
            this.listview.Adapter = new PbxDirectoryAdapter(this,Directory);

            if (Directory.Count > 0)
            {
                var str = this.GetString(Resource.String.PbxDirectoryDetailMsg);
                // The resource string carries the tokens AX and TX; with AvailableExtension 40 and
                // TotalExtensionOnServer 120 they become "40" and "120".
                str = str.Replace("AX", this.AvailableExtension.ToString()).Replace("TX",this.TotalExtensionOnServer.ToString());
                this.txtShowMsg.Text = str;
                this.txtShowMsg.Visibility = ViewStates.Visible;
                this.lblPbxDirectoryErrorMsg.Visibility = ViewStates.Gone;
                // Scroll first, then remember the new last index. With a first page of 20 the list
                // scrolls to 0 and 19 is stored; after Get More brings it to 40 it scrolls to 19,
                // where the newly loaded rows begin.
                this.listview.SetSelection(this.listViewNextSelectedItem);
                this.listViewNextSelectedItem = Directory.Count - 1;
            }
            else
            {
                this.lblPbxDirectoryErrorMsg.Text = this.GetString(Resource.String.NoDirectoryEntryFound);
                this.lblPbxDirectoryErrorMsg.Visibility = ViewStates.Visible;
                this.txtShowMsg.Visibility = ViewStates.Gone;
            }
            // The Get More button follows MoreDataAvailable alone, so it can still show when the
            // list is empty.
            if (this.MoreDataAvailable)
            {
                this.btngetMore.Visibility = ViewStates.Visible;
            }
            else
            {
                this.btngetMore.Visibility = ViewStates.Gone;
            }

            // CurrentFocus is null when no view has focus, and then there is no keyboard to hide.
            var focusedView = this.CurrentFocus;
            if (focusedView != null)
            {
                // ImplicitOnly asks the system to hide the keyboard only if it was not opened
                // explicitly by the user.
                this.inputMethod.HideSoftInputFromWindow(focusedView.WindowToken, HideSoftInputFlags.ImplicitOnly);
            }
        }
        /// <summary>
        /// Show/Hide View method
        /// </summary>
        /// <param name="blPbxDirectory">Object pass by the underline business layer process.</param>
        public void ShowExtensionDetailView(BlPbxDirectory blPbxDirectory)
        {
            // The business layer object is placed in the shared static slot before the detail
            // activity is started, so it is already there when that activity is created.
            SharedObjects.PbxDirectory = blPbxDirectory;
            var intent = new global::Android.Content.Intent(this, typeof(PbxDirectoryDetails));
            this.StartActivity(intent);
        }

        #region Creation
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Create your application here
            this.SetContentView(Resource.Layout.PbxDirectory);
            new CustomActionBar(this, Resource.String.PBXDirectory, Resource.Drawable.AppIcon);

            this.txtSearch = this.FindViewById<TextView>(Resource.Id.PbxDirectory_SearchTextBox);
            this.txtShowMsg = this.FindViewById<TextView>(Resource.Id.PbxDirectory_ShowMsgText);
            this.btngetMore = this.FindViewById<Button>(Resource.Id.PbxDirectory_GetMoreBtn);
            this.btnSearch = this.FindViewById<Button>(Resource.Id.pbxDirectory_SearchBtn);
            this.listview = this.FindViewById<ListView>(Resource.Id.PbxDirectory_MaListView);
            this.lblPbxDirectoryErrorMsg = this.FindViewById<TextView>(Resource.Id.Pbxdirectory_GeneralErrorMsg);
            CustomisePropertyOfControl.SetMoreGetButton(this.btngetMore);

            this.txtSearch.Hint = this.GetString(Resource.String.Search);
            this.btnSearch.Text = this.GetString(Resource.String.Search);
            this.txtShowMsg.Visibility = ViewStates.Gone;
            this.lblPbxDirectoryErrorMsg.Visibility = ViewStates.Gone;

            this.listview.ItemClick += this.Listview_ItemClick;
            this.inputMethod = (InputMethodManager)this.GetSystemService(InputMethodService);
            SetCustomFont();
            this.btngetMore.Click += this.BtngetMore_Click;
            this.btnSearch.Click += this.BtnSearch_Click;

            // The business layer is taken from the shared slot and the slot is cleared; OnCreate
            // needs it to be set, because the next line calls it directly.
            this.blPbxDirectory = SharedObjects.PbxDirectoryBl;
            SharedObjects.PbxDirectoryBl = null;
            this.blPbxDirectory.AddViewDirectory(this);

            // The first page is requested right after the view is registered, using the same path
            // as the Get More button.
            this.GetPbxDirectory();
        }

        private void BtnSearch_Click(object sender, EventArgs e)
        {
            this.SearchPbxDirectory();
        }

        private void BtngetMore_Click(object sender, EventArgs e)
        {
            this.GetPbxDirectory();
        }

        /// <summary>
        /// Runs LoadMoreExtensions as the StatusDialog's work action. In the completion callback a
        /// positive errorMessage is used as a string resource id for the alert; any other value
        /// leads to AfterLoadMoreExtensions.
        /// </summary>
        private void GetPbxDirectory()
        {
            StatusDialog retStatusDialog = new StatusDialog(this, ()=>
            {
                this.blPbxDirectory.LoadMoreExtensions();
            },
            (networkError, errorMessage)=>
            {
                if(errorMessage > 0)
                {
                    Alert.ShowError(this,this.GetString(errorMessage));
                }
                else
                {
                    this.blPbxDirectory.AfterLoadMoreExtensions();
                }
            },GetString(Resource.String.DeviceStatus_LoadingPopup_Message));
            retStatusDialog.Start();
        }

        /// <summary>
        /// Same flow as GetPbxDirectory, but with FindExtensions and AfterFindExtensions; the
        /// search text is available to others through SearchText, which reads txtSearch directly.
        /// </summary>
        private void SearchPbxDirectory()
        {
            StatusDialog retStatusDialog = new StatusDialog(this, () =>
            {
                this.blPbxDirectory.FindExtensions();
            },
            (networkError, errorMessage) =>
            {
                if (errorMessage > 0)
                {
                    Alert.ShowError(this, this.GetString(errorMessage));
                }
                else
                {
                    this.blPbxDirectory.AfterFindExtensions();
                }
            }, GetString(Resource.String.DeviceStatus_LoadingPopup_Message));
            retStatusDialog.Start();
        }

        private void Listview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // e.Position indexes Directory directly, which holds because ReloadData builds the
            // adapter over this same list.
            this.SelectedExtension = this.Directory[e.Position];
            blPbxDirectory.AskToShowExtensionDetialView(this.SelectedExtension);
        }

        private void SetCustomFont()
        {
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtSearch);
            CustomisePropertyOfControl.SetCustomiseNormalFont(txtShowMsg);
            CustomisePropertyOfControl.SetCustomiseNormalFont(btngetMore);
            CustomisePropertyOfControl.SetCustomiseNormalFont(btnSearch);
            CustomisePropertyOfControl.SetCustomiseNormalFont(lblPbxDirectoryErrorMsg);
        }

        #endregion

        protected override void OnResume()
        {
            base.OnResume();
            // The progress bar is resumed only when isResumeRequired is set and isPause is clear;
            // isPause is then cleared in every case.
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

        /// <summary>
        /// Clears the shared pause flag so a closed activity does not leave it set for the next
        /// one.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            SharedObjects.isPause = false;
        }
    }
}
