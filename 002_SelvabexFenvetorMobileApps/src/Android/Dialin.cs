/*
 * Dial-in screen for joining a conference. It is a tabbed activity: one tab lists dial-in numbers
 * with a search box, the other lets the user request a call back to a typed number. It takes its
 * BlJoinConference from SharedObjects, registers itself as the IViewJoinConference and loads the
 * number list behind a StatusDialog progress wrapper. The business layer fills Numbers,
 * NumberDescription and LocalNumber, reads SearchText, and calls back through CallToConference,
 * ShowMessage, ShowError, ReloadView and Close. Both nested fragments keep a reference to this
 * activity and use its adapter, lists and business object directly.
 */
using Android.OS;
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Android.Utility;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Text;

namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    [Activity(Label = "Dialin", ConfigurationChanges = global::Android.Content.PM.ConfigChanges.Orientation | global::Android.Content.PM.ConfigChanges.ScreenSize)]
    public class Dialin : Activity, IViewJoinConference
    {
        private BlJoinConference conferenceDetailBL = null;
        private DialinAdapter dialinAdapter = null;
        /// <summary>
        /// Numbers and NumberDescription are read by index in parallel by the adapter, so entry i
        /// of each must describe the same number.
        /// </summary>
        private List<string> numbers;
        public List<string> Numbers
        {
            get { return numbers; }
            set { numbers = value; }
        }

        private List<string> description;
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

        public string SearchText { get; set; }
        /// <summary>
        /// Set by Close and checked only when the OK button of ShowMessage is pressed, so a close
        /// request waits until the user has read the message.
        /// </summary>
        private bool doClose = false;
        protected override void OnCreate(Bundle bundle)
        {

            // The business object is taken before base.OnCreate and the shared slot is cleared. If
            // the slot was empty, the call at AddIViewJoinConference throws on null.
            conferenceDetailBL = (BlJoinConference)SharedObjects.ConferenceDetailBL;
            SharedObjects.ConferenceDetailBL = null;

            base.OnCreate(bundle);
            SetContentView(Resource.Layout.dialinview);

            new CustomActionBar(this, Resource.String.titleDialin, Resource.Drawable.back_arrow);

            ActionBar.SetDisplayShowHomeEnabled(true);
            // Tab navigation makes the two tabs added below switch fragments through
            // TabOnTabSelected.
            ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;

            conferenceDetailBL.AddIViewJoinConference(this);
            LoadNumberList();
            // The adapter keeps the list objects that numbers and description point to at this
            // moment. ReloadView redraws from those same objects, so later changes must be made on
            // them.
            dialinAdapter = new DialinAdapter(this, numbers, description);

            AddTabToActionBar(Resource.String.labelDialIn);
            AddTabToActionBar(Resource.String.labelCallMe);
            DialInFragment fragment = new DialInFragment(this);

            showFragment(fragment, Resource.String.titleDialin);
            AndroidPermission.CheckCallingPermission(this);
        }

        /// <summary>
        /// Starts an ACTION_CALL intent for the number and returns an empty string, or the
        /// exception text if building or starting the call throws. On Marshmallow or above without
        /// call permission it only requests the permission and returns empty without calling.
        /// </summary>
        public string CallToConference(string number)
        {
            string status = string.Empty;
            try
            {
                if (AndroidPermission.IsMarshmallowOrAbove())
                {
                    if (AndroidPermission.CheckCallingPermission(this))
                    {
                        // In a tel: URI a raw '#' would begin a fragment and be cut off. Escaping
                        // it keeps the digits after it, so "123#" becomes "tel:123%23".
                        number = number.Replace("#", "%23");
                        var callIntent = new global::Android.Content.Intent(global::Android.Content.Intent.ActionCall);
                        callIntent.SetData(global::Android.Net.Uri.Parse("tel:" + number));
                        this.StartActivity(callIntent);
                    }
                    else
                    {
                        AndroidPermission.RequestCallPhonePermission(this);
                    }
                }
                else
                {
                    number = number.Replace("#", "%23");
                    var callIntent = new global::Android.Content.Intent(global::Android.Content.Intent.ActionCall);
                    callIntent.SetData(global::Android.Net.Uri.Parse("tel:" + number));
                    this.StartActivity(callIntent);
                }
            }
            catch (Exception ex)
            {
                status = ex.ToString();
            }
            return status;
        }

        public void Close()
        {
            doClose = true;
        }

        public void ShowError(string error)
        {
            Alert.ShowError(this, error);
        }

        /// <summary>
        /// Redraws the dial-in list from the adapter's current list contents.
        /// </summary>
        public void ReloadView()
        {
            dialinAdapter.NotifyDataSetChanged();
        }

        public void ShowMessage(string message)
        {
            // The dialog cannot be dismissed by back or an outside touch, so the user must press
            // OK, which is where a pending Close takes effect.
            AlertDialog.Builder alert = new AlertDialog.Builder(this);
            alert.SetCancelable(false);
            alert.SetPositiveButton(Resource.String.PositiveButtonText, (object sender, DialogClickEventArgs e) =>
            {
                if (doClose)
                {
                    Finish();
                }
            })
            .SetMessage(message);
            alert.Create().Show();

        }

        /// <summary>
        /// The first lambda runs the load under the progress dialog. The second receives a string
        /// resource id: a positive id is shown as the error, and anything else lets the business
        /// layer finish with AfterLoadNumberList.
        /// </summary>
        void LoadNumberList()
        {
            StatusDialog statusDialog = new StatusDialog(this, () =>
            {
                conferenceDetailBL.LoadNumberList();
            }, (networkError, errorMessage) =>
            {
                if (errorMessage > 0)
                {
                    Alert.ShowError(this, GetString(errorMessage));
                }
                else
                {
                    conferenceDetailBL.AfterLoadNumberList();
                }
            }, GetString(Resource.String.ProgressTextConferenceDetails));
            statusDialog.Start();
        }

        /// <summary>
        /// Every tab shares one TabSelected handler, which tells the tabs apart by position.
        /// </summary>
        void AddTabToActionBar(int labelResourceId)
        {
            ActionBar.Tab tab1 = ActionBar.NewTab().SetText(labelResourceId);
            tab1.TabSelected += TabOnTabSelected;
            ActionBar.AddTab(tab1);
        }

        void TabOnTabSelected(object sender, ActionBar.TabEventArgs tabEventArgs)
        {
            var tab = ((ActionBar.Tab)sender);
            var position = tab.Position;
            // Positions follow the order of the AddTabToActionBar calls in OnCreate: 0 is dial-in
            // and 1 is call-me. Each selection builds a new fragment.
            switch (position)
            {
                case 0:
                    DialInFragment tabDialInFragment = new DialInFragment(this);
                    showFragment(tabDialInFragment, Resource.String.titleDialin);
                    break;
                case 1:
                    CallMeFragment tabCallMeFragment = new CallMeFragment(this);
                    showFragment(tabCallMeFragment, Resource.String.labelCallMe);
                    break;
                default:
                    break;
            }
        }

        void showFragment(Fragment obj, int TitleId)
        {
            var transaction = this.FragmentManager.BeginTransaction();
            // Replace removes whatever fragment is in the container, so only one tab's view exists
            // at a time.
            transaction.Replace(Resource.Id.dialin_frag_container, obj);
            transaction.Commit();
        }

        protected override void OnPause()
        {
            base.OnPause();
            // isPause is a shared static flag that OnResume consults to decide whether to resume a
            // progress bar.
            SharedObjects.isPause = true;
        }
        protected override void OnDestroy()
        {
            base.OnDestroy();
            SharedObjects.isPause = false;
        }
        protected override void OnResume()
        {
            base.OnResume();

            // The progress bar is resumed only when isPause is false on arrival and
            // isResumeRequired is set. Because OnPause sets isPause, an ordinary pause-resume
            // cycle of this activity skips this branch. isPause is cleared afterwards either way.
            if (!SharedObjects.isPause && SharedObjects.isResumeRequired)
            {
                SharedObjects.isResumeRequired = false;
                StatusDialog.ResumeProcessBar();
            }
            SharedObjects.isPause = false;
        }

        internal class DialInFragment : Fragment
        {
            private ListView DialinListView;
            private EditText searchText;
            private Dialin obj;

            public DialInFragment(Dialin obj)
            {
                this.obj = obj;
            }
            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View v = inflater.Inflate(Resource.Layout.dialintabview, null);
                DialinListView = v.FindViewById<ListView>(Resource.Id.DialInListView);
                searchText = v.FindViewById<EditText>(Resource.Id.Searchtext);
                searchText.Hint = GetString(Resource.String.DialInSearchTextHint);
                v.FindViewById<TextView>(Resource.Id.DialInTextView).Text = GetString(Resource.String.HelperTextPlusNumberOfParticipant);
                SetCustomFont();

                // Uses the activity's adapter, so ReloadView on the activity refreshes this list.
                DialinListView.Adapter = obj.dialinAdapter;
                DialinListView.ItemClick += OnListItemClick;
                searchText.TextChanged += SearchText_TextChanged;
                return v;
            }

            /// <summary>
            /// Each text change stores the search text where the business layer can read it through
            /// SearchText, then asks it to filter.
            /// </summary>
            void SearchText_TextChanged(object sender, TextChangedEventArgs e)
            {
                obj.SearchText = searchText.Text;
                obj.conferenceDetailBL.AskToFilterLogs();
            }

            void OnListItemClick(object sender, ListView.ItemClickEventArgs e)
            {
                // The clicked position indexes the same numbers list that the adapter shows;
                // appending "" turns a null entry into an empty string.
                obj.conferenceDetailBL.AskToJoinConference(obj.numbers[e.Position] + "");
            }
            private void SetCustomFont()
            {
                CustomisePropertyOfControl.SetCustomiseNormalFont(searchText);
            }
        }

        internal class CallMeFragment : Fragment
        {
            private Dialin obj;
            private Button btnCallMeOnNumber;
            private EditText txtCallMeNumber;

            public CallMeFragment(Dialin obj)
            {
                this.obj = obj;
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View v = inflater.Inflate(Resource.Layout.callmetabview, null);

                txtCallMeNumber = v.FindViewById<EditText>(Resource.Id.txtCallMeNumber);
                btnCallMeOnNumber = v.FindViewById<Button>(Resource.Id.btnCallMeOnNumber);
                v.FindViewById<TextView>(Resource.Id.lblHelpCallMe).Text = GetString(Resource.String.HelperTextEnterPhoneNumber);
                txtCallMeNumber.Hint = GetString(Resource.String.textPhoneNumber);
                CustomisePropertyOfControl.SetGeneralPurposeButton(btnCallMeOnNumber);
                SetCustomFont();

                // Pre-fills the field with the local number the business layer supplied, unless
                // that number is empty.
                if (obj.localNumber != string.Empty)
                {
                    txtCallMeNumber.Text = obj.localNumber;
                }

                btnCallMeOnNumber.Click += BtnCallMeOnNumber_Click;

                return v;
            }

            private void BtnCallMeOnNumber_Click(object sender, EventArgs e)
            {
                // Stored before AskToCallMe so the business layer reads the typed number through
                // LocalNumber. It also pre-fills the field the next time this tab is built.
                obj.localNumber = txtCallMeNumber.Text;
                StatusDialog statusDialog = new StatusDialog(this.Activity, () =>
                {
                    obj.conferenceDetailBL.AskToCallMe();
                }, (networkError, errorMessage) =>
                {
                    // A positive value is a string resource id for the error; otherwise
                    // AfterCallMe completes the request.
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this.Activity, GetString(errorMessage));
                    }
                    else
                    {
                        obj.conferenceDetailBL.AfterCallMe();
                    }
                }, GetString(Resource.String.ProgressTextConferenceDetails));
                statusDialog.Start();
            }
            private void SetCustomFont()
            {
                CustomisePropertyOfControl.SetCustomiseNormalFont(txtCallMeNumber);
                CustomisePropertyOfControl.SetCustomiseNormalFont(btnCallMeOnNumber);
            }
        }
    }
}
