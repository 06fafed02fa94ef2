/*
 * Hosts the join-conference screen with two tabs: a filterable list of dial-in numbers that places
 * a phone call when tapped, and a call-me form that asks for a call back to a number the user
 * enters. The activity takes its BlJoinConference from SharedObjects and registers itself as that
 * BL's IViewJoinConference view. The interface members are the contract with the BL: properties
 * hold the numbers, their descriptions, the local number and the filter text, and methods let the
 * BL dial, reload, show messages and close. Both nested fragments reach into the activity's
 * private fields (dialinAdapter, numbers, localNumber, conferenceDetailBL), so the activity has to
 * be set up before a fragment view is created.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Views;
using Android.Net;
using Android.Text;
using Android.Content.PM;
using Android.Support.V4.Content;
using Uri = Android.Net.Uri;

using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Android.Util;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    [Activity(Label = "Dialin")]
    public class Dialin : Activity, IViewJoinConference
    {
        #region Class Variables....

        /// <summary>
        /// Taken once in OnCreate; every load, filter, join and call-me request goes through this
        /// object.
        /// </summary>
        BlJoinConference conferenceDetailBL;
        #endregion

        #region IViewJoinConference Implementaion....

        /// <summary>
        /// Wraps the list objects that numbers and description hold when it is built. If Numbers or
        /// NumberDescription is later given a different list, the adapter stays on the old one. If
        /// only the contents of those lists change, ReloadView redraws the rows.
        /// </summary>
        private DialinAdapter dialinAdapter;
        private List<string> numbers;
        private List<string> description;

        public List<string> Numbers
        {
            get { return numbers; }
            set { numbers = value; }
        }

        public List<string> NumberDescription
        {
            get { return description; }
            set { description = value; }
        }

        private string localNumber;
        public string LocalNumber
        {
            get { return localNumber; }
            set { localNumber = value; }
        }

        /// <summary>
        /// Written by DialInFragment before it calls AskToFilterLogs, which takes no argument, so
        /// the BL can read the filter through the view.
        /// </summary>
        public string SearchText { get; set; }

        #endregion

        #region Activity Life-Cycle....

        protected override void OnCreate(Bundle bundle)
        {
            //Get the BL object from the Share object and Make the Share Object of BL to null.
            conferenceDetailBL = (BlJoinConference)SharedObjects.ConferenceDetailBL;
            SharedObjects.ConferenceDetailBL = null;

            base.OnCreate(bundle);

            // The shared slot is cleared just above, so a later OnCreate for the same flow finds
            // null and closes at once because it has nothing to show.
            if (conferenceDetailBL == null)
            {
                Finish();
                return;
            }

            //Set Layout on the View
            
            SetContentView(Resource.Layout.Activity_Main);

            //Set the ViewName on the ActionBar
            CustomActionBar cusActionBar = new CustomActionBar(
                    this,
                    Resource.String.DialTitle,
                    Resource.Drawable.btn_left_arrow,
                    null  
                );

            // Tab navigation is switched on before AddTabToActionBar adds the tabs.
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
            
            //Add View to BL
            conferenceDetailBL.AddIViewJoinConference(this);

            //Get the Information about Number with description from BL        
            LoadNumberList();

            // Rows pair numbers[i] with description[i], so both lists must line up index by index.
            dialinAdapter = new DialinAdapter(this, this.numbers, description);
            
            // The order of these two calls fixes the tab positions that TabOnTabSelected switches
            // on: 0 is dial-in, 1 is call-me.
            AddTabToActionBar(Resource.String.DialIn);
            AddTabToActionBar(Resource.String.CallMe);
            DialInFragment fragment = new DialInFragment(this);
            showFragment(fragment, Resource.String.DialTitle);

            // The result is not used here; CallToConference checks the permission again before
            // each call.
            AndroidPermission.CheckCallingPermission(this);
        }

        void CusActionBar_backButtonImage_Click(object sender, EventArgs e)
        {
            Finish();
        }

        /// <summary>
        /// isPause and isResumeRequired are static flags shared with other screens. The pending
        /// progress bar is resumed only when isResumeRequired is set and isPause is false. After
        /// this activity's own pause, isPause is true, so nothing is resumed, and the flag is then
        /// cleared for the next cycle.
        /// </summary>
        protected override void OnResume()
        {
            base.OnResume();
            if (!SharedObjects.isPause &&
                SharedObjects.isResumeRequired)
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
            // Resets the shared pause flag so the next screen's OnResume is not taken as a return
            // from pause.
            SharedObjects.isPause = false;
        }

        #endregion

        #region IViewJoinConference Impelement Methods
        /// <summary>
        /// Returns an empty string when the call is started or when permission is requested
        /// instead, and returns the exception text if anything throws, so a non-empty result means
        /// failure. On Marshmallow and above, the number is dialed only if the permission is
        /// already granted; otherwise a permission request is shown and nothing is dialed.
        /// </summary>
        public string CallToConference(string number)
        {
            try
            {
                if (AndroidPermission.IsMarshmallowOrAbove())
                {
                    if (AndroidPermission.CheckCallingPermission(this))
                    {
                        // A raw '#' in a tel: URI would start the fragment part and cut off the
                        // rest of the number, so it is percent-encoded: for example, 1234#56
                        // becomes 1234%2356.
                        number = number.Replace("#", Uri.Encode("#"));
                        Intent callIntent = new Intent(Intent.ActionCall);
                        callIntent.SetData(Uri.Parse("tel:" + number));
                        StartActivity(callIntent);
                    }
                    else
                    {
                        AndroidPermission.RequestCallPhonePermission(this);
                    }
                    return string.Empty;
                }
                else
                {
                    number = number.Replace("#", Uri.Encode("#"));
                    Intent callIntent = new Intent(Intent.ActionCall);
                    callIntent.SetData(Uri.Parse("tel:" + number));
                    StartActivity(callIntent);
                    return string.Empty;
                }
            }
            catch(Exception ex)
            {
                return ex.ToString();
            }
        }
        
        /// <summary>
        /// Close only sets this flag. The activity finishes when the user taps OK on a later
        /// ShowMessage dialog.
        /// </summary>
        bool doClose = false;
        public void Close()
        {
            doClose = true;
        }

        public void ShowError(string error)
        {
            Alert.ShowError(this, error);
        }

        public void ReloadView()
        {
            dialinAdapter.NotifyDataSetChanged();
        }

        public void ShowMessage(string message)
        {         
            AlertDialog.Builder builder = new AlertDialog.Builder(this);
            // Back presses and outside taps cannot dismiss the dialog, so the doClose check on OK
            // is always reached.
            builder.SetCancelable(false);
            builder.SetPositiveButton(Resources.GetString(Resource.String.Ok), 
                        delegate { if (doClose) { Finish(); } });
            
            builder.SetMessage(message);
            
            builder.Create().Show();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The BL's LoadNumberList runs as the StatusDialog task. A positive errorMessage is used
        /// as a string resource id for the error alert; otherwise AfterLoadNumberList runs.
        /// </summary>
        private void LoadNumberList()
        {
            //Load the number with description from BL
            StatusDialog myStatusDialog = new StatusDialog(
                    this,
                    new TaskFunction(delegate
                    {
                        conferenceDetailBL.LoadNumberList();
                    }),
                    new ReturnFunction(
                        delegate(bool networkError, int errorMessage)
                        {
                            if (errorMessage > 0)
                            {
                                Alert.ShowError(this, GetString(errorMessage));
                            }
                            else
                            {
                                conferenceDetailBL.AfterLoadNumberList();
                            }
                        }
                    ),
                    GetString(Resource.String.ProcessBarText)
                );

            myStatusDialog.Start();
        }

        /// <summary>
        /// Every tab gets the same handler, and tabs take positions in the order they are added.
        /// </summary>
        private void AddTabToActionBar(int labelResourceId)
        {
            var tab = ActionBar.NewTab()
                .SetText(labelResourceId);

            tab.TabSelected += TabOnTabSelected;
            ActionBar.AddTab(tab);          
            
        }

        /// <summary>
        /// A new fragment is built on each selection, so state such as typed search text is lost
        /// when switching tabs. Positions other than 0 and 1 do nothing.
        /// </summary>
        private void TabOnTabSelected(object sender, ActionBar.TabEventArgs tabEventArgs)
        {
            var tab = (ActionBar.Tab)sender;
            int index = tab.Position;

            switch (index)
            {
                case 0:
                    DialInFragment fragment = new DialInFragment(this);
                    showFragment(fragment, Resource.String.DialTitle);
                    break;
                case 1:
                    CallMeFragment callMeFragment = new CallMeFragment(this);
                    showFragment(callMeFragment, Resource.String.CallMe);
                    break;
            }
            
        }

        /// <summary>
        /// Replaces whatever is in the tabFragment container with obj and commits the transaction.
        /// </summary>
        void showFragment(Fragment obj, int TitleId)
        {          
            var transaction = FragmentManager.BeginTransaction();
            transaction.Replace(Resource.Id.tabFragment, obj);           
            transaction.Commit();
        }
        #endregion

        #region DialInFragment....
        /// <summary>
        /// Dial-in tab: shows the activity's number list, passes filter text to the BL and asks it
        /// to join with the tapped number.
        /// </summary>
        internal class DialInFragment : Fragment
        {
            private ListView DialinListView;
            private EditText searchText;
            Dialin obj;

            public DialInFragment()
            {
            }

            public DialInFragment(Dialin obj)
            {
                this.obj = obj;
                
            }
            
            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                if (obj == null)
                {
                    // Falls back to the host activity when the fragment was built without one; the
                    // host must then be a Dialin.
                    obj = Activity as Dialin;
                }
                var view = inflater.Inflate(Resource.Layout.DialIn, null);
                DialinListView = view.FindViewById<ListView>(Resource.Id.dialinListView);
                searchText = view.FindViewById<EditText>(Resource.Id.etFilter);
                // Uses the activity's own adapter, so ReloadView's NotifyDataSetChanged redraws
                // this list.
                DialinListView.Adapter = obj.dialinAdapter;
                DialinListView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnListItemClick);
                searchText.TextChanged += new EventHandler<TextChangedEventArgs>(SearchText_TextChanged);
                return view;
            }

            private void SearchText_TextChanged(object sender, TextChangedEventArgs e)
            {
               obj.SearchText = searchText.Text;
               obj.conferenceDetailBL.AskToFilterLogs();
            }

            void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {               
                // e.Position indexes numbers directly, which matches the shown rows only while the
                // adapter still wraps that same list.
                obj.conferenceDetailBL.AskToJoinConference(obj.numbers[e.Position].ToString());
            }

            void SetCustomFont()
            {
                CustomisePropertyOfControl.SetCustomiseNormalFont(searchText);
            }
        }
        #endregion

        #region CalMeFragment....
        /// <summary>
        /// Call-me tab: takes a phone number and asks the BL to place a call to it.
        /// </summary>
        internal class CallMeFragment : Fragment
        {
            private Dialin obj;
            private Button btnCallMeOnNumber;
            private EditText txtCallMeNumber;

            public CallMeFragment()
            {
            }

            public CallMeFragment(Dialin obj)
            {
                this.obj = obj;
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                if (obj == null)
                {
                    obj = Activity as Dialin;
                }
                var view = inflater.Inflate(Resource.Layout.CallMe, null);
                txtCallMeNumber = view.FindViewById<EditText>(Resource.Id.txtCallMeNumber);
                btnCallMeOnNumber = view.FindViewById<Button>(Resource.Id.btnCallMeOnNumber);
                SetCustomFont();
                
                // Prefills the box with the activity's local number unless it is empty; a null
                // localNumber is not equal to string.Empty and is also assigned.
                if (obj.localNumber != string.Empty)
                {
                    txtCallMeNumber.Text = obj.localNumber;
                }

                btnCallMeOnNumber.Click+=new EventHandler(btnCallMeOnNumber_Click);

                return view;
            }

            void SetCustomFont()
            {
                CustomisePropertyOfControl.SetCustomiseNormalFont(txtCallMeNumber);
                CustomisePropertyOfControl.SetCustomiseNormalFont(btnCallMeOnNumber);
            }


            void btnCallMeOnNumber_Click(object sender, EventArgs e)
            {
                // AskToCallMe takes no argument, so the typed number is stored on the activity
                // first for the BL to read through LocalNumber.
                obj.localNumber = txtCallMeNumber.Text;

                // The call-me request runs as the StatusDialog task; a positive errorMessage is
                // shown as a string resource, and otherwise AfterCallMe runs.
                StatusDialog myStatusDialog = new StatusDialog(
                    Activity,
                    new TaskFunction(delegate
                    {
                        obj.conferenceDetailBL.AskToCallMe();
                    }),
                    new ReturnFunction(
                        delegate(bool networkError, int errorMessage)
                        {
                            if (errorMessage > 0)
                            {
                                Alert.ShowError(Activity, GetString(errorMessage));
                            }
                            else
                            {
                                obj.conferenceDetailBL.AfterCallMe();
                            }
                        }
                    ),
                    GetString(Resource.String.ProcessBarText)
                );

                myStatusDialog.Start();
            }
        }
        #endregion
    }
}
