/*
 * Android launcher screen for a conferencing and phone-system client: it hosts a side navigation
 * drawer and swaps tile-grid fragments into one content frame. The business object
 * BlConferenceDashboard drives the screen through the IViewDashboard callbacks. SetServices
 * decides which drawer entries exist, and ShowConferenceList or ShowUpcomingEvent pick the first
 * fragment to show. Each tile fetches a business-layer object from the shared dashboard object,
 * parks it in the static SharedObjects holder and starts the matching activity, which gets nothing
 * else through the Intent. OnCreate must finish building the drawer and list views before it
 * creates dashboardBL, because the business layer's callbacks write into those views.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Android.AppSpecific;


namespace Selvabex.Fenvetor.Mobile.Apps.Android
{
    /// <summary>
    /// MainLauncher makes this the app's entry activity. Declaring Orientation and ScreenSize
    /// changes stops Android from recreating the activity on rotation, so the fields and the
    /// current fragment survive, and OnCreate also pins the orientation to Nosensor.
    /// </summary>
    [Activity(MainLauncher = true, ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
    public class MainDashboard : Activity, IViewDashboard
    {
        /// <summary>
        /// Ties the drawer to the action bar icon. It is synced in OnPostCreate and consulted first
        /// in OnOptionsItemSelected.
        /// </summary>
        private ActionBarDrawerToggle mDrawerToggle;
        private DrawerLayout dra;
        /// <summary>
        /// Backing list shared with menuAdapter. CreateMenu clears and refills this same instance,
        /// which is why it has to call NotifyDataSetChanged afterwards.
        /// </summary>
        private List<MainMenu> menuList;
        /// <summary>
        /// These service flags are written only by SetServices and read by CreateMenu and
        /// ShowConferenceDashboard.
        /// </summary>
        private bool isPbxAllow;
        private bool isAnonymousUser;
        private bool isConferenceRecordingDisAllowed;
        private MenuAdapter menuAdapter;
        private ListView menuListView;
        private TextView customeTitleBar;
        private CustomActionBar cusActionBar;
        /// <summary>
        /// Counts back presses since the last OnResume, which resets it to 0. OnBackPressed uses
        /// the count to require a second press before leaving.
        /// </summary>
        private int NumberOfTimeBackButtonClick;
        private List<ConferenceInfo> conferences;
        /// <summary>
        /// Unlike the other flags this one starts true. For anonymous users SetServices leaves it
        /// untouched, but CreateMenu does not read it on the anonymous branch.
        /// </summary>
        bool isConferencingAllow = true;
        /// <summary>
        /// Created once in OnCreate and handed to every fragment, so all tiles talk to the same
        /// business object.
        /// </summary>
        private BlConferenceDashboard dashboardBL;

        # region IViewDashboard

        /// <summary>
        /// The business object is passed through the static SharedObjects slot rather than the
        /// Intent, and the slot has to be set before StartActivity.
        /// </summary>
        public void ShowEditRecurringConferenceView(BlRecurringConferenceEdit blRecurringConferenceEdit)
        {
            SharedObjects.RecurringConference = blRecurringConferenceEdit;
            Intent intent = new Intent(this, typeof(RecurringConferenceEdit));
            StartActivity(intent);
        }

        /// <summary>
        /// Because the dialog is not cancelable, only OK dismisses it. The business layer continues
        /// with AfterPBXUserLoging only after the user acknowledges the message.
        /// </summary>
        public void ShowPBXUserMessage(string message)
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(this);
            dialog.SetCancelable(false);
            dialog.SetPositiveButton(GetString(Resource.String.alertDialogOk), (c, e) =>
            {
                dashboardBL.AfterPBXUserLoging();
            });

            dialog.SetMessage(message);
            dialog.Create().Show();
        }
        /// <summary>
        /// This and the other members whose body is only a throw are views this activity does not
        /// present. Calling any of them raises NotSupportedException.
        /// </summary>
        public void ShowDialoutView(BlDialout blDialout)
        {
            throw new NotSupportedException();
        }
        public bool UpdateCalenderInvite(string inviteTitleLast, DateTime conferenceLastScheduleDate, bool RlConference,
                                     string newTitle, string conferenceLastPPin, string conferenceCurrentPPin)
        {
            throw new NotSupportedException();
        }
        public void ShowChangePassword(BlChangeUserPassword objChangePassword)
        {
            throw new NotSupportedException();
        }
        public bool DeleteCalenderInvite(DateTime InviteDate, string inviteTitleLast)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Plain storage that the business layer can write and read back. It has no side effects on
        /// the UI.
        /// </summary>
        public List<ConferenceInfo> Conferences
        {
            get
            {
                return conferences;
            }

            set
            {
                conferences = value;
            }
        }
        public void ShowInviteView(Blinvite inviteBl)
        {
            throw new NotSupportedException();
        }
        public void ShowEditScheduleView(BlScheduleEditConference editScheduleBl)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// Messages from the business layer appear as a long toast.
        /// </summary>
        public void ShowMessage(string message)
        {
            Toast.MakeText(this, message, ToastLength.Long).Show();
        }
        public void ShowJoinConferenceView(BlJoinConference blJoinConference)
        {
            throw new NotSupportedException();
        }
        public void ReloadConferenceList()
        {
        }
        public void ShowConferenceLogsView(BlConferenceLog blConferenceLogs)
        {
            throw new NotSupportedException();
        }
        public void ShowConferenceRecordingLogsView(BlConferenceRecordingLog blConferenceRecordingLog)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// For an anonymous user only isAnonymousUser is set, and the conferencing and PBX flags
        /// keep their current values. The recording flag is applied in every case. Example:
        /// anonymousUser false, conferencingAllowed true, pbxAllowed false gives a drawer of
        /// Upcoming Event, Conference Dashboard and User Settings. This relies on menuListView
        /// already being assigned in OnCreate.
        /// </summary>
        public void SetServices(bool conferencingRecordingDisallowed, bool conferencingAllowed, bool pbxAllowed, bool anonymousUser)
        {
            if (anonymousUser)
            {
                isAnonymousUser = anonymousUser;
            }
            else
            {
                isConferencingAllow = conferencingAllowed;
                isPbxAllow = pbxAllowed;
            }
            isConferenceRecordingDisAllowed = conferencingRecordingDisallowed;

            // A fresh list and adapter are created on every call, so repeated calls replace the
            // drawer contents rather than append to them.
            menuList = new List<MainMenu>();
            menuAdapter = new MenuAdapter(this, menuList);
            menuListView.Adapter = menuAdapter;
            CreateMenu();
        }
        public void ShowPbxCallLogView(BlPbxCallLog blPbxCallLog)
        {
            throw new NotSupportedException();
        }
        public void ShowPbxCallRecordingLogView(BlPbxCallRecordingLog blPbxCallRecordingLog)
        {
            throw new NotSupportedException();
        }
        public void ShowPbxVoiceMailLogView(BlPbxVoiceMailLog blPbxVoiceMailLog)
        {
            throw new NotSupportedException();
        }
        public void ShowUserSipDetail(BlUserSipDetail blUserSipDetail)
        {
            throw new NotSupportedException();
        }
        public void ShowUserAcdView(BlUserAcd blUserAcd)
        {
            throw new NotSupportedException();
        }
        public void ShowUserPbxPreferenceView(BlUserPbxPreferences blUserPbxPreferences)
        {
            throw new NotSupportedException();
        }
        public void ShowPbxDirectoryView(BlPbxDirectory blPbxDirectory)
        {
            throw new NotSupportedException();
        }
        public void ShowConferenceDetailView(BlConferenceDetail conferenceDetailBL)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Replaces the content frame with the conference tile grid and updates the title.
        /// </summary>
        public void ShowConferenceList()
        {
            ShowConferenceDashboard();
        }

        /// <summary>
        /// Finish removes the dashboard from the back stack, so pressing back on the login screen
        /// does not return here.
        /// </summary>
        public void ShowLoginView()
        {
            Intent intent = new Intent(this, typeof(MainActivity));
            StartActivity(intent);
            Finish();
        }

        private void LoginComplite(EnUser user)
        {
            dashboardBL.LogedIn(user);
        }


        /// <summary>
        /// The extras hide the delete button and request saving, which matches what tile 1 of the
        /// conference grid sends.
        /// </summary>
        public void ShowSchedleConferenceView(BlScheduleEditConference scheduleBl)
        {
            SharedObjects.EditScheduleBl = scheduleBl;
            Intent intent = new Intent(this, typeof(AddEditConferences));
            intent.PutExtra("ShowDeleteButton", false);
            intent.PutExtra("SaveConference", true);
            StartActivity(intent);
        }
        public void ShowAudioProfileDashboard(BlAudioProfileDashboard blAudioProfileDashboard)
        {
            throw new NotSupportedException();
        }
        public void ShowPreferenceView(BlUserPreferences blPreferences)
        {
            throw new NotSupportedException();
        }
        public void ShowUserContactsGroupView(BlUserContactsGroups blUserContactsGroups, BlUserContact blUserContact)
        {
            throw new NotSupportedException();
        }
        /// <summary>
        /// The argument is not used; the participant grid is shown instead. Its Upcoming Event tile
        /// later fetches its own object through GetBlUpcomingEvent.
        /// </summary>
        public void ShowUpcomingEvent(BlUpcomingEvent blUpcomingEvent)
        {
            ShowParticipantDashboard();
        }
        public void ShowAudioConsoleView(BlAudioConsole blAudioConsole)
        {
            throw new NotSupportedException();
        }
        public void ShowDtmfProfileView(BlDtmfProfile blDtmfProfile)
        {
            throw new NotSupportedException();
        }
        #endregion
        #region AppSpecific
        /// <summary>
        /// The order matters: layout, views, drawer toggle and handlers come first. The business
        /// object and InitialiszeDashboard come last, because callbacks such as SetServices touch
        /// menuListView and menuAdapter.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Set our view from the "main" layout resource
            SetContentView(Resource.Layout.Main);
            // Fixes the orientation so the device sensor does not rotate the screen.
            RequestedOrientation = ScreenOrientation.Nosensor;
            // Starts with an empty title and menu text. showFragment fills the title each time a
            // grid is shown.
            cusActionBar = new CustomActionBar(this, Resource.Drawable.appicon, string.Empty, string.Empty);

            dra = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            menuListView = FindViewById<ListView>(Resource.Id.left_drawer);

            // The same string resource is passed for both the open and the close description.
            mDrawerToggle = new ActionBarDrawerToggle(this, dra, Resource.Drawable.appicon, Resource.String.drawer_open, Resource.String.drawer_open);
            dra.SetDrawerListener(mDrawerToggle);

            // The custom bar's back image acts as the drawer toggle, see BackButtonImage_Click.
            cusActionBar.backButtonImage.Click += BackButtonImage_Click;
            menuListView.ItemClick += OnListItemClick;
            dashboardBL = new BlConferenceDashboard(this);
            InitialiszeDashboard();
        }

        /// <summary>
        /// There are two entry paths. With no user waiting in SharedObjects.Users, Initialize runs
        /// behind a StatusDialog showing the checking-connection message, and AfterInitialize
        /// follows. Otherwise the waiting user goes straight to LogedIn.
        /// </summary>
        private void InitialiszeDashboard()
        {
            if (SharedObjects.Users == null)
            {
                StatusDialog proceesBar = new StatusDialog(this, () =>
                {
                    dashboardBL.Initialize();
                }, (networkError, errorMessage) =>
                {
                    dashboardBL.AfterInitialize();
                }, GetString(Resource.String.checkingConnectionMsg));
                proceesBar.Start();
            }
            else
            {
                dashboardBL.LogedIn(SharedObjects.Users);
                // Clearing the slot after use means a later creation of this activity takes the
                // Initialize path instead of reusing the same user.
                SharedObjects.Users = null;
            }
        }

        /// <summary>
        /// Opens the drawer if it is closed and closes it if it is open.
        /// </summary>
        private void BackButtonImage_Click(object sender, EventArgs e)
        {
            if (dra.IsDrawerOpen(menuListView))
            {
                dra.CloseDrawer(menuListView);
            }
            else
            {
                dra.OpenDrawer(menuListView);
            }

        }

        #endregion
        /// <summary>
        /// OnPause sets isPause, so after an ordinary pause and resume the condition is false and
        /// ResumeProcessBar is skipped. It runs only when isPause is already false and
        /// isResumeRequired was raised; the flag is consumed here. Every resume also resets the
        /// back-press count and hands this instance to the business layer again through AddView.
        /// </summary>
        protected override void OnResume()
        {
            if (!SharedObjects.isPause && SharedObjects.isResumeRequired)
            {
                SharedObjects.isResumeRequired = false;
                StatusDialog.ResumeProcessBar();
            }
            SharedObjects.isPause = false;
            NumberOfTimeBackButtonClick = 0;
            dashboardBL.AddView(this);
            base.OnResume();
        }
        /// <summary>
        /// Replace keeps exactly one fragment in content_frame. Nothing is added to the back stack,
        /// so the back key reaches OnBackPressed instead of popping fragments. The title comes from
        /// the given string resource, the menu text is cleared and the drawer is closed.
        /// </summary>
        private void showFragment(global::Android.App.Fragment obj, int TitleId)
        {
            var fragmentManager = FragmentManager;
            var fragmentTransaction = fragmentManager.BeginTransaction();
            fragmentTransaction.Replace(Resource.Id.content_frame, obj);
            fragmentTransaction.Commit();

            cusActionBar.txtTitle.Text = GetString(TitleId);
            cusActionBar.txtMenu.Text = string.Empty;
            dra.CloseDrawer(menuListView);
        }

        private void ShowConferenceDashboard()
        {
            // The recording flag from SetServices goes to the grid adapter, so call SetServices
            // before this screen is built.
            ConferenceDashboard conferenceDashboard = new ConferenceDashboard(dashboardBL, isConferenceRecordingDisAllowed);
            showFragment(conferenceDashboard, Resource.String.menuConferenceDashboard);
        }

        private void ShowPbxDashboard()
        {
            PbxDashboard pbxDashboard = new PbxDashboard(dashboardBL);
            showFragment(pbxDashboard, Resource.String.menuPbxDashabord);
        }
        private void ShowUserSettingDashboard()
        {
            UserSettingDashborad userSettingDashborad = new UserSettingDashborad(dashboardBL);
            showFragment(userSettingDashborad, Resource.String.menuUserSettingsDashabord);
        }

        private void ShowParticipantDashboard()
        {
            ParticipantDashborad participantDashborad = new ParticipantDashborad(dashboardBL);
            showFragment(participantDashborad, Resource.String.menuParticipantDashabord);
        }

        /// <summary>
        /// Each entry's ViewId equals its Heading string, and OnListItemClick compares the clicked
        /// row's Tag with the same resource strings. Anonymous users get only the participant
        /// entry. Others always get Upcoming Event and User Settings, with Conference and PBX
        /// entries depending on their flags.
        /// </summary>
        private void CreateMenu()
        {
            menuList.Clear();
            if (isAnonymousUser)
            {
                menuList.Add(new MainMenu() { Heading = GetString(Resource.String.menuParticipantDashabord), imageId = Resource.Drawable.calllogs, ViewId = GetString(Resource.String.menuParticipantDashabord) });
            }
            else
            {
                menuList.Add(new MainMenu() { Heading = GetString(Resource.String.menuUpcomingEventHeading), imageId = Resource.Drawable.eventicon, ViewId = GetString(Resource.String.menuUpcomingEventHeading) });
                if (isConferencingAllow)
                {
                    menuList.Add(new MainMenu() { Heading = GetString(Resource.String.menuConferenceDashboard), imageId = Resource.Drawable.conferenceicon, ViewId = GetString(Resource.String.menuConferenceDashboard) });
                }
                if (isPbxAllow)
                {
                    menuList.Add(new MainMenu() { Heading = GetString(Resource.String.menuPbxDashabord), imageId = Resource.Drawable.conferenceicon, ViewId = GetString(Resource.String.menuPbxDashabord) });
                }
                menuList.Add(new MainMenu() { Heading = GetString(Resource.String.menuUserSettingsDashabord), imageId = Resource.Drawable.conferenceicon, ViewId = GetString(Resource.String.menuUserSettingsDashabord) });
            }
            // Required because menuList was changed in place behind the adapter.
            menuAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// Routes by comparing the row Tag text with the localized menu strings. A tag that matches
        /// none of the four branches does nothing.
        /// </summary>
        private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            string tag = e.View.Tag.ToString();

            if (tag.Equals(GetString(Resource.String.menuConferenceDashboard)))
            {
                ShowConferenceDashboard();
            }
            else if (tag.Equals(GetString(Resource.String.menuPbxDashabord)))
            {
                ShowPbxDashboard();
            }
            else if (tag.Equals(GetString(Resource.String.menuUserSettingsDashabord)))
            {
                ShowUserSettingDashboard();
            }
            else if (tag.Equals(GetString(Resource.String.menuParticipantDashabord)))
            {
                ShowParticipantDashboard();
            }
        }
        /// <summary>
        /// Syncs the drawer indicator with the drawer's restored open or closed state once creation
        /// is complete.
        /// </summary>
        protected override void OnPostCreate(Bundle saveINstanceState)
        {
            base.OnPostCreate(saveINstanceState);
            mDrawerToggle.SyncState();
        }

        /// <summary>
        /// The drawer toggle gets first refusal, so the home icon opens the drawer before any other
        /// menu handling.
        /// </summary>
        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            if (mDrawerToggle.OnOptionsItemSelected(item))
                return true;

            return base.OnOptionsItemSelected(item);
        }
        /// <summary>
        /// The first press only shows a toast and the second press runs the default back behavior.
        /// Presses after that match no case, and the count goes back to 0 on the next OnResume.
        /// </summary>
        public override void OnBackPressed()
        {
            NumberOfTimeBackButtonClick += 1;
            switch (NumberOfTimeBackButtonClick)
            {
                case 1:
                    Toast.MakeText(this, Resource.String.pressBackToExit, ToastLength.Long).Show();
                    break;
                case 2:
                    base.OnBackPressed();
                    break;
            }
        }
        /// <summary>
        /// Sets the flag that OnResume checks to tell a normal resume from one that must resume the
        /// status dialog.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            SharedObjects.isPause = true;
        }

        /// <summary>
        /// Clears the pause flag so a newly created dashboard does not inherit it.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            SharedObjects.isPause = false;
        }


        #region View Class
        /// <summary>
        /// Conference tile grid with eight positions, 0 to 7. Each case stores one business object
        /// in SharedObjects and then starts the activity that uses it, so the position numbers here
        /// must stay in the same order as the items of ConferenceDashboardAdapter.
        /// </summary>
        internal class ConferenceDashboard : global::Android.App.Fragment
        {
            private BlConferenceDashboard conferenceDashboardBl;
            private bool isConferencingRecordingDisallowed;
            public ConferenceDashboard(BlConferenceDashboard conferenceDashboardBl, bool isConferencingRecordingDisallowed)
            {
                this.conferenceDashboardBl = conferenceDashboardBl;
                this.isConferencingRecordingDisallowed = isConferencingRecordingDisallowed;
            }
            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                // The layout is inflated with no parent, so any layout parameters from the root
                // are not applied until the fragment manager attaches the view.
                View view = inflater.Inflate(Resource.Layout.ConferenceDashboard, null);
                var gridview = view.FindViewById<GridView>(Resource.Id.grdVwConfDashboard);
                gridview.Adapter = new ConferenceDashboardAdapter(Activity, isConferencingRecordingDisallowed);
                gridview.ItemClick += Gridview_ItemClick;
                return view;
            }

            /// <summary>
            /// Positions without a case are ignored.
            /// </summary>
            void Gridview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                int position = e.Position;
                switch (position)
                {
                    case 0: // Upcoming Conference
                        // Unlike the other tiles, this one stores the dashboard business object
                        // itself rather than one obtained through a Get method.
                        SharedObjects.ConferenceDashboardBl = conferenceDashboardBl;
                        Intent upcomingConference = new Intent(Activity, typeof(UpcomingConference));
                        StartActivity(upcomingConference);
                        break;
                    case 1: // Schedule Conference
                        SharedObjects.EditScheduleBl = conferenceDashboardBl.GetBlScheduleConference();
                        Intent scheduleConference = new Intent(Activity, typeof(AddEditConferences));
                        scheduleConference.PutExtra("ShowDeleteButton", false);
                        scheduleConference.PutExtra("SaveConference", true);
                        StartActivity(scheduleConference);
                        break;

                    case 2: // Upcomming Event
                        SharedObjects.UpcomingEventBl = conferenceDashboardBl.GetBlUpcomingEvent();
                        Intent upcomingEvent = new Intent(Activity, typeof(UpcomingEvent));
                        StartActivity(upcomingEvent);
                        break;

                    case 3: // Audio Profile
                        SharedObjects.AudioProfileDashboardBl = conferenceDashboardBl.GetBlAudioProfileDashboard();
                        Intent audioProfileDashboard = new Intent(Activity, typeof(AudioProfile));
                        StartActivity(audioProfileDashboard);
                        break;

                    case 4: // User Contact Group
                        // This tile needs two business objects, and both are set before the
                        // activity starts.
                        SharedObjects.UserContactBl = conferenceDashboardBl.GetBlUserContact();
                        SharedObjects.UserContactsGroupsBl = conferenceDashboardBl.GetBlUserContactsGroups();
                        Intent userContact = new Intent(Activity, typeof(GroupAndContactManagement));
                        StartActivity(userContact);
                        break;

                    case 5: // Preferences
                        SharedObjects.UserPreferencesBl = conferenceDashboardBl.GetBlUserPreferences();
                        Intent conferencePreference = new Intent(Activity, typeof(ConferencePreference));
                        StartActivity(conferencePreference);
                        break;
                    case 6: // Conference log
                        SharedObjects.ConferenceLogBl = conferenceDashboardBl.GetBlConferenceLog();
                        Intent conferenceLog = new Intent(Activity, typeof(ConferenceLog));
                        StartActivity(conferenceLog);
                        break;

                    case 7: // Conference recording log
                        SharedObjects.ConferenceRecordingLogBl = conferenceDashboardBl.GetBlConferenceRecordingLog();
                        Intent ConferenceRecordingLog = new Intent(Activity, typeof(ConferenceRecordingLog));
                        StartActivity(ConferenceRecordingLog);
                        break;
                }
            }
        }

        /// <summary>
        /// PBX tile grid with six positions, 0 to 5, following the same pattern: set the
        /// SharedObjects slot, then start the activity.
        /// </summary>
        internal class PbxDashboard : global::Android.App.Fragment
        {
            private BlConferenceDashboard conferenceDashboardBl;

            public PbxDashboard(BlConferenceDashboard conferenceDashboardBl)
            {
                this.conferenceDashboardBl = conferenceDashboardBl;
            }
            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View view = inflater.Inflate(Resource.Layout.PBXDashboard, null);
                var gridview = view.FindViewById<GridView>(Resource.Id.grdVwPbxDashboard);
                gridview.Adapter = new PbxDashboardAdapter(Activity);
                gridview.ItemClick += Gridview_ItemClick;
                return view;
            }

            void Gridview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                int position = e.Position;

                switch (position)
                {
                    case 0: // Call log
                        SharedObjects.PbxCallLogBl = conferenceDashboardBl.GetBlPbxCallLog();
                        Intent pbxCallLog = new Intent(Activity, typeof(PbxCallLog));
                        StartActivity(pbxCallLog);
                        break;

                    case 1:// Directories
                        SharedObjects.PbxDirectoryBl = conferenceDashboardBl.GetBlPbxDirectory();
                        Intent pbxDirectory = new Intent(Activity, typeof(PbxDirectory));
                        StartActivity(pbxDirectory);
                        break;

                    case 2:// Call recordings
                        SharedObjects.PbxCallRecordingLogBl = conferenceDashboardBl.GetBlPbxCallRecordingLog();
                        Intent pbxCallRecordings = new Intent(Activity, typeof(PbxRecording));
                        StartActivity(pbxCallRecordings);
                        break;

                    case 3://Voice Mail
                        SharedObjects.PbxVoiceMailLogBl = conferenceDashboardBl.GetBlPbxVoiceMailLog();
                        Intent pbxVoiceMailRecording = new Intent(Activity, typeof(PbxVoiceMailRecording));
                        StartActivity(pbxVoiceMailRecording);
                        break;

                    case 4: // SIP Account Details
                        SharedObjects.UserSipDetailBl = conferenceDashboardBl.GetBlUserSipDetail();
                        Intent pbxSipAccountDetails = new Intent(Activity, typeof(PbxSipAccountDetails));
                        StartActivity(pbxSipAccountDetails);
                        break;
                    case 5: // Preferences
                        SharedObjects.UserPbxPreferencesBl = conferenceDashboardBl.GetBlUserPbxPreferences();
                        Intent pbxPreferences = new Intent(Activity, typeof(PbxPreferences));
                        StartActivity(pbxPreferences);
                        break;
                }
            }
        }


        /// <summary>
        /// Settings grid with two tiles. Logout does not navigate itself; it asks the business
        /// layer through AskToLogout.
        /// </summary>
        internal class UserSettingDashborad : global::Android.App.Fragment
        {
            private BlConferenceDashboard conferenceDashboardBl;

            public UserSettingDashborad(BlConferenceDashboard conferenceDashboardBl)
            {
                this.conferenceDashboardBl = conferenceDashboardBl;
            }
            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View view = inflater.Inflate(Resource.Layout.UserSettingDashboard, null);
                var gridview = view.FindViewById<GridView>(Resource.Id.grdVwUserSettingDashboard);
                gridview.Adapter = new UserSettingDashbordAdapter(Activity);
                gridview.ItemClick += Gridview_ItemClick;
                return view;
            }

            void Gridview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                int position = e.Position;

                switch (position)
                {
                    case 0: // change password
                        SharedObjects.ChangeUserPasswordBl = conferenceDashboardBl.GetBlChangeUserPassword();
                        Intent changeUserPassword = new Intent(Activity, typeof(ChangeUserPassword));
                        StartActivity(changeUserPassword);
                        break;
                    case 1: // Logout
                        conferenceDashboardBl.AskToLogout();
                        break;
                }
            }
        }

        /// <summary>
        /// Grid for anonymous participants. Its first two tiles open the same screens as positions
        /// 2 and 3 of the conference grid, and position 2 asks the business layer to log out.
        /// </summary>
        internal class ParticipantDashborad : global::Android.App.Fragment
        {
            private BlConferenceDashboard conferenceDashboardBl;

            public ParticipantDashborad(BlConferenceDashboard conferenceDashboardBl)
            {
                this.conferenceDashboardBl = conferenceDashboardBl;
            }
            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View view = inflater.Inflate(Resource.Layout.ParticipantDashboard, null);
                var gridview = view.FindViewById<GridView>(Resource.Id.grdVwParticipantDashboard);
                gridview.Adapter = new ParticipantDashbordAdapter(Activity);
                gridview.ItemClick += Gridview_ItemClick;
                return view;
            }

            void Gridview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                int position = e.Position;

                switch (position)
                {
                    case 0: // Upcomming Event
                        SharedObjects.UpcomingEventBl = conferenceDashboardBl.GetBlUpcomingEvent();
                        Intent upcomingEvent = new Intent(Activity, typeof(UpcomingEvent));
                        StartActivity(upcomingEvent);
                        break;

                    case 1: // Audio Profile
                        SharedObjects.AudioProfileDashboardBl = conferenceDashboardBl.GetBlAudioProfileDashboard();
                        Intent audioProfileDashboard = new Intent(Activity, typeof(AudioProfile));
                        StartActivity(audioProfileDashboard);
                        break;

                    case 2: // Logout
                        conferenceDashboardBl.AskToLogout();
                        break;
                }
            }
        }

        #endregion
    }
}
