/*
 * Hosts a conferencing and PBX dashboard made of a navigation drawer menu, a custom action bar and
 * one content container, into which the nested fragment classes below are swapped. OnCreate
 * creates BlConferenceDashboard with the activity as its IViewDashboard. That object drives the
 * screen by calling SetServices, ShowConferenceList and the other Show methods, while drawer taps
 * go the other way and ask it to show a screen. Screens that run as separate activities get their
 * business object through static SharedObjects fields set just before StartActivity. Each fragment
 * registers with its own business object, usually loads under a StatusDialog, and has results
 * written back through its view interface before a Reload or Show method redraws it. The
 * fragmentViewed field is shared state read by the drawer highlight, back navigation and the
 * tabbed fragments' OnDestroy, so it must name the next screen before the old fragment is torn
 * down.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Content.PM;
using Android.Views.InputMethods;
using Selvabex.Fenvetor.Mobile.Apps.Shared;
using Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Android.Support.V4.App;
using Android.Support.V4.Widget;
using Android.Support.V4.Content;
using Android.Provider;
using Android.Net;
using Android.Database;
using Android.Database.Sqlite;
using Android.Text;
using Android.Text.Format;
using Android.Graphics;

namespace Selvabex.Fenvetor.Mobile.Apps.Android.Midatia
{
    /// <summary>
    /// Orientation and screen-size changes are declared as handled here, so rotating does not
    /// recreate the activity; OnCreate also pins the orientation with Nosensor, so the dashboard
    /// never rebuilds its fragments or reruns login because of a turn.
    /// </summary>
    [Activity(Label = "Midatia Conferencing", MainLauncher = true, Icon = "@drawable/icon",ConfigurationChanges=ConfigChanges.Orientation|ConfigChanges.ScreenSize)]
    public class MainDashboard : Activity, IViewDashboard
    {
        /// <summary>
        /// Unix epoch in UTC; CurrentTimeMillis subtracts it to get the millisecond timestamps that
        /// the calendar provider stores in dtstart.
        /// </summary>
        private static readonly DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Keeps the drawer icon in step with the drawer's open state; SyncState is called in
        /// OnPostCreate and menu selections go through it first.
        /// </summary>
        private ActionBarDrawerToggle mDrawerToggle;
        /// <summary>
        /// The drawer that slides menuListView in and out. Every IsDrawerOpen, OpenDrawer and
        /// CloseDrawer call in this class names menuListView as the drawer view, so that list has
        /// to be the drawer child of this layout for those calls to work.
        /// </summary>
        private DrawerLayout dra;
        /// <summary>
        /// Backing list of munuAdapter. CreateMenu clears and refills this same instance and then
        /// notifies the adapter. SetServices replaces both the list and the adapter, so anything
        /// still holding the old list would stop seeing menu changes.
        /// </summary>
        private List<MainMenu> menuList;
        /// <summary>
        /// The conferencing section starts expanded and the PBX and user sections collapsed;
        /// SetServices then expands whichever section holds the first screen shown.
        /// </summary>
        private bool isConferenceMenucollapse = false;
        private bool isPbxMenucollapse = true;
        private bool isUserMenucollapse = true;
        /// <summary>
        /// False until SetServices reports PBX access for a named user. While it is false,
        /// CreateMenu leaves out the whole PBX section, header included. The anonymous menu has no
        /// PBX entries either way, so this flag only matters for named users.
        /// </summary>
        private bool isPbxAllow = false;
        /// <summary>
        /// These defaults stay in place for an anonymous user, because SetServices only sets
        /// isAnonymousUser in that case and leaves the other flags alone.
        /// </summary>
        private bool isConferencingAllow = true;
        /// <summary>
        /// Stored as the inverse of the disallowed argument that SetServices receives. Example:
        /// conferencingRecordingDisallowed true stores false here, and CreateMenu then skips the
        /// conference recordings row inside the expanded conferencing section, so that screen
        /// cannot be reached from the drawer.
        /// </summary>
        private bool isConferencingRecordingAllowed = true;
        /// <summary>
        /// Only ever assigned true, by SetServices, and nothing in this class sets it back. When
        /// true, CreateMenu builds the short three-row menu and OnBackPressed takes the anonymous
        /// branch, which sends back from the audio profile to upcoming events instead of to the
        /// dashboard.
        /// </summary>
        private bool isAnonymousUser = false;
        /// <summary>
        /// Adapter bound to menuListView over menuList. It wraps the list by reference, so
        /// CreateMenu can rebuild menuList in place and a single NotifyDataSetChanged then redraws
        /// every drawer row.
        /// </summary>
        private MenuAdapter munuAdapter;
        /// <summary>
        /// The drawer content list. It is both the view handed to the drawer open and close calls
        /// and the source of row clicks, which OnListItemClick matches by each row's tag rather
        /// than by its position.
        /// </summary>
        private ListView menuListView;
        private TextView customeTitleBar;
        /// <summary>
        /// Custom action bar built in OnCreate. showFragment writes the screen title into txtTitle
        /// and the Done text into txtMenu. backButtonImage and txtMenu get their click handlers
        /// once, in OnCreate, and those handlers read the current drawer state and Done delegate
        /// each time they fire.
        /// </summary>
        private CustomActionBar cusActionBar;
        /// <summary>
        /// The current Done action, invoked when txtMenu is tapped. Null means a tap on txtMenu
        /// does nothing. showFragment resets it to null for every fragment except the two
        /// preference screens, whose Show methods assign it just before calling showFragment.
        /// </summary>
        private DoneMenuButtonClick doneMenuButtonClick;
        /// <summary>
        /// Counts back presses for the press-twice-to-exit rule; OnResume and every in-app back
        /// navigation reset it to 0.
        /// </summary>
        private int NumberOfTimeBackButtonClick;
        /// <summary>
        /// This dictionary and the conference list below are handed by reference to
        /// ConferenceAdapter in DashBoardFragment, so replacing them through the properties only
        /// shows up once the fragment is rebuilt.
        /// </summary>
        private Dictionary<string, string> startTime = new Dictionary<string, string>();
        /// <summary>
        /// Stays null until the business layer assigns Conferences. UpdateConferenceList tests for
        /// null, but DashBoardFragment and its click handler read Count and index the list
        /// directly, so the list has to exist before the dashboard fragment is created.
        /// </summary>
        private List<ConferenceInfo> conferences;
        /// <summary>
        /// The dashboard business object, created in OnCreate with this activity as its view.
        /// Drawer entries, the dashboard fragment's schedule button and row clicks, the logout
        /// entry and OnResume's refresh all go through this single instance, so it has to exist
        /// before any of those can fire.
        /// </summary>
        private BlConferenceDashboard dashboardBL;
        /// <summary>
        /// Records which screen the drawer marks as selected; OnBackPressed and the tabbed
        /// fragments' OnDestroy also read it to decide where back goes and whether the action bar
        /// tabs are torn down.
        /// </summary>
        private FragmentViewed fragmentViewed;
        /// <summary>
        /// Screens that are separate activities get their business object through static
        /// SharedObjects fields, not through intent extras; the target activity is expected to read
        /// the field, so it has to be set before StartActivity.
        /// </summary>
        public void ShowEditRecurringConferenceView(BlRecurringConferenceEdit blRecurringConferenceEdit)
        {
            SharedObjects.RecurringConference = blRecurringConferenceEdit;
            Intent addEditConf = new Intent(this, typeof(RecurringConferenceEdit));
            this.StartActivity(addEditConf);
        }
        /// <summary>
        /// A non-cancelable dialog, so the login flow only carries on through AfterPBXUserLoging
        /// once the user presses OK.
        /// </summary>
        public void ShowPBXUserMessage(string message)
        {
            AlertDialog.Builder dialog = new AlertDialog.Builder(this);
            dialog.SetCancelable(false);
            dialog.SetPositiveButton(Resource.String.str_error_ok, (o, e) =>
            {
                dashboardBL.AfterPBXUserLoging();
            });
            dialog.SetMessage(message);
            dialog.Create().Show();

        }
        /// <summary>
        /// Stores the business object in SharedObjects.DialOut and then starts the Dialout
        /// activity, the same static hand-off used for the recurring conference editor above;
        /// Dialout is expected to read the object from that field.
        /// </summary>
        public void ShowDialoutView(BlDialout blDialout)
        {
            SharedObjects.DialOut = blDialout;
            Intent intent = new Intent(this, typeof(Dialout));
            this.StartActivity(intent);
        }
        /// <summary>
        /// Converts to UTC first, so a local DateTime and a UTC DateTime for the same instant give
        /// the same value. Example: 1970-01-02 00:00 UTC gives 86400000.
        /// </summary>
        public static long CurrentTimeMillis(DateTime date)
        {
            // The cast to long truncates toward zero, so any sub-millisecond part of the
            // difference is dropped. ToUniversalTime treats a DateTime whose Kind is Unspecified
            // as local time, so callers get the intended instant only when they pass a Local or
            // Utc value.
            return (long)(date.ToUniversalTime() - Jan1st1970).TotalMilliseconds;
        }
        /// <summary>
        /// Returns the description of the last matching calendar event, or an empty string when
        /// nothing matches or, on Android 6 and above, when calendar read permission has not been
        /// granted.
        /// </summary>
        private string ReadCalenderInvite(string WhereClause, String[] arguments)
        {

            // Returned unchanged when the permission check fails or when the query finds no row,
            // so in those cases callers receive string.Empty rather than null and can call Replace
            // on it.
            string description = string.Empty;

            // From Android 6 on, the permission has to be held at run time; querying without it
            // would throw, so the method returns the empty description instead.
            if (AndroidPermission.IsMarshmallowOrAbove())
            {
                if (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadCalendar) != global::Android.Content.PM.Permission.Granted)
                {
                    return description;
                }
            }

            // Run query
            global::Android.Net.Uri uri = global::Android.Provider.CalendarContract.Events.ContentUri;
            // Only the description column is needed, because callers use it just to swap the
            // moderator PIN text.
            string[] projection = new string[] { "description" };


            // Submit the query and get a Cursor object back.
            ICursor cur = ContentResolver.Query(uri, projection,WhereClause, arguments, null);
            // Loop through the Cursor     
            if (cur.MoveToNext())
            {
                // When several events match, each row overwrites the previous one, so the
                // description of the last row wins.
                do
                {
                    description = cur.GetString(0);
                }
                while (cur.MoveToNext());
            }
            // Close cursor to conserve Memoery    
            cur.Close();
            return description;

        }

        /// <summary>
        /// Renames the matching calendar event(s) and replaces the old PIN with the new one in the
        /// description. Recurring conferences (RlConference) are matched by title only; one-off
        /// conferences are matched by exact start time plus title. Both branches also return true
        /// when permission is missing or nothing was updated, so the return value does not report
        /// success.
        /// </summary>
        public bool UpdateCalenderInvite(string inviteTitleLast, DateTime conferenceLastScheduleDate, bool RlConference, string newTitle, string conferenceLastPPin, string conferenceCurrentPPin)
        {

            // Filled by ReadCalenderInvite and then edited with the PIN swap. The edited text, not
            // the stored one, is what the update writes back to the calendar.
            string description = string.Empty;

            // The where clause is built once here and reused unchanged for the read and for the
            // update, so the description that is read and the rows that are rewritten come from
            // the same filter text and the same bound title.
            StringBuilder mStringBuilder = new StringBuilder();

            // Holds only the title and description columns, so the update rewrites those two and
            // leaves every other column of the matched events, such as start time and attendees,
            // as it was.
            ContentValues cv = new ContentValues();

            // RlConference chooses the filter: title alone when true, start time plus title when
            // false. Both branches then read the description, swap the PIN and stage the same two
            // columns for the update.
            if (RlConference)
            {
                // Example: inviteTitleLast 'Team call' gives the clause title= ? with 'Team call'
                // bound as its only argument, which the provider compares by exact string
                // equality, so a title that differs in case or spacing does not match.
                mStringBuilder.Append("title= ?");
                description = ReadCalenderInvite(mStringBuilder.ToString(),new string[]{ inviteTitleLast });
                // If no event matched, the description is empty and Replace leaves it empty, so
                // the update writes an empty description to every row the filter matches. Replace
                // throws if conferenceLastPPin is null or empty.
                description = description.Replace(conferenceLastPPin, conferenceCurrentPPin);
                cv.Put("title",newTitle);
                cv.Put("description", description);
            }
            else
            {
                // dtstart is compared for exact equality in epoch milliseconds, so a start time
                // that differs by even one millisecond from the stored event will not match. The
                // value goes straight into the SQL text; only the title is passed as a bound
                // ?-argument.
                mStringBuilder.Append("dtstart= "+CurrentTimeMillis(conferenceLastScheduleDate).ToString()+" AND ");
                // Appended after the dtstart test. Example: a conference at 1970-01-02 00:00 UTC
                // gives the clause dtstart= 86400000 AND title= ? with the old title bound to the
                // single ? placeholder.
                mStringBuilder.Append("title= ?");
                description = ReadCalenderInvite(mStringBuilder.ToString(), new string[] { inviteTitleLast });
                // string.Replace swaps every occurrence of the old PIN, not only the first, so a
                // PIN that appears twice in the invite text is changed in both places.
                description = description.Replace(conferenceLastPPin, conferenceCurrentPPin);
                cv.Put("title", newTitle);
                cv.Put("description", description);
            }
            // The update reuses the where clause built above with the same single title argument,
            // so the clause and the argument list must stay in step: one ? only.
            if (AndroidPermission.IsMarshmallowOrAbove())
            {
                // This checks the read permission before writing.
                if (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadCalendar) == global::Android.Content.PM.Permission.Granted)
                {
                    int count= ContentResolver.Update(global::Android.Provider.CalendarContract.Events.ContentUri, cv, mStringBuilder.ToString(), new string[] { inviteTitleLast });
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // Below Android 6, calendar permission is granted at install time from the
                // manifest, so the update runs straight away without a run-time check.
                int count = ContentResolver.Update(global::Android.Provider.CalendarContract.Events.ContentUri, cv, mStringBuilder.ToString(), new string[] { inviteTitleLast });
            }
            return true;

        }

        public void ShowChangePassword(BlChangeUserPassword objChangePassword)
        {
            // ChangeUserPasswordFragment goes into the content container. Because it is not one of
            // the two preference fragments, showFragment clears the action bar Done text and
            // handler, and the fragment relies on its own Done button instead.
            this.showFragment(new ChangeUserPasswordFragment(objChangePassword), Resource.String.str_user_menu_change_password);

        }

        /// <summary>
        /// Deletes every calendar event whose title equals inviteTitleLast; InviteDate is not used,
        /// so every date with that title is removed. Returns true when at least one row was
        /// deleted, and also returns true without deleting on Android 6 and above when permission
        /// is missing.
        /// </summary>
        public bool DeleteCalenderInvite(DateTime InviteDate, string inviteTitleLast)
        {
            // Stays 0 when no delete runs. The permission-missing branch returns true before count
            // is read, so only a delete that actually ran decides the result below.
            int count = 0;
            if (AndroidPermission.IsMarshmallowOrAbove())
            {
                if (ContextCompat.CheckSelfPermission(this, global::Android.Manifest.Permission.ReadCalendar) == global::Android.Content.PM.Permission.Granted)
                {
                     count = ContentResolver.Delete(global::Android.Provider.CalendarContract.Events.ContentUri, "title= ?", new string[] { inviteTitleLast });
                }
                else
                {
                    return true;
                }
            }
            else
            {
                // Before Android 6 the delete runs straight away with the same single bound title
                // argument, because permission was granted at install.
                count = ContentResolver.Delete(global::Android.Provider.CalendarContract.Events.ContentUri, "title= ?", new string[] { inviteTitleLast });
            }
            // Example: two events with the same title give count 2 and true; no event with that
            // title gives count 0 and false.
            if (count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// StartTime and Conferences are filled in by the business layer before ShowConferenceList,
        /// and DashBoardFragment dereferences the conference list directly.
        /// </summary>
        public Dictionary<string, string> StartTime
        {
            get
            {
                return this.startTime;
            }
            set
            {
                this.startTime = value;
            }
        }

        /// <summary>
        /// DashBoardFragment reads Count for its empty-state label and resolves a clicked row with
        /// conferences[e.Position], so the order of this list has to match the order
        /// ConferenceAdapter shows, or a tap opens a different conference.
        /// </summary>
        public List<ConferenceInfo> Conferences
        {
            get
            {
                return this.conferences;
            }
            set
            {
                this.conferences = value;
            }
        }

        /// <summary>
        /// Places the Blinvite object in SharedObjects.InviteBL and then opens SendMessage, which
        /// is expected to read it from that slot.
        /// </summary>
        public void ShowInviteView(Blinvite inviteBl)
        {
            SharedObjects.InviteBL = inviteBl;
            Intent addEditConf = new Intent(this, typeof(SendMessage));
            this.StartActivity(addEditConf);
        }
        /// <summary>
        /// Opens AddEditConferences without the ShowDeleteButton and SaveConference extras that
        /// ShowSchedleConferenceView adds. The two launches share the EditScheduleBl slot and
        /// differ only in those extras, which is how the target tells editing from creating.
        /// </summary>
        public void ShowEditScheduleView(BlScheduleEditConference editScheduleBl)
        {
            SharedObjects.EditScheduleBl = editScheduleBl;
            Intent addEditConf = new Intent(this, typeof(AddEditConferences));
            this.StartActivity(addEditConf);
        }

        /// <summary>
        /// A long toast with the activity as context. It neither blocks nor waits for the user, so
        /// the caller carries on at once.
        /// </summary>
        public void ShowMessage(string message)
        {
            Toast.MakeText(this, message, ToastLength.Long).Show();
        }

        /// <summary>
        /// Uses the ConferenceDetailBL slot, the same one ShowConferenceDetailView fills. Whichever
        /// of the two launches runs last decides what that slot holds when the target activity
        /// reads it.
        /// </summary>
        public void ShowJoinConferenceView(BlJoinConference blJoinConference)
        {
            SharedObjects.ConferenceDetailBL = blJoinConference;
            Intent intent = new Intent(this, typeof(Dialin));
            this.StartActivity(intent);
        }

        /// <summary>
        /// Forwards to UpdateConferenceList, so it also does nothing while conferences is still
        /// null.
        /// </summary>
        public void ReloadConferenceList()
        {
            this.UpdateConferenceList();
        }

        /// <summary>
        /// Replaces the content with a new ConferenceLogFragment, which registers with the business
        /// object and requests its first page from its own OnCreateView, so showing it is enough to
        /// start loading.
        /// </summary>
        public void ShowConferenceLogsView(BlConferenceLog blConferenceLogs)
        {
            this.showFragment(new ConferenceLogFragment(blConferenceLogs), Resource.String.lbl_conference_logs);
        }

        /// <summary>
        /// ConferenceRecordingLog calls CloseBl on its business object in OnDestroy, so any later
        /// showFragment that replaces this screen also closes that object.
        /// </summary>
        public void ShowConferenceRecordingLogsView(BlConferenceRecordingLog blConferenceRecordingLog)
        {
            this.showFragment(new ConferenceRecordingLog(blConferenceRecordingLog), Resource.String.lbl_conference_recordings);
        }

        /// <summary>
        /// For an anonymous user only the anonymous flag changes, and fragmentViewed keeps its
        /// current value. Otherwise the first screen is chosen in this order: conferencing, then
        /// PBX call log, then password change, and the matching menu section is expanded. The
        /// adapter is rebuilt here, so this must run after OnCreate has set menuListView.
        /// </summary>
        public void SetServices(bool conferencingAllowed, bool conferencingRecordingDisallowed, bool pbxAllowed, bool anonymousUser)
        {
            if (anonymousUser)
            {
                isAnonymousUser = anonymousUser;
            }
            else
            {
                isConferencingAllow = conferencingAllowed;
                isPbxAllow = pbxAllowed;
                isConferencingRecordingAllowed = !conferencingRecordingDisallowed;
                // Only the chosen section is expanded. The other collapse flags keep their current
                // values, which start as true for PBX and user, so on a first login the
                // conferencing section is the only one open.
                if (conferencingAllowed)
                {
                    fragmentViewed = FragmentViewed.Dashboard;
                    isConferenceMenucollapse = false;
                }
                else if (!conferencingAllowed && pbxAllowed)
                {
                    // Reached only when conferencing is off and PBX is on, so the call log becomes
                    // the first highlighted screen and the PBX section opens.
                    fragmentViewed = FragmentViewed.PbxCallLog;
                    isPbxMenucollapse = false;
                }
                else if (!conferencingAllowed && !pbxAllowed)
                {
                    // With both services off, the password screen is what remains. Together the
                    // three branches cover every combination of the two flags, so a named user
                    // always gets a highlighted first screen.
                    fragmentViewed = FragmentViewed.PasswordChange;
                    isUserMenucollapse = false;
                }
            }
            // A new list and adapter are created each time, so calling this again on re-login
            // replaces the previous menu rather than adding to it.
            menuList = new List<MainMenu>();
            munuAdapter = new MenuAdapter(this, menuList);
            // The new adapter is attached before CreateMenu fills the list, so the
            // NotifyDataSetChanged at the end of CreateMenu is enough to draw the new rows.
            menuListView.Adapter = munuAdapter;
            CreateMenu();
        }

        public void ShowPbxCallLogView(BlPbxCallLog blPbxCallLog)
        {
            // PbxCallLog registers with its business object and requests the first page from
            // OnCreateView, so showing it is enough to start loading.
            this.showFragment(new PbxCallLog(blPbxCallLog), Resource.String.str_menu_call_logs);
        }

        public void ShowPbxCallRecordingLogView(BlPbxCallRecordingLog blPbxCallRecordingLog)
        {
            // PbxRecording closes its business object in OnDestroy, so replacing this screen
            // through showFragment also ends that object's work.
            this.showFragment(new PbxRecording(blPbxCallRecordingLog), Resource.String.str_menu_recordings);
        }

        public void ShowPbxVoiceMailLogView(BlPbxVoiceMailLog blPbxVoiceMailLog)
        {
            this.showFragment(new PbxVoiceMailRecording(blPbxVoiceMailLog), Resource.String.str_menu_voicemails);
        }

        /// <summary>
        /// PbxSipAccountDetails starts its background load as its view is created. Its click
        /// handling depends on the fixed row order that its ShowDetail builds.
        /// </summary>
        public void ShowUserSipDetail(BlUserSipDetail blUserSipDetail)
        {
            this.showFragment(new PbxSipAccountDetails(blUserSipDetail), Resource.String.str_menu_sip_account);
        }

        public void ShowUserAcdView(BlUserAcd blUserAcd)
        {
            this.showFragment(new AcdQueqe(blUserAcd), Resource.String.str_menu_acd_queues);
        }

        /// <summary>
        /// The action bar "Done" text runs the PBX preferences save; showFragment keeps this
        /// handler only for UserPreferenceFragment and PbxPreferences, so it has to be set before
        /// showFragment, which otherwise clears it.
        /// </summary>
        public void ShowUserPbxPreferenceView(BlUserPbxPreferences blUserPbxPreferences)
        {
            // The fragment is created first because the Done handler is a delegate bound to this
            // particular instance's SavePbxPreferences. The next showFragment call for any other
            // screen clears it again.
            PbxPreferences pbxPreferences = new PbxPreferences(blUserPbxPreferences);
            doneMenuButtonClick = new DoneMenuButtonClick(pbxPreferences.SavePbxPreferences);
            this.showFragment(pbxPreferences, Resource.String.lbl_preferences);
        }

        public void ShowPbxDirectoryView(BlPbxDirectory blPbxDirectory)
        {
            this.showFragment(new PbxDirectory(blPbxDirectory), Resource.String.str_menu_directory);
        }

        public void ShowConferenceDetailView(BlConferenceDetail conferenceDetailBL)
        {
            SharedObjects.ConferenceDetailBL = conferenceDetailBL;
            Intent intent = new Intent(this, typeof(DetailConference));
            this.StartActivity(intent);
        }

        public void ShowConferenceList()
        {
            // A new DashBoardFragment is built on every call. That is how a refreshed conferences
            // list and startTime dictionary reach a new ConferenceAdapter, which holds them by
            // reference.
            this.showFragment(new DashBoardFragment(this), Resource.String.lbl_conferencing);
        }

        /// <summary>
        /// Does nothing until the business layer has supplied a conference list, because
        /// DashBoardFragment would fail on a null list.
        /// </summary>
        public void UpdateConferenceList()
        {
            if (conferences != null)
            {
                ShowConferenceList();
            }
        }

        /// <summary>
        /// Finish takes the dashboard off the back stack, so pressing back on the login screen does
        /// not return to it.
        /// </summary>
        public void ShowLoginView()
        {
            Intent intent = new Intent(this, typeof(MainActivity));
            this.StartActivity(intent);
            Finish();
        }

        private void LoginComplite(EnUser user)
        {
            dashboardBL.LogedIn(user);
        }

        /// <summary>
        /// The extras tell AddEditConferences to open in create mode: no delete button, and save as
        /// a new conference.
        /// </summary>
        public void ShowSchedleConferenceView(BlScheduleEditConference scheduleBl)
        {
            SharedObjects.EditScheduleBl = scheduleBl;
            Intent addEditConf = new Intent(this, typeof(AddEditConferences));
            addEditConf.PutExtra("ShowDeleteButton", false);
            addEditConf.PutExtra("SaveConference", true);
            this.StartActivity(addEditConf);
        }

        public void ShowAudioProfileDashboard(BlAudioProfileDashboard blAudioProfileDashboard)
        {
            // AudioProfileFragment registers itself with the business object in its constructor,
            // so registration happens on this line, before showFragment commits the transaction
            // and before its view exists.
            this.showFragment(new AudioProfileFragment(blAudioProfileDashboard), Resource.String.lbl_audio_profile);
        }

        /// <summary>
        /// Like the PBX preferences, the Done handler is set before showFragment so that it is not
        /// cleared there.
        /// </summary>
        public void ShowPreferenceView(BlUserPreferences blPreferences)
        {
            // The activity is passed in so the fragment's OnDestroy can read fragmentViewed and
            // decide whether the action bar tabs stay for the next screen.
            UserPreferenceFragment userPreferenceFragment = new UserPreferenceFragment(blPreferences, this);
            doneMenuButtonClick = new DoneMenuButtonClick(userPreferenceFragment.saveUserPreference);
            this.showFragment(userPreferenceFragment, Resource.String.lbl_preferences);
        }

        public void ShowUserContactsGroupView(BlUserContactsGroups blUserContactsGroups, BlUserContact blUserContact)
        {
            // The activity is passed so this tabbed fragment can read fragmentViewed in OnDestroy.
            // Both business objects are handed on to the contact and group child fragments that
            // the tabs create.
            this.showFragment(new ContactAndGroupManagement(blUserContactsGroups, blUserContact, this), Resource.String.str_menu_contacts_groups);
        }

        /// <summary>
        /// fragmentViewed is set before the fragment is shown, so the old tabbed fragment's
        /// OnDestroy sees UpcomingEvent and leaves the tab navigation in place for the new fragment
        /// to reuse.
        /// </summary>
        public void ShowUpcomingEvent(BlUpcomingEvent blUpcomingEvent)
        {
            fragmentViewed = FragmentViewed.UpcomingEvent;
            this.showFragment(new UpcomingEvent(blUpcomingEvent, this), Resource.String.lbl_upcoming_event);
        }

        /// <summary>
        /// Explicit interface implementation, so it can be reached only through an IViewDashboard
        /// reference. The nested UpcomingEvent has its own ShowDtmfProfileView that does the same
        /// SharedObjects hand-off from inside that fragment.
        /// </summary>
        void IViewDashboard.ShowDtmfProfileView(BlDtmfProfile blDtmfProfile)
        {
            SharedObjects.DtmfProfileBl = blDtmfProfile;
            Intent dtmfProfile = new Intent(this, typeof(ConfDtmfProfile));
            this.StartActivity(dtmfProfile);
        }

        /// <summary>
        /// On a fresh start (no user handed over in SharedObjects.Users) initialization runs under
        /// a progress dialog and returns early, and the rest happens in AfterInitialize. When
        /// MainActivity has passed a logged-in user, it is consumed once and then cleared so a
        /// later OnCreate does not log in again with stale data.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.lay_main_dashboard);
            RequestedOrientation = ScreenOrientation.Nosensor;
            dra = FindViewById<DrawerLayout>(Resource.Id.lay_main_dashboard_drawer);
            menuListView = FindViewById<ListView>(Resource.Id.lay_main_dashboard_menu_listview);
            // Both string arguments name the same description resource, which serves as the
            // accessibility text for the open action and for the close action.
            mDrawerToggle = new ActionBarDrawerToggle(this, dra, Resource.Drawable.ic_drawer, Resource.String.str_drawer_description, Resource.String.str_drawer_description);
            dra.SetDrawerListener(mDrawerToggle);
            // The custom action bar's drawer icon toggles the drawer by hand, and its text item
            // runs whichever Done handler is current.
            cusActionBar = new CustomActionBar(this, Resource.Drawable.ic_drawer, string.Empty, string.Empty);
            cusActionBar.backButtonImage.Click += (sender, e) =>
            {
                if (dra.IsDrawerOpen(menuListView))
                {
                    dra.CloseDrawer(menuListView);
                }
                else
                {
                    dra.OpenDrawer(menuListView);
                }
            };
            cusActionBar.txtMenu.Click += (sender, e) =>
            {
                // The null check is needed because showFragment sets the handler to null for most
                // screens, and txtMenu stays tappable even when its text is empty.
                if (doneMenuButtonClick != null)
                {
                    doneMenuButtonClick();
                }
            };
            menuListView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnListItemClick);
            // Created before the branch below because both paths use it: the fresh-start path
            // calls Initialize and AfterInitialize, and the handed-over path calls LogedIn.
            dashboardBL = new BlConferenceDashboard(this);
            if (SharedObjects.Users == null)
            {
                // The return callback ignores both the network flag and the error id, so
                // AfterInitialize is called whatever Initialize reported, and any error handling
                // is left to the business object.
                StatusDialog initStatusDialog = new StatusDialog(this, new TaskFunction(() =>
                {
                    dashboardBL.Initialize();
                }), new ReturnFunction((networkError, errorMessage) =>
                {
                    dashboardBL.AfterInitialize();
                }), this.GetString(Resource.String.str_general_dialog_message));
                initStatusDialog.Start();
                // Returning here skips the LogedIn call and the clearing of SharedObjects.Users
                // below, which apply only when a user was handed over.
                return;
            }
            // The cast requires SharedObjects.Users to hold an EnUser. Any other type throws
            // InvalidCastException here, before the field is cleared.
            dashboardBL.LogedIn((EnUser)SharedObjects.Users);
            // Cleared after use so the next OnCreate goes through Initialize instead of reusing
            // this user.
            SharedObjects.Users = null;
        }

        /// <summary>
        /// The progress bar is resumed only when the previous pause was not marked by OnPause and a
        /// resume was requested. SharedObjects.refresh and deleteGroup are one-shot flags set by
        /// the child activities; each is cleared after it is handled.
        /// </summary>
        protected override void OnResume()
        {
            if (!SharedObjects.isPause && SharedObjects.isResumeRequired)
            {
                SharedObjects.isResumeRequired = false;
                StatusDialog.ResumeProcessBar();
            }
            // Cleared after the check, so the next OnResume sees a pause only if OnPause has run
            // again in between.
            SharedObjects.isPause = false;
            if (SharedObjects.refresh)
            {
                // ReloadData is called before UpdateConferenceList so the rebuilt dashboard uses
                // whatever conference list the reload has stored by then. A list that is still
                // null means no fragment is shown.
                dashboardBL.ReloadData();
                UpdateConferenceList();
                // Cleared only after both calls return, so if either of them throws, the refresh
                // is attempted again on the next resume.
                SharedObjects.refresh = false;
            }
            if (SharedObjects.deleteGroup)
            {
                // The contacts screen is requested again and fragmentViewed is set afterwards, the
                // same order the drawer handlers use.
                dashboardBL.AskToShowUserContactsGroupView();
                fragmentViewed = FragmentViewed.ContactManagement;
                SharedObjects.deleteGroup = false;
            }
            // Returning from another screen starts the double-back-to-exit count again.
            NumberOfTimeBackButtonClick = 0;
            base.OnResume();
        }

        /// <summary>
        /// Replaces the single content fragment and sets the title. Only the two preference
        /// fragments keep the Done text and handler; every other screen clears both, so a stale
        /// save action cannot fire on another screen. The drawer is always closed afterwards.
        /// </summary>
        private void showFragment(global::Android.App.Fragment obj, int TitleId)
        {
            global::Android.App.FragmentManager manager = FragmentManager;
            global::Android.App.FragmentTransaction transaction = manager.BeginTransaction();
            // Replace removes the current content fragment. No back stack entry is added, so that
            // fragment is destroyed, and the tabbed fragments' OnDestroy then reads fragmentViewed
            // to decide about the tabs.
            transaction.Replace(Resource.Id.lay_main_dashboard_fragment_container, obj);
            // Commit schedules the transaction on the main thread instead of running it at once.
            // The old fragment's OnDestroy therefore runs after this method returns, which is why
            // drawer handlers can set fragmentViewed after their show request and still have it
            // read in time.
            transaction.Commit();
            cusActionBar.txtTitle.Text = this.GetString(TitleId);
            if (obj is UserPreferenceFragment || obj is PbxPreferences)
            {
                cusActionBar.txtMenu.Text = this.GetString(Resource.String.str_menu_done);
            }
            else
            {
                cusActionBar.txtMenu.Text = string.Empty;
                doneMenuButtonClick = null;
            }
            dra.CloseDrawer(menuListView);
        }

        /// <summary>
        /// Rebuilds the whole drawer list from the service flags, collapse flags and
        /// fragmentViewed. Items are matched by ViewId (the item tag) in OnListItemClick, not by
        /// position, so a new entry needs a matching branch there. The headings for conference
        /// recordings and PBX preferences reuse the generic labels, but their ViewIds stay
        /// distinct.
        /// </summary>
        private void CreateMenu()
        {
            // Cleared in place rather than replaced, because munuAdapter holds this same list
            // instance and would otherwise keep showing the old rows.
            menuList.Clear();
            if (isAnonymousUser)
            {
                // isSelected is computed from fragmentViewed at build time, so the highlight moves
                // only when CreateMenu runs again.
                menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_upcoming_event), imageId = Resource.Drawable.menu_upcoming_event, ViewId = this.GetString(Resource.String.str_menu_upcoming_event), isSelected = fragmentViewed == FragmentViewed.UpcomingEvent });
                menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_audio_profile), imageId = Resource.Drawable.menu_audio_profile, ViewId = this.GetString(Resource.String.str_menu_audio_profile), isSelected = fragmentViewed == FragmentViewed.AudioProfile });
                // The anonymous "Exit" entry carries the logout ViewId, so it goes through the
                // same logout branch.
                menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_exit), imageId = Resource.Drawable.menu_logout, ViewId = this.GetString(Resource.String.str_menu_logout) });
            }
            else
            {
                // This top heading's ViewId matches no branch in OnListItemClick, so tapping it
                // does nothing.
                menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_header), imageId = Resource.Drawable.menu_dashboard, ViewId = this.GetString(Resource.String.str_menu_header) });
                if (isConferencingAllow)
                {
                    // Expanded means the section header with the expand icon followed by its
                    // entries. Collapsed means only the header, with the collapse icon. The
                    // header's ViewId is what OnListItemClick uses to flip this state.
                    if (!isConferenceMenucollapse)
                    {
                        menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_conferencing), imageId = Resource.Drawable.menu_expand, ViewId = this.GetString(Resource.String.str_menu_conferencing) });
                        menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_dashboard), imageId = Resource.Drawable.menu_dashboard, ViewId = this.GetString(Resource.String.str_menu_dashboard), isSelected = fragmentViewed == FragmentViewed.Dashboard });
                        menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_upcoming_event), imageId = Resource.Drawable.menu_upcoming_event, ViewId = this.GetString(Resource.String.str_menu_upcoming_event), isSelected = fragmentViewed == FragmentViewed.UpcomingEvent });
                        menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_audio_profile), imageId = Resource.Drawable.menu_audio_profile, ViewId = this.GetString(Resource.String.str_menu_audio_profile), isSelected = fragmentViewed == FragmentViewed.AudioProfile });
                        menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_contacts_groups), imageId = Resource.Drawable.menu_contacts, ViewId = this.GetString(Resource.String.str_menu_contacts_groups), isSelected = fragmentViewed == FragmentViewed.ContactManagement });
                        menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_conference_logs), imageId = Resource.Drawable.menu_conference_logs, ViewId = this.GetString(Resource.String.str_menu_conference_logs), isSelected = fragmentViewed == FragmentViewed.ConferenceLogs });
                        if (isConferencingRecordingAllowed)
                        {
                            menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_recordings), imageId = Resource.Drawable.menu_conference_recordings, ViewId = this.GetString(Resource.String.str_menu_conference_recordings), isSelected = fragmentViewed == FragmentViewed.ConferenceRecordingLog });
                        }
                        menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_preferences), imageId = Resource.Drawable.menu_preferences, ViewId = this.GetString(Resource.String.str_menu_preferences), isSelected = fragmentViewed == FragmentViewed.Preference });
                    }
                    else
                    {
                        menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_conferencing), imageId = Resource.Drawable.menu_collapse, ViewId = this.GetString(Resource.String.str_menu_conferencing) });
                    }
                }
                // Without PBX access the whole section is left out, header included, so none of
                // the PBX branches in OnListItemClick can be reached.
                if (isPbxAllow)
                {
                    if (!isPbxMenucollapse)
                    {
                        menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_pbx), imageId = Resource.Drawable.menu_expand, ViewId = this.GetString(Resource.String.str_menu_pbx) });
                        menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_call_logs), imageId = Resource.Drawable.menu_call_logs, ViewId = this.GetString(Resource.String.str_menu_call_logs), isSelected = fragmentViewed == FragmentViewed.PbxCallLog });
                        menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_directory), imageId = Resource.Drawable.menu_directory, ViewId = this.GetString(Resource.String.str_menu_directory), isSelected = fragmentViewed == FragmentViewed.PbxDirectory });
                        menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_recordings), imageId = Resource.Drawable.menu_recordings, ViewId = this.GetString(Resource.String.str_menu_recordings), isSelected = fragmentViewed == FragmentViewed.PbxCallRecording });
                        menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_voicemails), imageId = Resource.Drawable.menu_voicemails, ViewId = this.GetString(Resource.String.str_menu_voicemails), isSelected = fragmentViewed == FragmentViewed.PbxVoiceMailRecording });
                        // The SIP account and ACD rows reuse other rows' icons. Their ViewIds are
                        // what tell them apart when clicked.
                        menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_sip_account), imageId = Resource.Drawable.menu_upcoming_event, ViewId = this.GetString(Resource.String.str_menu_sip_account), isSelected = fragmentViewed == FragmentViewed.PbxSipAccountDetail });
                        menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_acd_queues), imageId = Resource.Drawable.menu_directory, ViewId = this.GetString(Resource.String.str_menu_acd_queues), isSelected = fragmentViewed == FragmentViewed.PbxAcdQueqe });
                        menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_preferences), imageId = Resource.Drawable.menu_pbx_preferences, ViewId = this.GetString(Resource.String.str_menu_pbx_preferences), isSelected = fragmentViewed == FragmentViewed.PbxPreferences });
                    }
                    else
                    {
                        menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_pbx), imageId = Resource.Drawable.menu_collapse, ViewId = this.GetString(Resource.String.str_menu_pbx) });
                    }
                }
                // The user section has no allow flag, so a named user always gets at least its
                // header, and through it the password and logout entries.
                if (!isUserMenucollapse)
                {
                    menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_user), imageId = Resource.Drawable.menu_expand, ViewId = this.GetString(Resource.String.str_menu_user) });
                    menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_change_password), imageId = Resource.Drawable.menu_change_password, ViewId = this.GetString(Resource.String.str_menu_change_password), isSelected = fragmentViewed == FragmentViewed.PasswordChange });
                    menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_logout), imageId = Resource.Drawable.menu_logout, ViewId = this.GetString(Resource.String.str_menu_logout) });
                }
                else
                {
                    menuList.Add(new MainMenu() { Heading = this.GetString(Resource.String.str_menu_user), imageId = Resource.Drawable.menu_collapse, ViewId = this.GetString(Resource.String.str_menu_user) });
                }
            }
            munuAdapter.NotifyDataSetChanged();
        }

        /// <summary>
        /// The clicked row's tag holds the ViewId that CreateMenu set. Section headers toggle their
        /// own section and collapse the other two, so at most one section is open at a time.
        /// Entries set fragmentViewed after the show request and then rebuild the menu so the
        /// selection highlight moves.
        /// </summary>
        private void OnListItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            // The comparisons below call GetString on the same resources that CreateMenu used for
            // each ViewId, so both sides follow the current locale and keep matching.
            string viewId = e.View.Tag.ToString();
            if (viewId.Equals(this.GetString(Resource.String.str_menu_conferencing)))
            {
                // Example: with conferencing collapsed and PBX open, tapping the conferencing
                // header opens conferencing, collapses PBX and user, and redraws the menu with
                // only that section expanded.
                isConferenceMenucollapse = !isConferenceMenucollapse;
                isPbxMenucollapse = true;
                isUserMenucollapse = true;
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_pbx)))
            {
                isConferenceMenucollapse = true;
                isPbxMenucollapse = !isPbxMenucollapse;
                isUserMenucollapse = true;
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_user)))
            {
                isConferenceMenucollapse = true;
                isPbxMenucollapse = true;
                isUserMenucollapse = !isUserMenucollapse;
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_dashboard)))
            {
                // Unlike the other entries, this shows the conference list already held by this
                // activity directly, without asking dashboardBL to reload it.
                ShowConferenceList();
                fragmentViewed = FragmentViewed.Dashboard;
                dra.CloseDrawer(menuListView);
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_audio_profile)))
            {
                // Each remaining entry follows the same steps: ask dashboardBL for the screen,
                // record it in fragmentViewed, close the drawer, and rebuild the menu so the
                // highlight moves to the new row.
                dashboardBL.AskToShowAudioProfileDashBoard();
                fragmentViewed = FragmentViewed.AudioProfile;
                dra.CloseDrawer(menuListView);
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_contacts_groups)))
            {
                dashboardBL.AskToShowUserContactsGroupView();
                fragmentViewed = FragmentViewed.ContactManagement;
                dra.CloseDrawer(menuListView);
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_preferences)))
            {
                dashboardBL.AskToShowPreferenceView();
                fragmentViewed = FragmentViewed.Preference;
                dra.CloseDrawer(menuListView);
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_conference_logs)))
            {
                dashboardBL.AskToShowConferenceLogsView();
                fragmentViewed = FragmentViewed.ConferenceLogs;
                dra.CloseDrawer(menuListView);
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_conference_recordings)))
            {
                dashboardBL.AskToShowConferenceRecordingLogsView();
                fragmentViewed = FragmentViewed.ConferenceRecordingLog;
                dra.CloseDrawer(menuListView);
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_change_password)))
            {
                dashboardBL.AskToShowChangePassword();
                fragmentViewed = FragmentViewed.PasswordChange;
                dra.CloseDrawer(menuListView);
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_call_logs)))
            {
                dashboardBL.AskToShowPbxCallLogView();
                fragmentViewed = FragmentViewed.PbxCallLog;
                dra.CloseDrawer(menuListView);
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_directory)))
            {
                dashboardBL.AskToShowPbxDirectoryView();
                fragmentViewed = FragmentViewed.PbxDirectory;
                dra.CloseDrawer(menuListView);
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_recordings)))
            {
                // This ViewId belongs to the PBX recordings row. The conference recordings row
                // carries a different ViewId and is handled by the branch further up, even though
                // both rows show the same heading text.
                dashboardBL.AskToShowPbxCallRecordingLogView();
                fragmentViewed = FragmentViewed.PbxCallRecording;
                dra.CloseDrawer(menuListView);
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_voicemails)))
            {
                dashboardBL.AskToShowPbxVoiceMailLogView();
                fragmentViewed = FragmentViewed.PbxVoiceMailRecording;
                dra.CloseDrawer(menuListView);
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_pbx_preferences)))
            {
                dashboardBL.AskToShowPbxPreferencesView();
                fragmentViewed = FragmentViewed.PbxPreferences;
                dra.CloseDrawer(menuListView);
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_acd_queues)))
            {
                dashboardBL.AskToShowUserAcdView();
                fragmentViewed = FragmentViewed.PbxAcdQueqe;
                dra.CloseDrawer(menuListView);
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_sip_account)))
            {
                dashboardBL.AskToShowUserSipDetailView();
                fragmentViewed = FragmentViewed.PbxSipAccountDetail;
                dra.CloseDrawer(menuListView);
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_upcoming_event)))
            {
                dashboardBL.AskToShowUpcomingEvent();
                fragmentViewed = FragmentViewed.UpcomingEvent;
                dra.CloseDrawer(menuListView);
                CreateMenu();
            }
            else if (viewId.Equals(this.GetString(Resource.String.str_menu_logout)))
            {
                // Logout leaves fragmentViewed and the menu as they are. It only asks dashboardBL
                // to log out and closes the drawer.
                dashboardBL.AskToLogout();
                dra.CloseDrawer(menuListView);
            }
        }

        protected override void OnPostCreate(Bundle saveINstanceState)
        {
            base.OnPostCreate(saveINstanceState);
            // Runs after the activity's state has been restored, so the drawer indicator matches
            // whether the drawer is already open.
            mDrawerToggle.SyncState();
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            // The toggle consumes the home item, so tapping it opens or closes the drawer. Any
            // other item falls through to the base handler.
            if (mDrawerToggle.OnOptionsItemSelected(item))
            {
                return true;
            }
            return base.OnOptionsItemSelected(item);
        }

        /// <summary>
        /// From a conferencing sub-screen, back returns to the conference list; for an anonymous
        /// user, back from the audio profile returns to upcoming events; otherwise back closes an
        /// open drawer. In those cases the counter is reset to 0 so the switch below does nothing.
        /// Any other back press shows the exit hint the first time and leaves the activity the
        /// second time.
        /// </summary>
        public override void OnBackPressed()
        {
            // Incremented before any branch runs. A branch that handles the press itself sets the
            // counter back to 0, so only presses that no branch handles count toward exit.
            NumberOfTimeBackButtonClick++;
            // The PBX, user and upcoming-events screens are not in this list, so back from them
            // goes straight to the exit count instead of returning to the dashboard.
            if (!isAnonymousUser && (fragmentViewed == FragmentViewed.AudioProfile || fragmentViewed == FragmentViewed.ContactManagement || fragmentViewed == FragmentViewed.Preference || fragmentViewed == FragmentViewed.ConferenceLogs || fragmentViewed == FragmentViewed.ConferenceRecordingLog))
            {
                ShowConferenceList();
                fragmentViewed = FragmentViewed.Dashboard;
                NumberOfTimeBackButtonClick = 0;
                CreateMenu();
            }
            else if (isAnonymousUser && fragmentViewed == FragmentViewed.AudioProfile)
            {
                dashboardBL.AskToShowUpcomingEvent();
                fragmentViewed = FragmentViewed.UpcomingEvent;
                NumberOfTimeBackButtonClick = 0;
                CreateMenu();
            }
            else if (dra.IsDrawerOpen(menuListView))
            {
                dra.CloseDrawer(menuListView);
                NumberOfTimeBackButtonClick = 0;
            }
            // Example: on the dashboard with the drawer closed, the first press gives 1 and shows
            // the hint, and the second gives 2 and lets the base handler leave the activity.
            switch (NumberOfTimeBackButtonClick)
            {
                case 1:
                    Toast.MakeText(this, Resource.String.str_back_press_exit_message, ToastLength.Long).Show();
                    break;
                case 2:
                    base.OnBackPressed();
                    break;
            }
        }

        /// <summary>
        /// The pause flag is read by OnResume in this activity and, through SharedObjects,
        /// elsewhere. OnDestroy clears it so a finished dashboard does not leave it set.
        /// </summary>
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

        #region Fragment - DashBoardFragment

        /// <summary>
        /// Shows the conference list through ConferenceAdapter, reading the parent's conferences,
        /// startTime and dashboardBL directly; the parent must have set conferences first or
        /// OnCreateView throws.
        /// </summary>
        internal class DashBoardFragment : global::Android.App.Fragment
        {

            private ListView conferenceListView;

            private TextView textNoConferences;

            private Button buttonSchedule;

            /// <summary>
            /// The parent activity. As a nested class, the fragment reads its private conferences,
            /// startTime and dashboardBL fields directly instead of through properties.
            /// </summary>
            private MainDashboard obj;

            public DashBoardFragment(MainDashboard obj)
            {
                this.obj = obj;
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {

                // Inflated with a null root, so the view is not attached to the container here;
                // the fragment system adds it once OnCreateView returns.
                View v = inflater.Inflate(Resource.Layout.lay_conference_dashboard, null);

                conferenceListView = v.FindViewById<ListView>(Resource.Id.lay_conference_dashboard_listview);

                textNoConferences = v.FindViewById<TextView>(Resource.Id.lay_conference_dashboard_errormsg);

                // Example: an empty conference list shows the no-conferences text above an empty
                // list, and any entry hides that text.
                if (obj.conferences.Count == 0)
                {
                    textNoConferences.Visibility = ViewStates.Visible;
                }
                else
                {
                    textNoConferences.Visibility = ViewStates.Gone;
                }
                buttonSchedule = v.FindViewById<Button>(Resource.Id.lay_conference_dashboard_btn_schedule);
                // Asks the business object to start scheduling; nothing in this fragment changes
                // on the tap.
                buttonSchedule.Click += delegate
                {
                    obj.dashboardBL.AskToScheduleConference();
                };
                // The adapter also gets dashboardBL, so actions inside rows can reach the business
                // object without going through this fragment.
                ConferenceAdapter adapter = new ConferenceAdapter(Activity, obj.conferences, obj.startTime, obj.dashboardBL);
                conferenceListView.Adapter = adapter;
                conferenceListView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnListItemClickDashBoard);

                return v;
            }

            private void OnListItemClickDashBoard(object sender, AdapterView.ItemClickEventArgs e)
            {
                // e.Position indexes conferences directly, so the adapter has to present
                // conferences in the same order and without filtering, or a tap opens the wrong
                // conference.
                obj.dashboardBL.AskToViewDetail(obj.conferences[e.Position].Id);
            }
        }
        #endregion
        #region Fragment - AudioProfileDashboard
        /// <summary>
        /// Lists audio profiles. The constructor registers with the business object, and that
        /// registration is expected to set AudioProfile before the view is created, because both
        /// OnCreateView and OnResume use the list.
        /// </summary>
        internal class AudioProfileFragment : global::Android.App.Fragment, IViewAudioProfileDashboard
        {
            private ListView listViewAudioProfile;
            private BlAudioProfileDashboard blAudioProfileDashboard;
            /// <summary>
            /// Set through AudioProfile by the business object. The adapter, the empty-state check
            /// and the item click handler all read this one field.
            /// </summary>
            private List<EnAudioProfile> audioProfile;
            private MyAudioProfileAdapter listOfAudioProfile;
            private Button createProfile;
            private TextView textNoProfiles;
            public List<EnAudioProfile> AudioProfile
            {
                get { return this.audioProfile; }
                set { this.audioProfile = value; }
            }

            public void ShowError(string error)
            {
                // An empty string means no error, so only a non-empty string is shown. A null
                // error passes this test and goes on to Alert.ShowError.
                if (error != string.Empty)
                    Alert.ShowError(Activity, error);
            }

            /// <summary>
            /// Add mode passes only the title resource. Unlike edit mode below, no business object
            /// is placed in SharedObjects.
            /// </summary>
            public void ShowAddAudioProfileView()
            {
                Intent addAudioProfile = new Intent(Activity, typeof(AddEditAudioProfile));
                addAudioProfile.PutExtra("titleId", Resource.String.lbl_audio_profile_addAP);
                StartActivity(addAudioProfile);
            }

            /// <summary>
            /// Edit mode stores the business object in AddEditAudioProfileBl before opening the
            /// same activity with the edit title.
            /// </summary>
            public void ShowEditAudioProfileView(BlAddEditAudioProfile blAddEditAudioProfile)
            {
                SharedObjects.AddEditAudioProfileBl = blAddEditAudioProfile;
                Intent editAudioProfile = new Intent(Activity, typeof(AddEditAudioProfile));
                editAudioProfile.PutExtra("titleId", Resource.String.lbl_audio_profile_editAP);
                StartActivity(editAudioProfile);
            }

            /// <summary>
            /// Places a call straight away with ACTION_CALL. A '#' in a tel: URI would be read as a
            /// fragment, so it is percent-encoded as %23. On Android 6 and above without
            /// CALL_PHONE, the method asks for the permission and returns empty without calling, so
            /// the user has to tap again once it is granted. Returns the exception text on failure
            /// and empty otherwise.
            /// </summary>
            public string JoinConference(string number)
            {
                // Example: 5551234#99# becomes 5551234%2399%23 before it is put into the tel: URI.
                number = number.Replace("#","%23");
                try
                {
                    if (AndroidPermission.IsMarshmallowOrAbove())
                    {
                        if (AndroidPermission.CheckCallingPermission(Activity))
                        {
                            Intent callIntent = new Intent(Intent.ActionCall);
                            callIntent.SetData(global::Android.Net.Uri.Parse("tel:" + number));
                            StartActivity(callIntent);
                        }
                        else
                        {
                            AndroidPermission.RequestCallPhonePermission(Activity);
                        }
                    }
                    else
                    {
                        // Before Android 6, CALL_PHONE comes from the manifest at install time, so
                        // the call is placed without a run-time check.
                        Intent callIntent = new Intent(Intent.ActionCall);
                        callIntent.SetData(global::Android.Net.Uri.Parse("tel:" + number));
                        StartActivity(callIntent);
                    }
                    return string.Empty;
                }
                catch (Exception ex)
                {
                    // ex.ToString includes the exception type and the stack trace, not only the
                    // message.
                    return ex.ToString();
                }
            }

            public AudioProfileFragment(BlAudioProfileDashboard blAudioProfileDashboard)
            {
                this.blAudioProfileDashboard = blAudioProfileDashboard;
                blAudioProfileDashboard.AddView(this);
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {

                View v = inflater.Inflate(Resource.Layout.lay_audioprofile_dashboard, null);
                // Lets this fragment take part in the options menu; OnOptionsItemSelected below
                // only defers to the base.
                SetHasOptionsMenu(true);

                listViewAudioProfile = v.FindViewById<ListView>(Resource.Id.lay_audioprofile_dashboard_audioProfileListView);
                createProfile = v.FindViewById<Button>(Resource.Id.lay_audioprofile_dashboard_btn_createProfile);
                createProfile.SetTypeface(taltanexFont.font, TypefaceStyle.Bold);
                // Built with whatever audioProfile holds at this moment. OnResume rebuilds the
                // adapter after the reload, so the list shown is the reloaded one.
                listOfAudioProfile = new MyAudioProfileAdapter(Activity, audioProfile, blAudioProfileDashboard);
                listViewAudioProfile.Adapter = listOfAudioProfile;
                listViewAudioProfile.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnListItemClick_AudioProfile);
                textNoProfiles = v.FindViewById<TextView>(Resource.Id.lay_audioprofile_dashboard_errormsg);

                createProfile.Click +=
                delegate
                {
                    blAudioProfileDashboard.AskToShowAddAudioProfile();
                };
                return v;
            }

            /// <summary>
            /// Reloads from the business object each time the fragment comes back into view, for
            /// example after returning from AddEditAudioProfile, and rebuilds the adapter with the
            /// refreshed list.
            /// </summary>
            public override void OnResume()
            {
                base.OnResume();
                blAudioProfileDashboard.ReloadData();
                // Calls the fragment's own UpdateConferenceList, which rebuilds the audio profile
                // adapter and empty label. It is not the activity's method of the same name.
                UpdateConferenceList();
            }

            private void UpdateConferenceList()
            {
                // The list view is assigned only in OnCreateView, so this guard covers a call
                // before the view exists.
                if (this.listViewAudioProfile != null)
                {
                    this.listOfAudioProfile = new MyAudioProfileAdapter(Activity, audioProfile, blAudioProfileDashboard);
                    this.listViewAudioProfile.Adapter = this.listOfAudioProfile;
                }
                // This runs even when listViewAudioProfile is null, and it dereferences
                // audioProfile and textNoProfiles.
                if (this.audioProfile.Count == 0)
                {
                    this.textNoProfiles.Visibility = ViewStates.Visible;
                }
                else
                {
                    this.textNoProfiles.Visibility = ViewStates.Gone;
                }
            }

            private void OnListItemClick_AudioProfile(object sender, AdapterView.ItemClickEventArgs e)
            {
                // The clicked position indexes audioProfile, the same list that was handed to the
                // adapter, so both must stay in the same order.
                blAudioProfileDashboard.AskToShowEditAudioProfile(audioProfile[e.Position]);
            }

            public override bool OnOptionsItemSelected(IMenuItem item)
            {
                return base.OnOptionsItemSelected(item);
            }
        }
        #endregion
        #region Fragment - ContactAndGroupManagement

        /// <summary>
        /// Hosts the Contacts and Groups screens as action bar tabs. Tab 0 loads ContactDashboard
        /// and tab 1 loads GroupsDashboard into the child container; adding the first tab selects
        /// it, which shows the contacts list.
        /// </summary>
        internal class ContactAndGroupManagement : global::Android.App.Fragment
        {
            /// <summary>
            /// Read only in OnDestroy, to check fragmentViewed.
            /// </summary>
            private MainDashboard obj;
            private BlUserContactsGroups blUserContactsGroups;
            private BlUserContact blUserContact;
            public ContactAndGroupManagement(BlUserContactsGroups blUserContactsGroups, BlUserContact blUserContact, MainDashboard obj)
            {
                this.blUserContactsGroups = blUserContactsGroups;
                this.blUserContact = blUserContact;
                this.obj = obj;
            }

            private void AddTabToActionBar(int labelResourceId)
            {
                // Tabs live on the activity's action bar, not in this fragment's layout. They
                // remain after the fragment is gone unless OnDestroy removes them.
                global::Android.App.ActionBar.Tab tab = Activity.ActionBar.NewTab()
                                        .SetText(labelResourceId);
                // One handler serves both tabs and picks the screen by the tab's position.
                tab.TabSelected += TabOnTabSelected;
                Activity.ActionBar.AddTab(tab);
            }

            private void TabOnTabSelected(object sender, global::Android.App.ActionBar.TabEventArgs tabEventArgs)
            {
                global::Android.App.ActionBar.Tab tab = (global::Android.App.ActionBar.Tab)sender;
                switch (tab.Position)
                {
                    case 0:
                        // A new child fragment is created on each selection, so going back to a
                        // tab builds its screen from scratch and loads its data again.
                        this.showFragment(new ContactDashboard(blUserContact));
                        break;
                    case 1:
                        this.showFragment(new GroupsDashboard(blUserContactsGroups));
                        break;
                    default:
                        break;
                }
            }

            private void showFragment(global::Android.App.Fragment obj)
            {
                // This is the FragmentManager the fragment belongs to, which is the activity's.
                // The container id is therefore looked up in the activity's view tree, where this
                // fragment's layout sits once it is attached.
                global::Android.App.FragmentManager manager = this.FragmentManager;
                global::Android.App.FragmentTransaction transaction = manager.BeginTransaction();
                transaction.Replace(Resource.Id.lay_user_contact_and_group_management_fragment_container, obj);
                transaction.Commit();
            }
            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View v = inflater.Inflate(Resource.Layout.lay_user_contact_and_group_management, null);

                // When the bar is already in tab mode (left by another tabbed fragment that
                // skipped its teardown), the old tabs are cleared instead of switching modes, so
                // the new tabs are not added next to stale ones.
                if (Activity.ActionBar.NavigationMode == ActionBarNavigationMode.Tabs)
                {
                    Activity.ActionBar.RemoveAllTabs();
                }
                else
                {
                    Activity.ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
                }

                AddTabToActionBar(Resource.String.str_user_contact_and_group_management_contacttab);
                AddTabToActionBar(Resource.String.str_user_contact_and_group_management_groupstab);


                return v;
            }

            /// <summary>
            /// Tabs are torn down only when the next screen is not one of the three tabbed screens
            /// (contacts, upcoming events, preferences), since those rebuild the tabs themselves.
            /// This relies on fragmentViewed already being set to the next screen before this
            /// fragment is destroyed.
            /// </summary>
            public override void OnDestroy()
            {
                base.OnDestroy();
                if (obj.fragmentViewed != FragmentViewed.UpcomingEvent && obj.fragmentViewed != FragmentViewed.Preference && obj.fragmentViewed != FragmentViewed.ContactManagement)
                {
                    Activity.ActionBar.RemoveAllTabs();
                    Activity.ActionBar.NavigationMode = ActionBarNavigationMode.Standard;
                }
            }
        }

        #endregion

        #region Group Dashboard Fragment

        /// <summary>
        /// The group list loads in the background when the view is created:
        /// AddContactsGroupsDashboardView runs in the StatusDialog task and fills UserGroups, and
        /// the result callback builds the adapter.
        /// </summary>
        internal class GroupsDashboard : global::Android.App.Fragment, IViewUserContactsGroupsDashboard
        {
            private ListView groupListView;
            public List<ConferenceParticipant> UserContacts { get; set; }
            /// <summary>
            /// Null until the business object sets UserGroups during the load. ReloadGroups and the
            /// load callback both check for null before using it.
            /// </summary>
            private List<ConferenceContactGroup> userGroups;
            public List<ConferenceContactGroup> UserGroups
            {
                get
                {
                    return this.userGroups;
                }
                set
                {
                    this.userGroups = value;
                }
            }

            private GroupDashboardAdapter groupDashboardAdapter;

            private BlUserContactsGroups blUserContactsGroups;

            private Button createGroup;

            private EditText txtGroupSearch;

            private TextView textNoGroups;

            public void ShowError(string error)
            {
                // Errors and messages use the same dialog, with no extra button actions.
                SelvabexDialogBox.Show(Activity, error, null, null, null);
            }

            public void ShowMessage(string message)
            {
                SelvabexDialogBox.Show(Activity, message, null, null, null);
            }

            /// <summary>
            /// Does nothing while the groups have not been loaded (null).
            /// </summary>
            public void ReloadGroups()
            {
                if (userGroups != null)
                {
                    // Builds a new adapter over the current list, so a filter that replaces
                    // userGroups and then calls this method shows its result at once.
                    groupDashboardAdapter = new GroupDashboardAdapter(Activity, userGroups);
                    groupListView.Adapter = groupDashboardAdapter;

                    if (userGroups.Count == 0)
                    {
                        textNoGroups.Visibility = ViewStates.Visible;
                    }
                    else
                    {
                        textNoGroups.Visibility = ViewStates.Gone;
                    }
                }
            }
            public void ShowUserConferenceGroupDetailView(BlUserContactsGroups blUserContactsGroups)
            {
                // The group detail business object goes into the EditScheduleBl slot, not
                // AddEditGroup, so GroupDetails is expected to read it from there.
                SharedObjects.EditScheduleBl = blUserContactsGroups;
                Intent GroupDetail = new Intent(Activity, typeof(GroupDetails));
                StartActivity(GroupDetail);
            }

            public void ShowUserConferenceGroupAddView(BlUserContactsGroups blUserContactsGroups)
            {
                // Add mode uses the AddEditGroup slot and the SaveGroup extra; the detail view
                // above uses EditScheduleBl instead.
                SharedObjects.AddEditGroup = blUserContactsGroups;
                Intent GroupDetail = new Intent(Activity, typeof(GroupDetailsAddEdit));
                GroupDetail.PutExtra("SaveGroup", true);
                StartActivity(GroupDetail);

            }

            public GroupsDashboard(BlUserContactsGroups blUserContactsGroups)
            {
                this.blUserContactsGroups = blUserContactsGroups;
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {

                View v = inflater.Inflate(Resource.Layout.lay_usergroup_dashboard, null);
                SetHasOptionsMenu(true);
                groupListView = v.FindViewById<ListView>(Resource.Id.lay_usergroup_dashboard_grouplistview);
                createGroup = v.FindViewById<Button>(Resource.Id.lay_usergroup_dashboard_btn_creategroup);
                txtGroupSearch = v.FindViewById<EditText>(Resource.Id.contact_searchtext);
                textNoGroups = v.FindViewById<TextView>(Resource.Id.lay_usergroup_dashboard_tv_errormsg);


                SetCustomFont();
                // Hidden until the load result decides whether any groups exist.
                textNoGroups.Visibility = ViewStates.Gone;

                StatusDialog showStatusDialog = new StatusDialog(Activity, new TaskFunction(() =>
                {
                    blUserContactsGroups.AddContactsGroupsDashboardView(this);
                }), new ReturnFunction((networkError, errorMessage) =>
                {

                    // A positive errorMessage is a string resource id; 0 means success.
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this.Activity, this.Activity.GetString(errorMessage));
                    }
                    else
                    {
                        // A null list after a successful load is treated like an empty one: only
                        // the no-groups text is shown.
                        if (userGroups != null)
                        {
                            groupDashboardAdapter = new GroupDashboardAdapter(Activity, userGroups);
                            groupListView.Adapter = groupDashboardAdapter;

                            if (userGroups.Count == 0)
                            {
                                textNoGroups.Visibility = ViewStates.Visible;
                            }
                            else
                            {
                                textNoGroups.Visibility = ViewStates.Gone;
                            }
                        }
                        else
                        {
                            textNoGroups.Visibility = ViewStates.Visible;
                        }

                    }
                }), this.Activity.GetString(Resource.String.str_general_dialog_message));
                showStatusDialog.Start();

                groupListView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(OnListItemClick_GroupDashborad);

                createGroup.Click +=
                delegate
                {
                    blUserContactsGroups.AskToShowAddGroup();
                };

                // Fires on every character change, so each keystroke asks the business object to
                // filter again with the whole current text.
                txtGroupSearch.TextChanged +=
                delegate
                {
                    blUserContactsGroups.FiterGroupDashboard(txtGroupSearch.Text);
                };

                return v;
            }

            public override void OnResume()
            {
                base.OnResume();
            }

            private void OnListItemClick_GroupDashborad(object sender, AdapterView.ItemClickEventArgs e)
            {
                // The clicked index is used on userGroups, so filtering has to replace userGroups
                // and the adapter together to keep positions lined up.
                blUserContactsGroups.AskToShowGroupDetail(userGroups[e.Position]);
            }

            public override void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater)
            {
                base.OnCreateOptionsMenu(menu, inflater);
            }

            public override bool OnOptionsItemSelected(IMenuItem item)
            {
                int itemId_ = item.ItemId;
                // Handles the add item when the menu includes it. OnCreateOptionsMenu above
                // inflates nothing of its own.
                if (itemId_ == Resource.Id.menu_adduser_add)
                {
                    blUserContactsGroups.AskToShowAddGroup();
                    return true;
                }
                else
                {
                    return base.OnOptionsItemSelected(item);
                }
            }

            private void SetCustomFont()
            {
                CustomisePropertyOfControl.SetCustomiseNormalFont(txtGroupSearch);
                CustomisePropertyOfControl.SetCustomiseNormalFont(textNoGroups);
                CustomisePropertyOfControl.SetCustomiseNormalFont(createGroup);
            }
        }

        #endregion

        #region Fragment - ContactDashboard

        /// <summary>
        /// Contacts list. Contacts, FilterKey and PhoneContactSynced are filled by the business
        /// object: AddView runs in the background, and AfterAddShowUserView is expected to call
        /// ReloadView.
        /// </summary>
        internal class ContactDashboard : global::Android.App.Fragment, IViewUserContactsShow
        {

            private TextView lblWarningMsg;
            private EditText txtSearch;
            private ListView listviewOfContacts;
            private Button btnCreateContact;
            private Button btnSyncPhonebook;

            /// <summary>
            /// Shown by ReloadView and indexed by click position in ListviewOfContacts_ItemClick,
            /// so filtering has to replace it together with the adapter.
            /// </summary>
            public List<ConferenceParticipant> Contacts { get; set; }
            public string FilterKey { get; set; }
            /// <summary>
            /// Flipped by SyncPhonebook before the work starts. ReloadView and the sync button
            /// click read it to choose their texts.
            /// </summary>
            public bool PhoneContactSynced { get; set; }
            private ContactDashboardAdapter contactDashboardAdapter;

            private BlUserContact blUserContact;

            public void ShowMessage(string message)
            {
                Toast.MakeText(Activity, message, ToastLength.Long).Show();
            }

            public ContactDashboard(BlUserContact blUserContact)
            {
                this.blUserContact = blUserContact;
            }

            /// <summary>
            /// Contacts must be non-null here. The sync button text shows the action the user can
            /// take next (unsync when already synced).
            /// </summary>
            public void ReloadView()
            {

                contactDashboardAdapter = new ContactDashboardAdapter(Activity, Contacts);
                listviewOfContacts.Adapter = contactDashboardAdapter;

                // Example: zero contacts shows the warning text; one or more hides it.
                if (Contacts.Count > 0)
                {
                    this.lblWarningMsg.Visibility = ViewStates.Gone;
                }
                else
                {
                    this.lblWarningMsg.Visibility = ViewStates.Visible;
                }
                if (PhoneContactSynced)
                {
                    this.btnSyncPhonebook.Text = this.GetString(Resource.String.str_user_contact_unsync_phonebook);
                }
                else
                {
                    this.btnSyncPhonebook.Text = this.GetString(Resource.String.str_user_contact_sync_phonebook);
                }
            }

            public void ShowAddContactView(BlUserContact bl)
            {
                // Add and edit share the AddEditContact slot and differ only in the target
                // activity.
                SharedObjects.AddEditContact = bl;
                Intent addEditContact = new Intent(this.Activity, typeof(ContactAdd));
                StartActivity(addEditContact);
            }
            public void ShowEditContactView(BlUserContact bl)
            {
                SharedObjects.AddEditContact = bl;
                Intent addEditContact = new Intent(this.Activity, typeof(ContactEdit));
                StartActivity(addEditContact);

            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View v = inflater.Inflate(Resource.Layout.lay_usercontact_dashboard, null);
                lblWarningMsg = v.FindViewById<TextView>(Resource.Id.lay_usercontact_dashboard_tv_errormsg);
                txtSearch = v.FindViewById<EditText>(Resource.Id.lay_usercontact_dashboard_et_findcontact);
                listviewOfContacts = v.FindViewById<ListView>(Resource.Id.lay_usercontact_dashboard_lv_usercontact);
                btnCreateContact = v.FindViewById<Button>(Resource.Id.lay_usercontact_dashboard_btn_createcontact);
                btnSyncPhonebook = v.FindViewById<Button>(Resource.Id.lay_usercontact_dashboard_btn_syncphonbook);

                // Hidden until ReloadView decides, after the background load.
                lblWarningMsg.Visibility = ViewStates.Gone;

                StatusDialog showStatusDialog = new StatusDialog(this.Activity, new TaskFunction(() =>
                {
                    blUserContact.AddView(this);
                }), new ReturnFunction((networkError, errorMessage) =>
                {

                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this.Activity, this.Activity.GetString(errorMessage));
                    }
                    else
                    {
                        blUserContact.AfterAddShowUserView();
                    }
                }), this.Activity.GetString(Resource.String.str_general_dialog_message));
                showStatusDialog.Start();

                // PhoneContactSynced is only set by the background AddView task, which has not
                // finished at this point, so this usually shows the default false label until
                // ReloadView runs.
                if (PhoneContactSynced)
                {
                    this.btnSyncPhonebook.Text = this.GetString(Resource.String.str_user_contact_unsync_phonebook);
                }
                else
                {
                    this.btnSyncPhonebook.Text = this.GetString(Resource.String.str_user_contact_sync_phonebook);
                }

                txtSearch.TextChanged += TxtSearch_TextChanged;
                btnCreateContact.Click += BtnCreateContact_Click;
                listviewOfContacts.ItemClick += ListviewOfContacts_ItemClick;
                btnSyncPhonebook.Click += BtnSyncPhonebook_Click;

                return v;

            }
            /// <summary>
            /// The flag is flipped before the work runs, so the business object sees the target
            /// state. Syncing runs under a progress dialog; unsyncing runs at once on the calling
            /// thread.
            /// </summary>
            public void SyncPhonebook()
            {
                PhoneContactSynced = !PhoneContactSynced;
                if (PhoneContactSynced)
                {
                    StatusDialog saveStatusDialog = new StatusDialog(this.Activity, new TaskFunction(() =>
                    {
                        // RequestSyncContact runs as the StatusDialog task and
                        // AfterRequestSyncContact in the result callback, the same split used by
                        // the loads in this file.
                        blUserContact.RequestSyncContact();
                    }), new ReturnFunction((networkError, errorMessage) =>
                    {

                        if (errorMessage > 0)
                        {
                            Alert.ShowError(this.Activity, this.GetString(errorMessage));
                        }
                        else
                        {
                            blUserContact.AfterRequestSyncContact();
                        }
                    }), this.Activity.GetString(Resource.String.str_general_dialog_message));
                    saveStatusDialog.Start();
                }
                else
                {
                    blUserContact.UnSyncContact();
                }
            }
            private void BtnSyncPhonebook_Click(object sender, EventArgs e)
            {
                // The confirmation text follows the current state: the disable message when
                // synced, the enable message otherwise.
                var messageText = this.PhoneContactSynced ? this.GetString(Resource.String.str_perference_sync_contact_message_disable) : this.GetString(Resource.String.str_perference_sync_contact_message);
               
                // On Android 6 and above, syncing needs READ_CONTACTS; without it the user only
                // gets a message and nothing changes, in either direction.
                if (AndroidPermission.IsMarshmallowOrAbove())
                {
                    if (ContextCompat.CheckSelfPermission(this.Activity, global::Android.Manifest.Permission.ReadContacts) != global::Android.Content.PM.Permission.Granted)
                    {
                        ShowMessage(this.GetString(Resource.String.str_perference_sync_contact_message_permission));
                        return;
                    }
                }
                // Confirm runs SyncPhonebook. The cancel callback is empty, so cancelling leaves
                // PhoneContactSynced unchanged.
                SelvabexDialogBox.Show(Activity, messageText, null, () =>
                {
                        SyncPhonebook();
                    }, () =>
                    {
                    });
                
            }

            private void ListviewOfContacts_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                blUserContact.AskToShowEditUserContact(this.Contacts[e.Position]);
            }

            private void BtnCreateContact_Click(object sender, EventArgs e)
            {
                blUserContact.AskToShowAddUserContact();
            }

            /// <summary>
            /// FilterKey is set before FilterContacts, since the business object reads the filter
            /// text back from this view.
            /// </summary>
            private void TxtSearch_TextChanged(object sender, TextChangedEventArgs e)
            {
                this.FilterKey = txtSearch.Text;
                blUserContact.FilterContacts();
            }

            private void SetCustomFont()
            {
                CustomisePropertyOfControl.SetCustomiseNormalFont(this.lblWarningMsg);
                CustomisePropertyOfControl.SetCustomiseNormalFont(this.txtSearch);
                CustomisePropertyOfControl.SetCustomiseNormalFont(this.btnCreateContact);
            } 
        }

        #endregion

        #region Implementation of Upcoming Event
        /// <summary>
        /// Hosts the Own and Other upcoming events tabs. CalenderEvents and ConferenceEvents are
        /// read by both child fragments and have to be non-null before a tab is selected.
        /// IsViewAdded records whether the business object has loaded events; it stays false while
        /// calendar permission is missing.
        /// </summary>
        internal class UpcomingEvent : global::Android.App.Fragment, IViewUpcomingEvent
        {
            /// <summary>
            /// Set by the child fragments when a row is chosen, before the details view is
            /// requested.
            /// </summary>
            public Selvabex.Fenvetor.Mobile.Apps.Shared.Common.CalendarEvent SelectedEvent { get; set; }

            public List<CalendarEvent> CalenderEvents { get; set; }

            public List<CalendarEvent> ConferenceEvents { get; set; }

            /// <summary>
            /// The number of days of events loaded so far. Both child fragments put it into their
            /// [XXXX] labels.
            /// </summary>
            public int EventLoadedDays { get; set; }

            public bool IsViewAdded { get; set; }

            /// <summary>
            /// Public so the child fragments can call GetMore and pass it on to their adapters.
            /// </summary>
            public BlUpcomingEvent blUpcomingEvent;

            private OwnUpcomingEvent ownUpcomingEvent;

            private OtherUpcomingEvent otherUpcomingEvent;

            private MainDashboard obj;

            public UpcomingEvent(BlUpcomingEvent blUpcomingEvent, MainDashboard obj)
            {
                this.blUpcomingEvent = blUpcomingEvent;
                this.obj = obj;
            }

            /// <summary>
            /// Only the child fragment that currently exists is refreshed; tab selection keeps one
            /// of the two and sets the other to null.
            /// </summary>
            public void ReloadTable()
            {
                // The child's adapter field is checked as well, because it is set only once the
                // child's OnCreateView has run.
                if (ownUpcomingEvent != null && ownUpcomingEvent.ownUpcomingEventAdapter != null)
                {
                    // The new adapter gets the same selection callback the child uses, so taps
                    // keep writing SelectedEvent on this parent.
                    this.ownUpcomingEvent.ownUpcomingEvantList.Adapter = new OwnUpcomingEventAdapter(Activity, ConferenceEvents, blUpcomingEvent, this.ownUpcomingEvent.setSelectedCalendraEvent);
                }
                if (this.otherUpcomingEvent != null && this.otherUpcomingEvent.otherUpcomingEventAdapter != null)
                {
                    // The Other tab's adapter takes only the activity and CalenderEvents; taps are
                    // handled by the child's list view handler instead.
                    this.otherUpcomingEvent.listview.Adapter = new OtherUpcomingEventListAdapter(Activity, CalenderEvents);
                }
            }

            public void ShowOwnUpcomingViewDetail()
            {
                // Both detail views use the UpcomingEventDetails slot and differ only in the
                // target activity.
                SharedObjects.UpcomingEventDetails = blUpcomingEvent;
                Intent addEditContact = new Intent(this.Activity, typeof(OwnUpcomingEventDetails));
                StartActivity(addEditContact);
            }

            public void ShowOtherUpcomingViewDetail()
            {
                SharedObjects.UpcomingEventDetails = blUpcomingEvent;
                Intent addEditContact = new Intent(this.Activity, typeof(OtherUpcomingEventDetails));
                StartActivity(addEditContact);
            }

            /// <summary>
            /// The same hand-off as MainDashboard's IViewDashboard.ShowDtmfProfileView, started
            /// from this fragment with the host activity as context.
            /// </summary>
            public void ShowDtmfProfileView(BlDtmfProfile blDtmfProfile)
            {
                SharedObjects.DtmfProfileBl = blDtmfProfile;
                Intent dtmfProfile = new Intent(Activity, typeof(ConfDtmfProfile));
                StartActivity(dtmfProfile);
                
            }

            public void ShowError(string error)
            {
                // The confirm callback is empty, so the dialog only informs.
                SelvabexDialogBox.Show(Activity, error, null, () =>
                {
                }, null);
            }

            private void AddTabToActionBar(int labelResourceId)
            {
                global::Android.App.ActionBar.Tab tab = Activity.ActionBar.NewTab()
                                        .SetText(labelResourceId);
                tab.TabSelected += TabOnTabSelected;
                Activity.ActionBar.AddTab(tab);
            }

            private void showFragment(global::Android.App.Fragment obj)
            {
                global::Android.App.FragmentManager manager = this.FragmentManager;
                global::Android.App.FragmentTransaction transaction = manager.BeginTransaction();
                // Same activity-level FragmentManager pattern as ContactAndGroupManagement,
                // targeting this fragment's own child container.
                transaction.Replace(Resource.Id.lay_upcoming_event_container_fragment, obj);
                transaction.Commit();
            }

            private void TabOnTabSelected(object sender, global::Android.App.ActionBar.TabEventArgs tabEventArgs)
            {
                global::Android.App.ActionBar.Tab tab = (global::Android.App.ActionBar.Tab)sender;
                switch (tab.Position)
                {
                    // A new child fragment is created on every tab switch, and the other one is
                    // set to null so ReloadTable skips it.
                    case 0:
                        this.ownUpcomingEvent = new OwnUpcomingEvent(this);
                        this.otherUpcomingEvent = null;
                        this.showFragment(this.ownUpcomingEvent);
                        break;
                    case 1:
                        this.otherUpcomingEvent = new OtherUpcomingEvent(this);
                        this.ownUpcomingEvent = null;
                        this.showFragment(this.otherUpcomingEvent);
                        break;
                    default:
                        break;
                }
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                // Reset each time the view is created, so a rebuilt fragment loads events again.
                IsViewAdded = false;
                View v = inflater.Inflate(Resource.Layout.lay_upcoming_event_fragment, null);

                // Same tab-mode rule as ContactAndGroupManagement: clear leftover tabs, or switch
                // into tab mode.
                if (Activity.ActionBar.NavigationMode == ActionBarNavigationMode.Tabs)
                {
                    Activity.ActionBar.RemoveAllTabs();
                }
                else
                {
                    Activity.ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
                }

                // Tabs are added before the lists are set below. This works because the child's
                // view is built only when the replace transaction runs later.
                AddTabToActionBar(Resource.String.lbl_upcoming_event_schedule_conference_tab_ownconference);
                AddTabToActionBar(Resource.String.lbl_upcoming_event_schedule_conference_tab_otherconference);
                // Without calendar permission, empty lists are put in place so the child fragments
                // can render, and permission is requested. Events load later through AddView,
                // which the "get more" buttons call while IsViewAdded is false.
                if (AndroidPermission.IsMarshmallowOrAbove())
                {
                    if (ContextCompat.CheckSelfPermission(this.Activity, global::Android.Manifest.Permission.ReadCalendar) != global::Android.Content.PM.Permission.Granted)
                    {
                        CalenderEvents = new List<CalendarEvent>();
                        ConferenceEvents = new List<CalendarEvent>();
                        AndroidPermission.RequestCalendraPermission(this.Activity);
                    }
                    else
                    {
                        // IsViewAdded is set only after AddView returns, so if AddView throws it
                        // stays false and a later get-more tap tries AddView again.
                        blUpcomingEvent.AddView(this);
                        IsViewAdded = true;
                    }
                }
                else
                {

                    blUpcomingEvent.AddView(this);
                    IsViewAdded = true;
                }

                return v;
            }

            public void AddView()
            {
                blUpcomingEvent.AddView(this);
                IsViewAdded = true;
            }
            public override void OnDestroy()
            {
                base.OnDestroy();
                // Same teardown rule as ContactAndGroupManagement: tabs are kept only when moving
                // to another tabbed screen.
                if (obj.fragmentViewed != FragmentViewed.ContactManagement && obj.fragmentViewed != FragmentViewed.Preference && obj.fragmentViewed != FragmentViewed.UpcomingEvent)
                {
                    Activity.ActionBar.RemoveAllTabs();
                    Activity.ActionBar.NavigationMode = ActionBarNavigationMode.Standard;
                }
            }

            private void SetCustomFont()
            {
            }
        }

        /// <summary>
        /// The user's own conference events from the parent's ConferenceEvents. "[XXXX]" in the
        /// labels is replaced by the number of days loaded so far (EventLoadedDays).
        /// </summary>
        internal class OwnUpcomingEvent : global::Android.App.Fragment
        {
            private UpcomingEvent UpcomingEvent;
            /// <summary>
            /// Public so the parent's ReloadTable can tell whether this child's view has been
            /// built.
            /// </summary>
            public OwnUpcomingEventAdapter ownUpcomingEventAdapter;
            private Button btngetMore;
            /// <summary>
            /// Public so ReloadTable can set a new adapter on it.
            /// </summary>
            public ListView ownUpcomingEvantList;
            private TextView lblInformation;
            private TextView lblNoUpcomingEventAvailable;

            public OwnUpcomingEvent(UpcomingEvent UpcomingEvent)
            {
                this.UpcomingEvent = UpcomingEvent;
            }

            /// <summary>
            /// Passed to the adapter as a callback; it writes the chosen event into the parent.
            /// </summary>
            public void setSelectedCalendraEvent(Selvabex.Fenvetor.Mobile.Apps.Shared.Common.CalendarEvent calendarEvent)
            {
                this.UpcomingEvent.SelectedEvent = calendarEvent;

            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View v = inflater.Inflate(Resource.Layout.lay_own_upcoming_event, null);
                ownUpcomingEvantList = v.FindViewById<ListView>(Resource.Id.lay_own_upcoming_event_listview);
                btngetMore = v.FindViewById<Button>(Resource.Id.lay_own_upcoming_event_button_getmore);
                lblInformation = v.FindViewById<TextView>(Resource.Id.lay_own_upcoming_event_lbl_info);
                lblNoUpcomingEventAvailable = v.FindViewById<TextView>(Resource.Id.lay_own_upcoming_event_lbl_no_conference);
                // Example: EventLoadedDays 30 replaces [XXXX] with 30 in both labels.
                lblNoUpcomingEventAvailable.Text = this.GetString(Resource.String.lbl_upcoming_event_no_event_available).Replace("[XXXX]", UpcomingEvent.EventLoadedDays.ToString());
                this.lblInformation.Text = this.GetString(Resource.String.lbl_upcoming_event_availableDays_message).Replace("[XXXX]", UpcomingEvent.EventLoadedDays.ToString());
                // A count of 0 shows the no-events text and hides the info line; any events do the
                // reverse.
                ShowOrHideLable(UpcomingEvent.ConferenceEvents.Count);
                ownUpcomingEventAdapter = new OwnUpcomingEventAdapter(this.Activity, UpcomingEvent.ConferenceEvents, UpcomingEvent.blUpcomingEvent, setSelectedCalendraEvent);
                ownUpcomingEvantList.Adapter = ownUpcomingEventAdapter;
                btngetMore.Click += BtngetMore_Click;

                return v;
            }

            /// <summary>
            /// The first press after permission is granted does the initial load; later presses
            /// widen the range with GetMore. The labels are refreshed from the parent's values
            /// right after, so they reflect the result only if those calls finished synchronously.
            /// </summary>
            private void BtngetMore_Click(object sender, EventArgs e)
            {
                if (!UpcomingEvent.IsViewAdded)
                {
                    UpcomingEvent.AddView();
                }
                else
                {
                    UpcomingEvent.blUpcomingEvent.GetMore();
                }
                this.lblNoUpcomingEventAvailable.Text = this.GetString(Resource.String.lbl_upcoming_event_no_event_available).Replace("[XXXX]", UpcomingEvent.EventLoadedDays.ToString());
                this.lblInformation.Text = this.GetString(Resource.String.lbl_upcoming_event_availableDays_message).Replace("[XXXX]", UpcomingEvent.EventLoadedDays.ToString());
                ShowOrHideLable(UpcomingEvent.ConferenceEvents.Count);
            }

            private void ShowOrHideLable(int UpcomingEventCount)
            {
                if (UpcomingEventCount > 0)
                {
                    this.lblNoUpcomingEventAvailable.Visibility = ViewStates.Gone;
                    this.lblInformation.Visibility = ViewStates.Visible;
                }
                else
                {
                    this.lblNoUpcomingEventAvailable.Visibility = ViewStates.Visible;
                    this.lblInformation.Visibility = ViewStates.Gone;
                }
            }

            private void SetCustomFont()
            {
                CustomisePropertyOfControl.SetCustomiseNormalFont(this.btngetMore);
                CustomisePropertyOfControl.SetCustomiseNormalFont(this.lblInformation);
                CustomisePropertyOfControl.SetCustomiseNormalFont(this.lblNoUpcomingEventAvailable);
            }
        }

        /// <summary>
        /// Same layout as OwnUpcomingEvent but for CalenderEvents. Clicking an item records it as
        /// SelectedEvent on the parent before the details view is requested.
        /// </summary>
        internal class OtherUpcomingEvent : global::Android.App.Fragment
        {
            private UpcomingEvent UpcomingEvent;
            private Button btnGetMore;
            public ListView listview;
            private TextView lblInformation;
            private TextView lblNoUpcomingEventAvailable;
            /// <summary>
            /// Public so the parent's ReloadTable can tell whether this child's view has been
            /// built.
            /// </summary>
            public OtherUpcomingEventListAdapter otherUpcomingEventAdapter;
            public OtherUpcomingEvent(UpcomingEvent upcomingEvent)
            {
                this.UpcomingEvent = upcomingEvent;
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View v = inflater.Inflate(Resource.Layout.lay_other_upcoming_event, null);
                btnGetMore = v.FindViewById<Button>(Resource.Id.lay_user_contact_and_group_management_other_upcoming_get_more);
                listview = v.FindViewById<ListView>(Resource.Id.lay_user_contact_and_group_management_other_upcoming_listview);
                lblInformation = v.FindViewById<TextView>(Resource.Id.lay_user_contact_and_group_management_other_upcoming_lblInfo);
                lblNoUpcomingEventAvailable = v.FindViewById<TextView>(Resource.Id.lay_other_upcoming_event_lbl_no_conference);
                ShowOrHide(UpcomingEvent.CalenderEvents.Count);
                lblNoUpcomingEventAvailable.Text = this.GetString(Resource.String.lbl_upcoming_event_no_event_available).Replace("[XXXX]", UpcomingEvent.EventLoadedDays.ToString());
                this.lblInformation.Text = this.GetString(Resource.String.lbl_upcoming_event_availableDays_message).Replace("[XXXX]", UpcomingEvent.EventLoadedDays.ToString());
                otherUpcomingEventAdapter = new OtherUpcomingEventListAdapter(this.Activity, UpcomingEvent.CalenderEvents);
                listview.Adapter = otherUpcomingEventAdapter;
                listview.ItemClick += Listview_ItemClick;
                btnGetMore.Click += BtnGetMore_Click;
                return v;
            }

            private void BtnGetMore_Click(object sender, EventArgs e)
            {
                // Same first-load-or-get-more logic as the Own tab, refreshing from CalenderEvents
                // instead.
                if (!UpcomingEvent.IsViewAdded)
                {
                    UpcomingEvent.AddView();
                }
                else
                {
                    UpcomingEvent.blUpcomingEvent.GetMore();
                }
                lblNoUpcomingEventAvailable.Text = this.GetString(Resource.String.lbl_upcoming_event_no_event_available).Replace("[XXXX]", UpcomingEvent.EventLoadedDays.ToString());
                this.lblInformation.Text = this.GetString(Resource.String.lbl_upcoming_event_availableDays_message).Replace("[XXXX]", UpcomingEvent.EventLoadedDays.ToString());

                ShowOrHide(UpcomingEvent.CalenderEvents.Count);
            }

            private void ShowOrHide(int UpcomingEventCount)
            {
                if (UpcomingEventCount > 0)
                {
                    this.lblInformation.Visibility = ViewStates.Visible;
                    this.lblNoUpcomingEventAvailable.Visibility = ViewStates.Gone;
                }
                else
                {
                    this.lblInformation.Visibility = ViewStates.Gone;
                    this.lblNoUpcomingEventAvailable.Visibility = ViewStates.Visible;
                }
            }

            private void Listview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                UpcomingEvent.SelectedEvent = UpcomingEvent.CalenderEvents[e.Position];
                UpcomingEvent.blUpcomingEvent.AskToShowOtherUpcomingDetailsView();
            }

            private void SetCustomFont()
            {
                CustomisePropertyOfControl.SetCustomiseNormalFont(this.btnGetMore);
                CustomisePropertyOfControl.SetCustomiseNormalFont(this.lblInformation);
                CustomisePropertyOfControl.SetCustomiseNormalFont(this.lblNoUpcomingEventAvailable);
            }
        }


        #endregion

        #region UserSettingsAndPreferences - IViewUserPreference

        /// <summary>
        /// Conference preferences on two tabs. The list order is fixed and saveUserPreference reads
        /// by index: general 0..7 (sync contacts through participant count) plus auto-record at 8
        /// when recording is shown; mailer 0..6 (post-call report through start reminder), the
        /// reminder-duration row at 7 while the start reminder is on, and the recording row last
        /// when recording is shown. AddView has to fill the properties before the lists are built
        /// from them.
        /// </summary>
        internal class UserPreferenceFragment : global::Android.App.Fragment, IViewUserPreference
        {
            /// <summary>
            /// Read only in OnDestroy, to check fragmentViewed.
            /// </summary>
            private MainDashboard obj;
            public bool SyncContacts { get; set; }
            public bool WaitForModerator { get; set; }
            public bool RollCall { get; set; }
            public bool EnterTone { get; set; }
            public bool ExitTone { get; set; }
            public bool AutoRecord { get; set; }
            public bool LectureMode { get; set; }
            public bool StopConferenceOnModeratorExit { get; set; }
            public bool DialOut { get; set; }
            public bool ApplyToRLConference { get; set; }
            public bool PlayParticipantCountMessage { get; set; }
            public bool ConferenceLockedReminder { get; set; }
            public bool ConferencePostCallReport { get; set; }
            public bool ConferenceRecordingReport { get; set; }
            public bool ConferenceStartNotification { get; set; }
            public bool ConferenceWaitForModeratorReminder { get; set; }
            public bool ReservedConferenceCancelled { get; set; }
            public bool ReservedConferenceScheduled { get; set; }
            public bool ReservedConferenceStartReminder { get; set; }
            /// <summary>
            /// Minutes before the start. The picker can produce 1 to 1439 (23 h 59 min), and 0 is
            /// rejected on save.
            /// </summary>
            public int ReservedConfereneStartReminderMinutes { get; set; }
            /// <summary>
            /// When true, adds the auto-record and recording-report rows; saveUserPreference reads
            /// those rows only under the same flag.
            /// </summary>
            public bool ShowRecordingSettings { get; set; }

            private BlUserPreferences blPreferences;
            private Activity context;
            private ListView confPreferenceListView;
            /// <summary>
            /// Each row's Status is the editable copy of one preference. saveUserPreference copies
            /// them back to the properties by index.
            /// </summary>
            private List<SettingsModel> confPreferenceGeneralSettingList;
            private List<SettingsModel> confPreferenceMailerSettingList;

            public void ShowMessage(string message)
            {
                Toast.MakeText(Activity, message, ToastLength.Long).Show();
            }

            private ConferencePreferenceAdapter confPrefereneAdapter;
            /// <summary>
            /// Holds the selected tab's label text. Item clicks and the reminder row add/remove
            /// compare it with the resource strings to know which list is shown.
            /// </summary>
            private String CurrentSelectedTab;
            public UserPreferenceFragment(BlUserPreferences blPreferences, MainDashboard obj)
            {
                this.blPreferences = blPreferences;
                this.obj = obj;
            }

            public void Close()
            {

            }
            private void AddTabToActionBar(int labelResourceId)
            {
                global::Android.App.ActionBar.Tab tab = Activity.ActionBar.NewTab()
                                        .SetText(labelResourceId);
                tab.TabSelected += TabOnTabSelected;
                Activity.ActionBar.AddTab(tab);
            }

            private void TabOnTabSelected(object sender, global::Android.App.ActionBar.TabEventArgs tabEventArgs)
            {
                global::Android.App.ActionBar.Tab tab = (global::Android.App.ActionBar.Tab)sender;
                switch (tab.Position)
                {
                    case 0:
                        // The adapter is rebuilt on each tab switch, so the list view always shows
                        // the selected tab's list.
                        CurrentSelectedTab = this.GetString(Resource.String.lbl_perference_generalsetting);
                        this.CreateGeneralSettingPreference();
                        break;
                    case 1:
                        CurrentSelectedTab = this.GetString(Resource.String.lbl_perference_automailersetting);
                        this.CreateAutoMailerSettingPreference();
                        break;

                    default:
                        break;
                }
            }
            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View v = inflater.Inflate(Resource.Layout.lay_user_preference, null);
                // Same tab setup rule as the other tabbed fragments: clear existing tabs, or
                // switch into tab mode.
                context = Activity;
                if (Activity.ActionBar.NavigationMode == ActionBarNavigationMode.Tabs)
                {
                    Activity.ActionBar.RemoveAllTabs();
                }
                else
                {
                    Activity.ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
                }
                confPreferenceListView = v.FindViewById<ListView>(Resource.Id.userPreferenceListView);

                blPreferences.AddView(this);
                confPreferenceGeneralSettingList = new List<SettingsModel>() { 
                    new SettingsModel() { Heading = this.GetString(Resource.String.lbl_perference_sync_contact), SubHeading = this.GetString(Resource.String.lbl_perference_sync_contact_message), Status = SyncContacts,ImageId=0 },
                    new SettingsModel() { Heading = this.GetString(Resource.String.lbl_conferencing_waitForModerator), SubHeading = this.GetString(Resource.String.lbl_apply_preference), Status = WaitForModerator,ImageId=0},
                    new SettingsModel() { Heading = this.GetString(Resource.String.lbl_perference_rollCall), SubHeading = this.GetString(Resource.String.lbl_perference_rollCall_message), Status = RollCall,ImageId=0},
                    new SettingsModel() { Heading = this.GetString(Resource.String.lbl_perference_enterTone), SubHeading = this.GetString(Resource.String.lbl_perference_enterTone_message), Status = EnterTone,ImageId=0},
                    new SettingsModel() { Heading = this.GetString(Resource.String.lbl_perference_exitTone), SubHeading = this.GetString(Resource.String.lbl_perference_exitTone_message), Status = ExitTone,ImageId=0},
                    new SettingsModel() { Heading = this.GetString(Resource.String.lbl_perference_lectureMode), SubHeading = this.GetString(Resource.String.lbl_perference_lectureMode_message), Status = LectureMode,ImageId=0},
                    new SettingsModel() { Heading = this.GetString(Resource.String.lbl_perference_stopConferenceOnModeratorExit), SubHeading = this.GetString(Resource.String.lbl_perference_stopConferenceOnModeratorExit_message), Status = StopConferenceOnModeratorExit,ImageId=0},
                    new SettingsModel() { Heading = this.GetString(Resource.String.lbl_perference_playParticipantCountMessage), SubHeading = this.GetString(Resource.String.lbl_perference_playParticipantCountMessage_message), Status = PlayParticipantCountMessage,ImageId=0},
                };

                confPreferenceMailerSettingList = new List<SettingsModel>() {
                    new SettingsModel() { Heading = this.GetString(Resource.String.lbl_preference_conferencePostCallReport), SubHeading = this.GetString(Resource.String.lbl_preference_conferencePostCallReport_message), Status = ConferencePostCallReport,ImageId=0 },
                    new SettingsModel() { Heading = this.GetString(Resource.String.lbl_preference_conferenceWaitForModeratorReminder), SubHeading = this.GetString(Resource.String.lbl_preference_conferenceWaitForModeratorReminder_message), Status = ConferenceWaitForModeratorReminder,ImageId=0},
                    new SettingsModel() { Heading = this.GetString(Resource.String.lbl_preference_conferenceLockedReminder), SubHeading = this.GetString(Resource.String.lbl_preference_conferenceLockedReminder_message), Status = ConferenceLockedReminder,ImageId=0},
                    new SettingsModel() { Heading = this.GetString(Resource.String.lbl_preference_conferenceStartNotification), SubHeading = this.GetString(Resource.String.lbl_preference_conferenceStartNotification_message), Status = ConferenceStartNotification,ImageId=0},
                    new SettingsModel() { Heading = this.GetString(Resource.String.lbl_preference_reservedConferenceScheduled), SubHeading = this.GetString(Resource.String.lbl_preference_reservedConferenceScheduled_message), Status = ReservedConferenceScheduled,ImageId=0},
                    new SettingsModel() { Heading = this.GetString(Resource.String.lbl_preference_reservedConferenceCancelled), SubHeading = this.GetString(Resource.String.lbl_preference_reservedConferenceCancelled_message), Status = ReservedConferenceCancelled,ImageId=0},
                    new SettingsModel() { Heading = this.GetString(Resource.String.lbl_preference_reservedConferenceStartReminder), SubHeading = this.GetString(Resource.String.lbl_preference_reservedConferenceStartReminder_message), Status = ReservedConferenceStartReminder,ImageId=0}
                };

                // The reminder-duration row is added only when the start reminder is on, so it
                // sits at mailer index 7 at this point; the recording row added below comes after
                // it.
                if (ReservedConferenceStartReminder)
                {
                    // Minutes shown as hh:mm. Example: 90 gives "01:30". The format only goes up
                    // to 23:59.
                    TimeSpan timeSpan = TimeSpan.FromMinutes(ReservedConfereneStartReminderMinutes);
                    string durationOfReminder = timeSpan.ToString(@"hh\:mm");
                    this.confPreferenceMailerSettingList.Add(new SettingsModel() { Heading = this.GetString(Resource.String.lbl_scheduleConference_ReminderMessage), SubHeading = durationOfReminder, ImageId = Resource.Drawable.addicon });
                }

                
                if (ShowRecordingSettings)
                {
                    // Example: with the reminder on and recording shown, the mailer list has 9
                    // rows (0..6 toggles, 7 reminder, 8 recording) and the general list has 9 rows
                    // with auto-record at 8.
                    this.confPreferenceMailerSettingList.Add(new SettingsModel() { Heading = this.GetString(Resource.String.lbl_pbx_preference_conferencerecording), SubHeading = this.GetString(Resource.String.lbl_preference_conferenceRecordingReport_message), Status = ConferenceRecordingReport, ImageId = 0 });
                    this.confPreferenceGeneralSettingList.Add(new SettingsModel() { Heading = this.GetString(Resource.String.lbl_perference_autoRecord), SubHeading = this.GetString(Resource.String.lbl_perference_autoRecord_message), Status = AutoRecord, ImageId = 0 });
                }
                // Attached before the tabs are added; adding the first tab selects it, which
                // builds the general adapter.
                confPreferenceListView.ItemClick += ConfPreferenceListView_ItemClick;
                AddTabToActionBar(Resource.String.lbl_perference_generalsetting);
                AddTabToActionBar(Resource.String.lbl_perference_automailersetting);
                return v;
            }

            /// <summary>
            /// A click flips the tapped row's status. Turning on contact sync (general row 0) needs
            /// READ_CONTACTS on Android 6 and above and a confirmation; the status only flips when
            /// the user confirms. On the mailer tab, toggling row 6 adds or removes the reminder
            /// row, and tapping row 7 while row 6 is on opens the hour/minute picker.
            /// </summary>
            private void ConfPreferenceListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                if (CurrentSelectedTab == this.GetString(Resource.String.lbl_perference_generalsetting))
                {
                    if (e.Position == 0 && !confPreferenceGeneralSettingList[e.Position].Status)
                    {
                        if (AndroidPermission.IsMarshmallowOrAbove())
                        {
                            if (ContextCompat.CheckSelfPermission(this.Activity, global::Android.Manifest.Permission.ReadContacts) != global::Android.Content.PM.Permission.Granted)
                            {
                                ShowMessage(this.GetString(Resource.String.str_perference_sync_contact_message_permission));
                                // Without permission the row stays off and nothing else happens
                                // for this tap.
                                confPreferenceGeneralSettingList[e.Position].Status = false;
                            }
                            else
                            {
                                SelvabexDialogBox.Show(Activity, this.GetString(Resource.String.str_perference_sync_contact_message), null, () =>
                                {
                                    // Toggled inside the confirm callback, after the click handler
                                    // has returned, so the callback refreshes the adapter itself.
                                    confPreferenceGeneralSettingList[e.Position].Status = !confPreferenceGeneralSettingList[e.Position].Status;
                                    confPrefereneAdapter.NotifyDataSetChanged();
                                }, () =>
                                {
                                });
                            }
                        }
                        else
                        {

                            SelvabexDialogBox.Show(Activity, this.GetString(Resource.String.str_perference_sync_contact_message), null, () =>
                            {
                                confPreferenceGeneralSettingList[e.Position].Status = !confPreferenceGeneralSettingList[e.Position].Status;
                                confPrefereneAdapter.NotifyDataSetChanged();
                            }, () =>
                            {
                            });
                        }
                    }
                    else
                    {
                        // Other general rows toggle at once, and turning sync contacts off needs
                        // no confirmation.
                        confPreferenceGeneralSettingList[e.Position].Status = !confPreferenceGeneralSettingList[e.Position].Status;
                    }
                }
                if (CurrentSelectedTab == this.GetString(Resource.String.lbl_perference_automailersetting))
                {
                    // Toggled before AddRemoveViewReminderBeforeMin, which reads the new status of
                    // row 6.
                    confPreferenceMailerSettingList[e.Position].Status = !confPreferenceMailerSettingList[e.Position].Status;
                    AddRemoveViewReminderBeforeMin(e.Position);
                    // Row 6 was toggled just above; row 7 is the reminder-duration row only while
                    // the reminder is on.
                    if (e.Position == 7 && confPreferenceMailerSettingList[6].Status)
                    {
                        Dialog dialog = new Dialog(this.Activity);
                        dialog.SetContentView(Resource.Layout.addremindbeforemin);
                        dialog.SetTitle(this.GetString(Resource.String.str_custome_progress_dialog_reminder_title));

                        NumberPicker numPickerHour = dialog.FindViewById<NumberPicker>(Resource.Id.addremindbeforemin_hour);
                        NumberPicker numPickerMintues = dialog.FindViewById<NumberPicker>(Resource.Id.addremindbeforemin_mintues);
                        Button btnSave = dialog.FindViewById<Button>(Resource.Id.addremindbeforemin_btnOk);
                        numPickerHour.MaxValue = 23;
                        numPickerHour.MinValue = 0;
                        // Example: 90 minutes opens the picker at hour 1 (90 / 60) and minute 30
                        // (90 % 60).
                        numPickerHour.Value = ReservedConfereneStartReminderMinutes / 60;
                        numPickerHour.WrapSelectorWheel = true;
                        numPickerMintues.MaxValue = 59;
                        numPickerMintues.MinValue = 0;
                        numPickerMintues.Value = ReservedConfereneStartReminderMinutes % 60;
                        numPickerMintues.WrapSelectorWheel = true;
                        btnSave.Click += (x, y) =>
                        {
                            ReservedConfereneStartReminderMinutes = (numPickerHour.Value * 60) + numPickerMintues.Value;
                            // A reminder of 0 minutes is rejected and the dialog stays open, so a
                            // saved reminder is always at least one minute.
                            if (ReservedConfereneStartReminderMinutes == 0)
                            {
                                Toast.MakeText(Activity, GetString(Resource.String.str_custome_progress_dialog_reminder_error_message), ToastLength.Long).Show();
                            }
                            else
                            {
                                TimeSpan timeSpan = TimeSpan.FromMinutes(ReservedConfereneStartReminderMinutes);
                                string durationOfReminder = timeSpan.ToString(@"hh\:mm");
                                 // Row 7 exists here because this dialog opens only while row 6 is
                                 // on.
                                 confPreferenceMailerSettingList[7].SubHeading = durationOfReminder;
                                dialog.Dismiss();
                                confPrefereneAdapter.NotifyDataSetChanged();
                            }
                        };
                        dialog.Show();
                    }
                }
                // Refreshes for the plain toggles too; the dialog paths refresh again when they
                // finish.
                confPrefereneAdapter.NotifyDataSetChanged();
            }
            private void CreateGeneralSettingPreference()
            {
                // The adapter gets AddRemoveViewReminderBeforeMin as a callback, so the reminder
                // row can also be added or removed from within the adapter.
                confPrefereneAdapter = new ConferencePreferenceAdapter(Activity, confPreferenceGeneralSettingList, CurrentSelectedTab, AddRemoveViewReminderBeforeMin);
                confPreferenceListView.Adapter = confPrefereneAdapter;
            }

            private void CreateAutoMailerSettingPreference()
            {
                confPrefereneAdapter = new ConferencePreferenceAdapter(Activity, confPreferenceMailerSettingList, CurrentSelectedTab, AddRemoveViewReminderBeforeMin);
                confPreferenceListView.Adapter = confPrefereneAdapter;

            }

            /// <summary>
            /// Inserts or removes the reminder-duration row at index 7, right after the start
            /// reminder toggle (mailer row 6), defaulting to 5 minutes when none is set.
            /// </summary>
            public void AddRemoveViewReminderBeforeMin(int position)
            {
                if (position == 6 && CurrentSelectedTab == this.GetString(Resource.String.lbl_perference_automailersetting))
                {
                    if (confPreferenceMailerSettingList[position].Status)
                    {
                        if (this.ReservedConfereneStartReminderMinutes == 0)
                        {
                            // Example: turning the reminder on with no saved value shows 00:05.
                            this.ReservedConfereneStartReminderMinutes = 5;
                        }
                        TimeSpan timeSpan = TimeSpan.FromMinutes(ReservedConfereneStartReminderMinutes);
                        string durationOfReminder = timeSpan.ToString(@"hh\:mm");
                        this.confPreferenceMailerSettingList.Insert(7, new SettingsModel() { Heading = this.GetString(Resource.String.lbl_scheduleConference_ReminderMessage), SubHeading = durationOfReminder, ImageId = Resource.Drawable.addicon });
                        this.confPrefereneAdapter.NotifyDataSetChanged();
                        // Scrolls so the newly inserted reminder row is visible.
                        confPreferenceListView.SmoothScrollToPosition(7);
                    }
                    else
                    {
                        // Turning row 6 off drops the reminder row; a recording row, if present,
                        // moves back to index 7.
                        this.confPreferenceMailerSettingList.RemoveAt(7);
                        this.confPrefereneAdapter.NotifyDataSetChanged();
                        confPreferenceListView.SetSelection(6);
                    }
                }
            }

            /// <summary>
            /// Same picker and save rule as the click handler's row-7 dialog. A save writes the
            /// result into mailer row 7, which therefore has to exist.
            /// </summary>
            public void ShowDurationDialog()
            {
                Dialog dialog = new Dialog(this.Activity);
                dialog.SetContentView(Resource.Layout.addremindbeforemin);
                dialog.SetTitle(this.GetString(Resource.String.str_custome_progress_dialog_reminder_title));

                NumberPicker numPickerHour = dialog.FindViewById<NumberPicker>(Resource.Id.addremindbeforemin_hour);
                NumberPicker numPickerMintues = dialog.FindViewById<NumberPicker>(Resource.Id.addremindbeforemin_mintues);
                Button btnSave = dialog.FindViewById<Button>(Resource.Id.addremindbeforemin_btnOk);
                numPickerHour.MaxValue = 23;
                numPickerHour.MinValue = 0;
                numPickerHour.Value = ReservedConfereneStartReminderMinutes / 60;
                numPickerHour.WrapSelectorWheel = true;
                numPickerMintues.MaxValue = 59;
                numPickerMintues.MinValue = 0;
                numPickerMintues.Value = ReservedConfereneStartReminderMinutes % 60;
                numPickerMintues.WrapSelectorWheel = true;
                btnSave.Click += (x, y) =>
                {
                    ReservedConfereneStartReminderMinutes = (numPickerHour.Value * 60) + numPickerMintues.Value;
                    if (ReservedConfereneStartReminderMinutes == 0)
                    {
                        Toast.MakeText(Activity, GetString(Resource.String.str_custome_progress_dialog_reminder_error_message), ToastLength.Long).Show();
                    }
                    else
                    {
                        TimeSpan timeSpan = TimeSpan.FromMinutes(ReservedConfereneStartReminderMinutes);
                        string durationOfReminder = timeSpan.ToString(@"hh\:mm");
                        this.confPreferenceMailerSettingList[7].SubHeading = durationOfReminder;
                        dialog.Dismiss();
                        this.confPrefereneAdapter.NotifyDataSetChanged();
                    }
                };
                dialog.Show();
            }
            /// <summary>
            /// Copies the list statuses back to the properties by fixed index before the business
            /// object saves them; AutoRecord and ConferenceRecordingReport too when recording is
            /// shown (the recording row is the mailer list's last).
            /// </summary>
            public void saveUserPreference()
            {
                this.SyncContacts = confPreferenceGeneralSettingList[0].Status;
                this.WaitForModerator = confPreferenceGeneralSettingList[1].Status;
                this.RollCall = confPreferenceGeneralSettingList[2].Status;
                this.EnterTone = confPreferenceGeneralSettingList[3].Status;
                this.ExitTone = confPreferenceGeneralSettingList[4].Status;
                this.LectureMode = confPreferenceGeneralSettingList[5].Status;
                this.StopConferenceOnModeratorExit = confPreferenceGeneralSettingList[6].Status;
                this.PlayParticipantCountMessage = confPreferenceGeneralSettingList[7].Status;


                this.ConferencePostCallReport = confPreferenceMailerSettingList[0].Status;
                this.ConferenceWaitForModeratorReminder = confPreferenceMailerSettingList[1].Status;
                this.ConferenceLockedReminder = confPreferenceMailerSettingList[2].Status;
                this.ConferenceStartNotification = confPreferenceMailerSettingList[3].Status;
                this.ReservedConferenceScheduled = confPreferenceMailerSettingList[4].Status;
                this.ReservedConferenceCancelled = confPreferenceMailerSettingList[5].Status;
                // The reminder minutes are not copied from the list, because the picker's save and
                // the reminder toggle already keep them in the property.
                this.ReservedConferenceStartReminder = confPreferenceMailerSettingList[6].Status;
                if (ShowRecordingSettings)
                {
                    // Index 8 exists only when ShowRecordingSettings added the auto-record row.
                    this.AutoRecord = confPreferenceGeneralSettingList[8].Status;
                    this.ConferenceRecordingReport = confPreferenceMailerSettingList[confPreferenceMailerSettingList.Count - 1].Status;
                }

                // SavePreference runs as the StatusDialog task and AfterSavePreference in the
                // result callback.
                StatusDialog saveStatusDialog = new StatusDialog(this.Activity, new TaskFunction(() =>
                {
                    blPreferences.SavePreference();
                }), new ReturnFunction((networkError, errorMessage) =>
                {

                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this.Activity, this.GetString(errorMessage));
                    }
                    else
                    {
                        blPreferences.AfterSavePreference();
                    }
                }), this.Activity.GetString(Resource.String.str_general_dialog_message));
                saveStatusDialog.Start();
            }

            /// <summary>
            /// Same teardown rule as the other tabbed fragments.
            /// </summary>
            public override void OnDestroy()
            {
                base.OnDestroy();
                if (obj.fragmentViewed != FragmentViewed.ContactManagement && obj.fragmentViewed != FragmentViewed.UpcomingEvent && obj.fragmentViewed != FragmentViewed.Preference)
                {
                    Activity.ActionBar.RemoveAllTabs();
                    Activity.ActionBar.NavigationMode = ActionBarNavigationMode.Standard;
                }
            }
        }

        #endregion

        #region Fragment - ChangeUserPasswordFragment

        /// <summary>
        /// The password getters and setters read the EditTexts directly, so the business object may
        /// only use them after OnCreateView has run.
        /// </summary>
        internal class ChangeUserPasswordFragment : global::Android.App.Fragment, IViewUserPasswordChange
        {
            private BlChangeUserPassword blobjChangePassword;

            private EditText txtOldPassword;

            private EditText txtNewPassword;

            private EditText txtConfirmPassword;

            private Button btnDone;

            /// <summary>
            /// Set by InitLogout; it makes the OK button of the next message log out.
            /// </summary>
            private bool IslogOut;

            private string ServerErrorMessage;
            private InputMethodManager inputMethod;
            public string OldPassword
            {
                get
                {
                    return txtOldPassword.Text;
                }
                set { this.txtOldPassword.Text = value; }
            }
            public string NewPassword
            {
                get
                {
                    return txtNewPassword.Text;
                }
                set { this.txtNewPassword.Text = value; }
            }
            public string ConfirmPassword
            {
                get
                {
                    return txtConfirmPassword.Text;
                }
                set { this.txtConfirmPassword.Text = value; }
            }
            /// <summary>
            /// A server error message, when present, is shown instead of the given message. When
            /// InitLogout has been called, pressing OK logs out.
            /// </summary>
            public void ShowMessage(string message)
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(this.Activity);
                dialog.SetCancelable(false);
                dialog.SetPositiveButton(Resource.String.str_error_ok, (o, e) =>
                {
                    if (IslogOut)
                    {
                        this.blobjChangePassword.Logout();
                    }
                });
                if (string.IsNullOrEmpty(ServerErrorMessage))
                {
                    dialog.SetMessage(message);
                }
                else
                {
                    dialog.SetMessage(ServerErrorMessage);
                }
                dialog.Create().Show();
            }
            public ChangeUserPasswordFragment(BlChangeUserPassword objChangePassword)
            {
                this.blobjChangePassword = objChangePassword;
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {

                View view = inflater.Inflate(Resource.Layout.lay_user_change_password, null);
                txtOldPassword = view.FindViewById<EditText>(Resource.Id.lay_user_change_password_et_oldpassword);
                txtNewPassword = view.FindViewById<EditText>(Resource.Id.lay_user_change_password_et_newpassword);
                txtConfirmPassword = view.FindViewById<EditText>(Resource.Id.lay_user_change_password_et_confirmpassword);
                btnDone = view.FindViewById<Button>(Resource.Id.lay_user_change_password_btn_done);

                txtOldPassword.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                txtNewPassword.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                txtConfirmPassword.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                btnDone.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                // Registers this view with the business object before Done can be tapped, so
                // ChangePassword has a view to read the three fields from.
                blobjChangePassword.AddView(this);
                btnDone.Click +=
                delegate
                {
                    StatusDialog showStatusDialog = new StatusDialog(this.Activity, new TaskFunction(() =>
                    {
                        blobjChangePassword.ChangePassword();
                    }), new ReturnFunction((networkError, errorMessage) =>
                    {
                        if (errorMessage > 0)
                        {
                            Alert.ShowError(this.Activity, this.GetString(errorMessage));
                        }
                        else
                        {
                            blobjChangePassword.AfterChangePassword();
                        }
                    }), this.Activity.GetString(Resource.String.str_general_dialog_message));
                    showStatusDialog.Start();
                };
                // Forces the soft keyboard open so the old password can be typed straight away.
                inputMethod = (InputMethodManager)Activity.GetSystemService(Context.InputMethodService);
                // Forced keeps the keyboard up until it is explicitly hidden; InitLogout hides it
                // before a logout.
                inputMethod.ShowSoftInput(txtOldPassword, ShowFlags.Forced);
                inputMethod.ToggleSoftInput(ShowFlags.Forced, HideSoftInputFlags.ImplicitOnly);
                return view;
            }

            /// <summary>
            /// CurrentFocus must be non-null here, or this throws.
            /// </summary>
            public void InitLogout()
            {
                this.IslogOut = true;
                inputMethod.HideSoftInputFromWindow(Activity.CurrentFocus.WindowToken, HideSoftInputFlags.None);
            }
        }
        #endregion
        #region Fragment - ConferenceLogFragment

        /// <summary>
        /// Conference logs, loaded page by page. listviewNextSelection keeps the last row of the
        /// previous page, so after "get more" the list scrolls to where the new rows start.
        /// </summary>
        internal class ConferenceLogFragment : global::Android.App.Fragment, IViewConferenceLog
        {

            private int listviewNextSelection;

            private TextView txtErrorMsg;

            private TextView lblConfLogShowingDataMsg;

            private EditText txtSearch;

            private ListView conferenceLogListView;

            private Button btnGetMore;

            private BlConferenceLog blConferenceLogs { get; set; }

            public ConferenceLogFragment(BlConferenceLog blConferenceLogs)
            {
                this.blConferenceLogs = blConferenceLogs;
            }

            /// <summary>
            /// Start and end of the queried range, set by the business object; ReloadView derives
            /// the day count for the labels from them.
            /// </summary>
            public DateTime StartDate { get; set; }

            public DateTime EndDate { get; set; }

            /// <summary>
            /// Reads the search box directly, so it can be used only after OnCreateView.
            /// </summary>
            public string SearchText
            {
                get
                {
                    return this.txtSearch.Text;
                }
                set { this.txtSearch.Text = value; }
            }

            /// <summary>
            /// Put in place of #XMIN# when logs exist.
            /// </summary>
            public double TotalUsage { get; set; }

            public List<ConferenceCdr> ConferenceLog { get; set; }

            public ConferenceCdr SelectedLog { get; set; }

            /// <summary>
            /// Decides the get-more button's visibility in ReloadView.
            /// </summary>
            public bool MoreDataAvailable { get; set; }

            public void ShowError(string error)
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(this.Activity);
                dialog.SetCancelable(false);
                // The OK handler is empty; the dialog only reports the error.
                dialog.SetPositiveButton(Resource.String.str_error_ok, (o, e) => { });
                dialog.SetMessage(error);
                dialog.Create().Show();
            }

            public void ShowConferenceLogDetailView(BlConferenceLog blConferenceLog)
            {
                SharedObjects.ConferenceLog = blConferenceLog;
                Intent intent = new Intent(this.Activity, typeof(ConferenceLogDetail));
                this.StartActivity(intent);
            }

            public void ReloadView()
            {
                this.conferenceLogListView.Adapter = new ConferenceLogAdpter(Activity, this.ConferenceLog);
                if (this.ConferenceLog.Count == 0)
                {
                    // #XDAY# becomes the whole number of days in the queried range, never
                    // negative. Example: a 7-day range gives "7"; a reversed range gives "0".
                    string text = this.GetString(Resource.String.lbl_conferencelog_error_message).Replace("#XDAY#", Math.Max((EndDate-StartDate).TotalDays,0).ToString());
                    this.txtErrorMsg.Text = text;
                    this.txtErrorMsg.Visibility = ViewStates.Visible;
                    this.lblConfLogShowingDataMsg.Visibility = ViewStates.Gone;
                }
                else
                {
                    this.txtErrorMsg.Visibility = ViewStates.Gone;
                    this.lblConfLogShowingDataMsg.Visibility = ViewStates.Visible;
                    // Example: a 7-day range and TotalUsage 120 put 7 in place of #XDAY# and 120
                    // in place of #XMIN#.
                    string text = this.GetString(Resource.String.lbl_conferencelog_message).Replace("#XDAY#", Math.Max((EndDate - StartDate).TotalDays, 0).ToString()).Replace("#XMIN#", TotalUsage.ToString());
                    this.lblConfLogShowingDataMsg.Text = text;
                    // The selection is set first and the stored position is updated afterwards, so
                    // the jump targets the end of the previous page, not the new one.
                    this.conferenceLogListView.SetSelection(this.listviewNextSelection);
                    this.listviewNextSelection = this.ConferenceLog.Count - 1;

                }
                if (MoreDataAvailable)
                {
                    this.btnGetMore.Visibility = ViewStates.Visible;
                }
                else
                {
                    this.btnGetMore.Visibility = ViewStates.Gone;
                }
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View v = inflater.Inflate(Resource.Layout.lay_conferencelogs, null);
                txtErrorMsg = v.FindViewById<TextView>(Resource.Id.lay_conferencelogs_errormsg);
                txtErrorMsg.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                // Both labels start hidden, and ReloadView then shows exactly one of them.
                txtErrorMsg.Visibility = ViewStates.Gone;
                txtSearch = v.FindViewById<EditText>(Resource.Id.lay_conferencelogs_searchtext);
                txtSearch.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                lblConfLogShowingDataMsg = v.FindViewById<TextView>(Resource.Id.lay_conferencelogs_showingdatatext);
                lblConfLogShowingDataMsg.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                lblConfLogShowingDataMsg.Visibility = ViewStates.Gone;
                conferenceLogListView = v.FindViewById<ListView>(Resource.Id.lay_conferencelogs_listview);
                btnGetMore = v.FindViewById<Button>(Resource.Id.lay_conferencelogs_butn_getmore);
                btnGetMore.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                btnGetMore.Click += (sender, e) =>
                {
                    this.LoadMoreConferenceLogs();
                };
                // Each text change asks the business object to filter; it reads the text back
                // through SearchText.
                txtSearch.TextChanged += (sender, e) =>
                    {
                        this.blConferenceLogs.AskToFilterConferenceLogs();
                    };
                conferenceLogListView.ItemClick += ConferenceLogListView_ItemClick;
                // The view is registered with the business object before the first load, because
                // the load writes its results back through this view.
                this.blConferenceLogs.AddView(this);
                this.LoadMoreConferenceLogs();
                return v;
            }

            private void LoadMoreConferenceLogs()
            {
                StatusDialog loadStatusDialog = new StatusDialog(this.Activity, new TaskFunction(() =>
                {
                    // AskToLoadLogs runs as the StatusDialog task and AfterAskToLoadLogs in the
                    // result callback; the get-more button reuses this method for the next page.
                    blConferenceLogs.AskToLoadLogs();
                }), new ReturnFunction((networkError, errorMessage) =>
                {
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this.Activity, this.GetString(errorMessage));
                    }
                    else
                    {
                        this.blConferenceLogs.AfterAskToLoadLogs();
                    }
                }), this.Activity.GetString(Resource.String.str_general_dialog_message));
                loadStatusDialog.Start();
            }

            private void ConferenceLogListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                // Stored on the view before the request, so the business object can read
                // SelectedLog back through the view interface.
                SelectedLog = ConferenceLog[e.Position];
                blConferenceLogs.AskToShowConferenceLogDetail();
            }
        }
        #endregion
        #region Fragment - ConferenceRecordingLog

        /// <summary>
        /// Conference recordings, paged the same way as the logs. The downloading list is passed to
        /// the adapter so rows can show recordings still downloading.
        /// </summary>
        internal class ConferenceRecordingLog : global::Android.App.Fragment, IViewConferenceRecordingLog
        {

            private DateTime startDate;

            private DateTime endDate;

            private int listviewNextSelection;

            private TextView txtSearch;

            private TextView txtNoConfFound;

            private TextView lblShowingDataFromDays;

            private List<ConferenceRecordingCdr> recordingLog;

            /// <summary>
            /// Ids of recordings being fetched, handed to each new adapter so rows can reflect
            /// them.
            /// </summary>
            private List<string> downloadingList;

            private ConferenceRecordingCdr selectedLog;

            private bool moreDataAvailable;

            private ListView ConfRecordingList;

            private Button btnGetMore;

            private BlConferenceRecordingLog blConferenceRecordingLog;

            public DateTime StartDate
            {
                get { return this.startDate; }
                set { this.startDate = value; }
            }

            public DateTime EndDate
            {
                get { return this.endDate; }
                set { this.endDate = value; }
            }

            public string SearchText
            {
                get
                {
                    return this.txtSearch.Text;
                }
                set { this.txtSearch.Text = value; }
            }

            public List<ConferenceRecordingCdr> RecordingLog
            {
                get
                {
                    return this.recordingLog;
                }
                set { this.recordingLog = value; }
            }

            public ConferenceRecordingCdr SelectedLog
            {
                get { return this.selectedLog; }
                set
                {
                    this.selectedLog = value;

                }
            }

            public bool MoreDataAvailable
            {
                get { return this.moreDataAvailable; }
                set { this.moreDataAvailable = value; }
            }

            public List<string> DownloadingList
            {
                get { return this.downloadingList; }

                set { this.downloadingList = value; }
            }
            public string PlayingRecordingId { get; set; }
            /// <summary>
            /// Used by background download work to refresh the list on the UI thread.
            /// </summary>
            public void ReloadViewInMainThread()
            {
                this.Activity.RunOnUiThread(this.ReloadView);
            }

            public ConferenceRecordingLog(BlConferenceRecordingLog blConferenceRecordingLog)
            {
                this.blConferenceRecordingLog = blConferenceRecordingLog;
            }

            public void ShowError(string error)
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(this.Activity);
                dialog.SetCancelable(false);
                dialog.SetPositiveButton(Resource.String.str_error_ok, (o, e) => { });
                dialog.SetMessage(error);
                dialog.Create().Show();
            }

            public void ReloadView()
            {
                this.ConfRecordingList.Adapter = new ConferenceRecordingLogAdapter(this.Activity, this.RecordingLog, this.downloadingList);
                if (this.RecordingLog.Count == 0)
                {
                    string text = this.GetString(Resource.String.lbl_confRecordingLog_error_message).Replace("#XDAY#", Math.Max((EndDate-StartDate).TotalDays,0).ToString());
                    this.txtNoConfFound.Text = text;
                    this.txtNoConfFound.Visibility = ViewStates.Visible;
                    this.lblShowingDataFromDays.Visibility = ViewStates.Gone;
                }
                else
                {
                    this.txtNoConfFound.Visibility = ViewStates.Gone;
                    this.lblShowingDataFromDays.Text = this.GetString(Resource.String.lbl_confRecordingLog_message).Replace("#XDAY#", Math.Max((EndDate - StartDate).TotalDays, 0).ToString());
                    this.lblShowingDataFromDays.Visibility = ViewStates.Visible;
                    // Same page-boundary scroll as the conference logs.
                    this.ConfRecordingList.SetSelection(this.listviewNextSelection);
                    this.listviewNextSelection = this.RecordingLog.Count - 1;
                }
                if (MoreDataAvailable)
                {
                    this.btnGetMore.Visibility = ViewStates.Visible;
                }
                else
                {
                    this.btnGetMore.Visibility = ViewStates.Gone;
                }
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View v = inflater.Inflate(Resource.Layout.lay_confrecordinglog, null);

                txtSearch = v.FindViewById<TextView>(Resource.Id.lay_confrecordinglog_searchtext);
                ConfRecordingList = v.FindViewById<ListView>(Resource.Id.lay_confrecordinglog_listview);
                btnGetMore = v.FindViewById<Button>(Resource.Id.lay_confrecordinglog_butn_getmore);
                txtNoConfFound = v.FindViewById<TextView>(Resource.Id.lay_confrecordinglog_errormsg);
                lblShowingDataFromDays = v.FindViewById<TextView>(Resource.Id.lay_confrecordinglog_showingdatatext);
                txtNoConfFound.Visibility = ViewStates.Gone;
                lblShowingDataFromDays.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                txtNoConfFound.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                txtSearch.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                ConfRecordingList.ItemClick += ConfRecordingList_ItemClick;
                txtSearch.TextChanged += (sender, e) =>
                {
                    this.blConferenceRecordingLog.AskToFilterConferenceLogs();
                };
                btnGetMore.Click += (sender, e) =>
                {
                    this.LoadMoreConferenceRecordingLogs();
                };
                this.blConferenceRecordingLog.AddView(this);
                this.LoadMoreConferenceRecordingLogs();
                return v;
            }

            private void LoadMoreConferenceRecordingLogs()
            {
                StatusDialog loadStatusDialog = new StatusDialog(this.Activity, new TaskFunction(() =>
                {
                    blConferenceRecordingLog.AskToLoadLogs();
                }), new ReturnFunction((networkError, errorMessage) =>
                {

                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this.Activity, this.GetString(errorMessage));
                    }
                    else
                    {
                        this.blConferenceRecordingLog.AfterAskToLoadLogs();
                    }
                }), this.Activity.GetString(Resource.String.str_general_dialog_message));
                loadStatusDialog.Start();
            }

            private void ConfRecordingList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                // Playback goes through the business object; PlayRecording below is the view's
                // part and is given a local file path.
                SelectedLog = this.RecordingLog[e.Position];
                this.blConferenceRecordingLog.AskToPlayRecording();
            }

            /// <summary>
            /// Opens the local file with ACTION_VIEW, restricted to the Google Play Music package;
            /// if that package is not installed, StartActivity throws. NEW_TASK is needed because
            /// the call goes through the application context.
            /// </summary>
            public void PlayRecording(string filePath)
            {
                global::Android.Content.Context context = global::Android.App.Application.Context;
                Intent intent = new Intent();
                intent.SetAction(Intent.ActionView);
                Java.IO.File file = new Java.IO.File(filePath);
                intent.SetPackage("com.google.android.music");
                intent.SetFlags(ActivityFlags.NewTask);
                intent.SetDataAndType(global::Android.Net.Uri.FromFile(file), "audio/*");
                context.StartActivity(intent);
            }

            /// <summary>
            /// CloseBl is called as the fragment is destroyed.
            /// </summary>
            public override void OnDestroy()
            {
                base.OnDestroy();
                blConferenceRecordingLog.CloseBl();
            }
        }

        #endregion

        #region Fragment - PbxCallLog

        /// <summary>
        /// PBX call logs: register, load the first page, and page on with "get more"; same
        /// selection handling as the conference logs.
        /// </summary>
        internal class PbxCallLog : global::Android.App.Fragment, IViewPbxCallLog
        {
            private TextView lblNoCallLogFound;

            private TextView lblShowingDataMsg;

            private TextView serchtext;

            private ListView PbxCallLogListView;

            /// <summary>
            /// Scroll target for the next ReloadView, as in the conference logs.
            /// </summary>
            private int listViewNextSelectedPosition;

            private Button btnGetMorePbxCallLog;

            private DateTime startDate;

            private DateTime endDate;

            private List<EnPbxCallCdr> callLog;

            private EnPbxCallCdr selectedLog;

            private bool moreDataAvailable;

            private BlPbxCallLog blPbxCallLog;

            public PbxCallLog(BlPbxCallLog blPbxCallLog)
            {
                this.blPbxCallLog = blPbxCallLog;
            }

            public DateTime StartDate
            {
                get { return this.startDate; }
                set { this.startDate = value; }
            }

            public DateTime EndDate
            {
                get { return this.endDate; }
                set { this.endDate = value; }
            }

            public string SearchText
            {
                get
                {
                    return this.serchtext.Text;
                }
                set { this.serchtext.Text = value; }
            }

            public List<EnPbxCallCdr> CallLog
            {
                get { return this.callLog; }
                set { this.callLog = value; }
            }

            public EnPbxCallCdr SelectedLog
            {
                get
                {
                    return this.selectedLog;
                }
                set
                {
                    this.selectedLog = value;
                }
            }

            public bool MoreDataAvailable
            {
                get { return this.moreDataAvailable; }
                set { this.moreDataAvailable = value; }
            }

            public void ShowError(string error)
            {
                AlertDialog.Builder dialog = new AlertDialog.Builder(this.Activity);
                dialog.SetCancelable(false);
                dialog.SetPositiveButton(Resource.String.str_error_ok, (o, e) => { });
                dialog.SetMessage(error);
                dialog.Create().Show();
            }

            public void ReloadView()
            {
                this.PbxCallLogListView.Adapter = new PbxCallLogAdapter(this.Activity, this.CallLog);
                if (this.CallLog.Count > 0)
                {
                    this.lblShowingDataMsg.Visibility = ViewStates.Visible;
                    // Example: a 30-day range puts 30 in place of #XDAY#.
                    this.lblShowingDataMsg.Text = this.GetString(Resource.String.str_pbx_call_log_show_data_message).Replace("#XDAY#", Math.Max((EndDate - StartDate).TotalDays, 0).ToString());
                    this.lblNoCallLogFound.Visibility = ViewStates.Gone;
                    this.PbxCallLogListView.SetSelection(this.listViewNextSelectedPosition);
                    this.listViewNextSelectedPosition = this.CallLog.Count - 1;
                }
                else
                {
                    this.lblNoCallLogFound.Text = this.GetString(Resource.String.str_pbx_call_log_no_log_found).Replace("#XDAY#", Math.Max((EndDate-StartDate).TotalDays,0).ToString());
                    this.lblNoCallLogFound.Visibility = ViewStates.Visible;
                    this.lblShowingDataMsg.Visibility = ViewStates.Gone;
                }
                if (MoreDataAvailable)
                {
                    this.btnGetMorePbxCallLog.Visibility = ViewStates.Visible;
                }
                else
                {
                    this.btnGetMorePbxCallLog.Visibility = ViewStates.Gone;
                }
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View v = inflater.Inflate(Resource.Layout.lay_pbxcalllog, null);
                this.serchtext = v.FindViewById<TextView>(Resource.Id.lay_pbxcalllog_search);
                this.PbxCallLogListView = v.FindViewById<ListView>(Resource.Id.lay_pbxcalllog_listview);
                this.lblNoCallLogFound = v.FindViewById<TextView>(Resource.Id.lay_pbxcalllog_noconferencelabel);
                this.lblShowingDataMsg = v.FindViewById<TextView>(Resource.Id.lay_pbxcalllog_showingdatalable);
                this.btnGetMorePbxCallLog = v.FindViewById<Button>(Resource.Id.lay_pbxcalllog_getmorebutton);
                this.lblNoCallLogFound.Visibility = ViewStates.Gone;
                this.lblShowingDataMsg.Visibility = ViewStates.Gone;
                this.lblShowingDataMsg.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                this.serchtext.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                this.lblNoCallLogFound.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                this.btnGetMorePbxCallLog.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                // Registered before the first load, because results come back through this view.
                this.blPbxCallLog.AddCallLogView(this);
                this.GetPbxCallLog();
               
                this.serchtext.TextChanged += (sender, e) =>
                {
                    this.blPbxCallLog.AskToFilterLogs();
                };
                this.btnGetMorePbxCallLog.Click += (sender, e) =>
                {
                    this.GetPbxCallLog();
                };
                return v;
            }

            private void GetPbxCallLog()
            {
                StatusDialog loadStatusDialog = new StatusDialog(this.Activity, new TaskFunction(() =>
                {
                    blPbxCallLog.AskToLoadLogs();
                }), new ReturnFunction((networkError, errorMessage) =>
                {

                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this.Activity, this.GetString(errorMessage));
                    }
                    else
                    {
                        this.blPbxCallLog.AfterAskToLoadLogs();
                    }
                }), this.Activity.GetString(Resource.String.str_general_dialog_message));
                loadStatusDialog.Start();
            }
        }

        #endregion

        #region Fragment - PbxDirectory

        /// <summary>
        /// PBX directory. "AX" and "TX" in the summary are replaced with the loaded and total
        /// extension counts, with AX replaced first.
        /// </summary>
        internal class PbxDirectory : global::Android.App.Fragment, IViewPbxDirectory
        {
            private TextView txtSearch;

            private TextView txtShowMsg;

            private Button btngetMore;

            private Button btnSearch;

            private ListView listview;

            private TextView lblPbxDirectoryErrorMsg;

            private int listViewNextSelectedItem;

            private List<PbxExtension> directory;

            private bool moreDataAvailable;

            private bool searching;

            private int totalExtensionOnServer;

            private int availableExtension;

            private PbxExtension selectedExtension;

            private InputMethodManager inputMethod;

            private BlPbxDirectory blPbxDirectory;

            public List<PbxExtension> Directory
            {
                get { return this.directory; }
                set { this.directory = value; }
            }

            public bool MoreDataAvailable
            {
                get { return this.moreDataAvailable; }
                set { this.moreDataAvailable = value; }
            }

            public bool Searching
            {
                get { return this.searching; }
                set { this.searching = value; }
            }

            public string SearchText
            {
                get
                {
                    return this.txtSearch.Text;
                }
                set { this.txtSearch.Text = value; }
            }

            public int TotalExtensionOnServer
            {
                get { return this.totalExtensionOnServer; }
                set { this.totalExtensionOnServer = value; }
            }

            public int AvailableExtension
            {
                get { return this.availableExtension; }
                set { this.availableExtension = value; }
            }

            public PbxExtension SelectedExtension
            {
                get { return this.selectedExtension; }
                set { this.selectedExtension = value; }
            }

            public PbxDirectory(BlPbxDirectory blPbxDirectory)
            {
                this.blPbxDirectory = blPbxDirectory;
            }

            public void ShowError(string error)
            {
                Alert.ShowError(Activity, error);
            }

            public void ShowMessage(string message)
            {
                SelvabexDialogBox.Show(Activity, message, null, null, null);
            }

            public void ReloadData()
            {
                // Same reload shape as the log screens: a new adapter, one of two labels, then
                // get-more visibility.
                this.listview.Adapter = new PbxDirectoryAdapter(this.Activity, this.Directory);
                if (this.Directory.Count > 0)
                {
                    String text = this.GetString(Resource.String.lbl_pbxdirectory_showingmsg);
                    // Example: AvailableExtension 25 and TotalExtensionOnServer 200 put 25 in
                    // place of AX and 200 in place of TX.
                    text = text.Replace("AX", this.AvailableExtension.ToString()).Replace("TX", this.TotalExtensionOnServer.ToString());
                    this.txtShowMsg.Text = text;
                    this.txtShowMsg.Visibility = ViewStates.Visible;
                    this.lblPbxDirectoryErrorMsg.Visibility = ViewStates.Gone;
                    // Same page-boundary scroll as the log screens.
                    this.listview.SetSelection(this.listViewNextSelectedItem);
                    this.listViewNextSelectedItem = this.Directory.Count - 1;
                }
                else
                {
                    this.lblPbxDirectoryErrorMsg.Text = this.GetString(Resource.String.lbl_pbxdirectory_empty);
                    this.lblPbxDirectoryErrorMsg.Visibility = ViewStates.Visible;
                    this.txtShowMsg.Visibility = ViewStates.Gone;
                }
                if (this.MoreDataAvailable)
                {
                    this.btngetMore.Visibility = ViewStates.Visible;
                }
                else
                {
                    btngetMore.Visibility = ViewStates.Gone;
                }
                // Hides the keyboard after a search or load. Without a focused view there is no
                // keyboard to hide.
                if (Activity.CurrentFocus != null)
                {
                    inputMethod.HideSoftInputFromWindow(Activity.CurrentFocus.WindowToken, HideSoftInputFlags.NotAlways);
                }
            }

            public void ShowExtensionDetailView(BlPbxDirectory blPbxDirectory)
            {
                SharedObjects.PbxDirectory = blPbxDirectory;
                Intent dtmfProfile = new Intent(Activity, typeof(PbxDirectoryDetails));
                this.StartActivity(dtmfProfile);
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View v = inflater.Inflate(Resource.Layout.lay_pbxdirectory, null);
                this.txtSearch = v.FindViewById<TextView>(Resource.Id.lay_pbxdirectory_searchtext);
                this.txtSearch.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                this.txtShowMsg = v.FindViewById<TextView>(Resource.Id.lay_pbxdirectory_showingmsg);
                this.txtShowMsg.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                this.txtShowMsg.Visibility = ViewStates.Gone;
                this.btngetMore = v.FindViewById<Button>(Resource.Id.lay_pbxdirectory_getmorebutton);
                this.btngetMore.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                this.btnSearch = v.FindViewById<Button>(Resource.Id.lay_pbxdirectory_searchButton);
                this.btnSearch.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                this.listview = v.FindViewById<ListView>(Resource.Id.lay_pbxdirectory_listview);
                this.lblPbxDirectoryErrorMsg = v.FindViewById<TextView>(Resource.Id.lay_pbxdirectory_errormsg);
                this.lblPbxDirectoryErrorMsg.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                this.lblPbxDirectoryErrorMsg.Visibility = ViewStates.Gone;
                this.listview.ItemClick += Listview_ItemClick;
                // Kept for ReloadData, which hides the keyboard after each load or search.
                this.inputMethod = ((InputMethodManager)(Activity.GetSystemService(global::Android.Content.Context.InputMethodService)));
                this.btngetMore.Click += (sender, e) =>
                {
                    this.GetPbxDirectory();
                };
                // Search and get-more use separate business calls: FindExtensions for the search
                // text and LoadMoreExtensions for the next page.
                this.btnSearch.Click += (sender, e) =>
                {
                    this.SearchPbxDirectory();
                };
                this.blPbxDirectory.AddViewDirectory(this);
                GetPbxDirectory();
                return v;
            }

            private void GetPbxDirectory()
            {
                StatusDialog loadStatusDialog = new StatusDialog(this.Activity, new TaskFunction(() =>
                {
                    blPbxDirectory.LoadMoreExtensions();
                }), new ReturnFunction((networkError, errorMessage) =>
                {

                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this.Activity, this.GetString(errorMessage));
                    }
                    else
                    {
                        this.blPbxDirectory.AfterLoadMoreExtensions();
                    }
                }), this.Activity.GetString(Resource.String.str_general_dialog_message));
                loadStatusDialog.Start();
            }

            private void SearchPbxDirectory()
            {
                StatusDialog loadStatusDialog = new StatusDialog(this.Activity, new TaskFunction(() =>
                {
                    blPbxDirectory.FindExtensions();
                }), new ReturnFunction((networkError, errorMessage) =>
                {

                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this.Activity, this.GetString(errorMessage));
                    }
                    else
                    {
                        this.blPbxDirectory.AfterFindExtensions();
                    }
                }), this.Activity.GetString(Resource.String.str_general_dialog_message));
                loadStatusDialog.Start();
            }

            private void Listview_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                SelectedExtension = this.Directory[e.Position];
                this.blPbxDirectory.AskToShowExtensionDetialView(SelectedExtension);
            }
        }

        #endregion

        #region Fragment - PbxPreferences

        /// <summary>
        /// PBX preferences. General rows are 0 internal recording, 1 external recording, 2 call
        /// forwarding, and row 3 is the forward-to row while forwarding is on; the mailer rows are
        /// 0 voicemail email and 1 recording email. Lists are built in ReloadData once loading has
        /// finished; until then item clicks and tab selection find null lists.
        /// </summary>
        internal class PbxPreferences : global::Android.App.Fragment, IViewPbxPreferences, IViewPbxForwardingNumChange
        {
            public bool CallForwardingEnabled { get; set; }
            public bool RecordAllExternalCalls { get; set; }
            public bool RecordAllInternalCalls { get; set; }
            public bool RecordingEmailEnabled { get; set; }
            public bool VoiceMailEmailEnabled { get; set; }
            public bool AllowUpdateRecordingSetting { get; set; }
            private bool externalCallingAllowed;
            /// <summary>
            /// Write-only; it is read only when the forwarding dialog decides whether to show the
            /// external-number controls.
            /// </summary>
            public bool ExternalCallingAllowed { set { externalCallingAllowed = value; } }
            public bool ForwardingOnExtension { get; set; }
            public string ForwardingNumber { get; set; }
            /// <summary>
            /// Subheading text for the forward-to row.
            /// </summary>
            public string ForwardOn { get; set; }
            private BlUserPbxPreferences blUserPbxPreferences;
            private Activity context;
            private ListView pbxPreferenceListView;
            private List<SettingsModel> pbxPreferenceGeneralSettingList;
            private List<SettingsModel> pbxPreferenceMailerSettingList;

            private PbxPreferenceAdapter pbxPrefereneAdapter;
            private String CurrentSelectedTab;

            public PbxPreferences(BlUserPbxPreferences blUserPbxPreferences)
            {
                this.blUserPbxPreferences = blUserPbxPreferences;
            }

            /// <summary>
            /// Rebuilds both lists from the loaded properties and refreshes whichever tab is
            /// currently selected.
            /// </summary>
            public void ReloadData()
            {
                // Registers the forwarding-change view each time this method runs.
                this.blUserPbxPreferences.AddViewForwardingNumChange(this);
                this.pbxPreferenceGeneralSettingList = new List<SettingsModel>() { 
                    new SettingsModel() { Heading= this.GetString(Resource.String.lbl_pbx_preference_recordingsetting), SubHeading=this.GetString(Resource.String.lbl_pbx_preference_recordingsetting_message), Status = RecordAllInternalCalls, ImageId=0 },
                    new SettingsModel() { Heading= this.GetString(Resource.String.lbl_pbx_preference_externalrecording), SubHeading=this.GetString(Resource.String.lbl_pbx_preference_externalrecording_message), Status = RecordAllExternalCalls, ImageId=0},
                    new SettingsModel() { Heading= this.GetString(Resource.String.lbl_pbx_preference_callforward), SubHeading=string.Empty, Status = CallForwardingEnabled,ImageId=0},
                };

                pbxPreferenceMailerSettingList = new List<SettingsModel>() { 
                    new SettingsModel() { Heading=this.GetString(Resource.String.lbl_pbx_preference_voicemail), SubHeading=this.GetString(Resource.String.lbl_pbx_preference_voicemail_message), Status = VoiceMailEmailEnabled,ImageId=0 },
                    new SettingsModel() { Heading=this.GetString(Resource.String.lbl_pbx_preference_conferencerecording), SubHeading=this.GetString(Resource.String.lbl_pbx_preference_conferencerecording_message), Status = RecordingEmailEnabled,ImageId=0}
                };

                if (CallForwardingEnabled)
                {
                    pbxPreferenceGeneralSettingList.Add(new SettingsModel() { Heading = this.GetString(Resource.String.str_pbx_preference_forward_on_message), SubHeading = ForwardOn, ImageId = Resource.Drawable.addicon });
                }

                // When loading finishes after the tabs were added, CurrentSelectedTab is already
                // set, so this builds the adapter that tab selection skipped while the lists were
                // null.
                if (CurrentSelectedTab == this.GetString(Resource.String.lbl_perference_generalsetting))
                {
                    this.CreateGeneralSettingPreference();
                }
                else if (CurrentSelectedTab == this.GetString(Resource.String.lbl_perference_automailersetting))
                {
                    this.CreateAutoMailerSettingPreference();
                }
            }

            public void ShowError(string error)
            {
                Alert.ShowError(Activity, error);
            }

            public void ShowMessage(string message)
            {
                SelvabexDialogBox.Show(Activity, message, null, null, null);
            }

            public void ShowForwardingNumChangeView(BlUserPbxPreferences bl)
            {
            }

            private void AddTabToActionBar(int labelResourceId)
            {
                global::Android.App.ActionBar.Tab tab = this.Activity.ActionBar.NewTab()
                                        .SetText(labelResourceId);
                tab.TabSelected += TabOnTabSelected;
                this.Activity.ActionBar.AddTab(tab);
            }

            private void TabOnTabSelected(object sender, global::Android.App.ActionBar.TabEventArgs tabEventArgs)
            {
                global::Android.App.ActionBar.Tab tab = (global::Android.App.ActionBar.Tab)sender;
                switch (tab.Position)
                {
                    case 0:
                        CurrentSelectedTab = this.GetString(Resource.String.lbl_perference_generalsetting);
                        this.CreateGeneralSettingPreference();
                        break;
                    case 1:
                        CurrentSelectedTab = this.GetString(Resource.String.lbl_perference_automailersetting);
                        this.CreateAutoMailerSettingPreference();
                        break;
                    default:
                        break;
                }
            }
            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View v = inflater.Inflate(Resource.Layout.lay_user_pbxpreferences, null);
                context = Activity;

                // Unlike the other tabbed fragments, this sets tab mode without clearing existing
                // tabs; OnDestroy always removes them.
                this.Activity.ActionBar.NavigationMode = ActionBarNavigationMode.Tabs;
                pbxPreferenceListView = v.FindViewById<ListView>(Resource.Id.lay_user_pbxpreferences_prefListView);

                // Registered before LoadPreferences so the load's result callback can reach this
                // view.
                this.blUserPbxPreferences.AddViewPreferences(this);
                LoadPreferences();
                pbxPreferenceListView.ItemClick += PbxPreferenceListView_ItemClick;
                AddTabToActionBar(Resource.String.lbl_perference_generalsetting);
                AddTabToActionBar(Resource.String.lbl_perference_automailersetting);
                return v;
            }

            /// <summary>
            /// Row 2 toggles forwarding and adds or removes row 3. Tapping row 3 opens the
            /// forwarding dialog, though the tap has already flipped row 3's status. The
            /// external-number option is hidden when external calling is not allowed.
            /// </summary>
            private void PbxPreferenceListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                if (CurrentSelectedTab == this.GetString(Resource.String.lbl_perference_generalsetting))
                {
                    pbxPreferenceGeneralSettingList[e.Position].Status = !pbxPreferenceGeneralSettingList[e.Position].Status;
                    AddRemoveViewReminderBeforeMin(e.Position);
                    if (e.Position == 3)
                    {
                        Dialog dialog = new Dialog(Activity);
                        dialog.SetContentView(Resource.Layout.forwardingnumchange);
                        dialog.SetTitle(Resource.String.str_pbx_preference_forward_on_message);

                        RadioButton rdoCallForwardToExtension = dialog.FindViewById<RadioButton>(Resource.Id.forwardingnumchange_check_forwardtoextension);
                        EditText txtCallForwardToExtension = dialog.FindViewById<EditText>(Resource.Id.forwardingnumchange_text_extension);
                        RadioButton rdoCallForwardToExternalNumber = dialog.FindViewById<RadioButton>(Resource.Id.forwardingnumchange_check_forwardtoexternalnumber);
                        EditText txtCallForwardToExternalNumber = dialog.FindViewById<EditText>(Resource.Id.forwardingnumchange_text_externalnumber);
                        TextView lblCallForwardToExternalNumber = dialog.FindViewById<TextView>(Resource.Id.forwardingnumchnage_label_forwardtoexternalnumber);
                        Button btnForwardingNumChangeOk = dialog.FindViewById<Button>(Resource.Id.forwardingnumchnage_button_ok);


                        if (!externalCallingAllowed)
                        {
                            rdoCallForwardToExternalNumber.Visibility = ViewStates.Gone;
                            txtCallForwardToExternalNumber.Visibility = ViewStates.Gone;
                            lblCallForwardToExternalNumber.Visibility = ViewStates.Gone;
                        }

                        // The radio choice and text start from the stored values, and the other
                        // target's field is disabled.
                        if (ForwardingOnExtension)
                        {
                            rdoCallForwardToExtension.Checked = true;
                            txtCallForwardToExtension.Text = ForwardingNumber;
                            txtCallForwardToExternalNumber.Enabled = false;
                        }
                        else
                        {
                            rdoCallForwardToExternalNumber.Checked = true;
                            txtCallForwardToExternalNumber.Text = ForwardingNumber;
                            txtCallForwardToExtension.Enabled = false;
                        }

                        // Choosing one target enables its field and clears and disables the other,
                        // so only one number is kept.
                        rdoCallForwardToExtension.Click += (x, y) =>
                        {
                            if (rdoCallForwardToExtension.Checked)
                            {
                                txtCallForwardToExtension.Enabled = true;
                                txtCallForwardToExternalNumber.Enabled = false;
                                txtCallForwardToExternalNumber.Text = string.Empty;
                                txtCallForwardToExtension.Focusable = true;
                            }
                        };
                        rdoCallForwardToExternalNumber.Click += (x, y) =>
                        {
                            if (rdoCallForwardToExternalNumber.Checked)
                            {
                                txtCallForwardToExternalNumber.Enabled = true;
                                txtCallForwardToExtension.Enabled = false;
                                txtCallForwardToExtension.Text = string.Empty;
                                txtCallForwardToExternalNumber.Focusable = true;
                            }
                        };

                        // The chosen target must not be blank. The flags are copied from the lists
                        // first so the forwarding update is sent with the current toggles.
                        btnForwardingNumChangeOk.Click += (x, y) =>
                        {
                            // Example: choosing the extension with an empty or all-space field
                            // shows the empty-extension toast and keeps the dialog open.
                            if (rdoCallForwardToExtension.Checked)
                            {
                                if (string.IsNullOrWhiteSpace(txtCallForwardToExtension.Text))
                                {
                                    Toast.MakeText(context, Resource.String.str_pbx_preference_forward_on_extn_empty, ToastLength.Long).Show();
                                    return;
                                }
                                ForwardingOnExtension = true;
                                ForwardingNumber = txtCallForwardToExtension.Text;
                            }
                            else if (rdoCallForwardToExternalNumber.Checked)
                            {
                                if (string.IsNullOrWhiteSpace(txtCallForwardToExternalNumber.Text))
                                {
                                    Toast.MakeText(context, Resource.String.str_pbx_preference_forward_on_extn_num_empty, ToastLength.Long).Show();
                                    return;
                                }
                                ForwardingOnExtension = false;
                                ForwardingNumber = txtCallForwardToExternalNumber.Text;
                            }
                            UpdateFlag();
                            // Called directly on the UI thread, unlike the saves that go through
                            // StatusDialog.
                            this.blUserPbxPreferences.SetForwardingNumber();
                            dialog.Dismiss();
                        };

                        dialog.Show();
                    }
                }
                if (CurrentSelectedTab == this.GetString(Resource.String.lbl_perference_automailersetting))
                {
                    // On the mailer tab the add/remove call does nothing, since it acts only on
                    // general row 2.
                    pbxPreferenceMailerSettingList[e.Position].Status = !pbxPreferenceMailerSettingList[e.Position].Status;
                    AddRemoveViewReminderBeforeMin(e.Position);
                }
                pbxPrefereneAdapter.NotifyDataSetChanged();
            }

            private void CreateGeneralSettingPreference()
            {
                if (pbxPreferenceGeneralSettingList != null)
                {
                    // A new adapter each time, with the row add/remove callback wrapped in
                    // PbxPreferenceAddRemoveView.
                    pbxPrefereneAdapter = new PbxPreferenceAdapter(Activity, pbxPreferenceGeneralSettingList, CurrentSelectedTab, new PbxPreferenceAddRemoveView(AddRemoveViewReminderBeforeMin));
                    pbxPreferenceListView.Adapter = pbxPrefereneAdapter;
                }
            }

            private void CreateAutoMailerSettingPreference()
            {
                if (pbxPreferenceMailerSettingList != null)
                {
                    pbxPrefereneAdapter = new PbxPreferenceAdapter(Activity, pbxPreferenceMailerSettingList, CurrentSelectedTab, new PbxPreferenceAddRemoveView(AddRemoveViewReminderBeforeMin));
                    pbxPreferenceListView.Adapter = pbxPrefereneAdapter;
                }

            }

            /// <summary>
            /// Adds or removes the forward-to row right after the forwarding toggle (general row
            /// 2). Removal assumes the row is at index 3.
            /// </summary>
            public void AddRemoveViewReminderBeforeMin(int position)
            {
                if (position == 2 && CurrentSelectedTab == this.GetString(Resource.String.lbl_perference_generalsetting))
                {
                    if (pbxPreferenceGeneralSettingList[position].Status)
                    {
                        // Added at the end, which is index 3 because the general list has three
                        // fixed rows.
                        this.pbxPreferenceGeneralSettingList.Add(new SettingsModel() { Heading = this.GetString(Resource.String.str_pbx_preference_forward_on_message), SubHeading = ForwardOn, ImageId = Resource.Drawable.addicon });
                        this.pbxPrefereneAdapter.NotifyDataSetChanged();
                        pbxPreferenceListView.SmoothScrollToPosition(3);
                    }
                    else
                    {
                        this.pbxPreferenceGeneralSettingList.RemoveAt(3);
                        this.pbxPrefereneAdapter.NotifyDataSetChanged();
                        pbxPreferenceListView.SmoothScrollToPosition(2);
                    }
                }
            }

            private void LoadPreferences()
            {
                StatusDialog loadStatusDialog = new StatusDialog(this.Activity, new TaskFunction(() =>
                {
                    blUserPbxPreferences.LoadPreferences();
                }), new ReturnFunction((networkError, errorMessage) =>
                {

                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this.Activity, this.GetString(errorMessage));
                    }
                    else
                    {
                        this.blUserPbxPreferences.AfterLoadPreferences();
                    }
                }), this.Activity.GetString(Resource.String.str_general_dialog_message));
                loadStatusDialog.Start();
            }

            private void UpdateFlag()
            {
                // Reads indexes 0..2 of the general list and 0..1 of the mailer list; the
                // forward-to row's status is not read.
                RecordAllInternalCalls = pbxPreferenceGeneralSettingList[0].Status;
                RecordAllExternalCalls = pbxPreferenceGeneralSettingList[1].Status;
                CallForwardingEnabled = pbxPreferenceGeneralSettingList[2].Status;
                VoiceMailEmailEnabled = pbxPreferenceMailerSettingList[0].Status;
                RecordingEmailEnabled = pbxPreferenceMailerSettingList[1].Status;
            }

            /// <summary>
            /// The Done handler: copies the toggles back before the background save.
            /// </summary>
            public void SavePbxPreferences()
            {
                UpdateFlag();
                StatusDialog saveStatusDialog = new StatusDialog(this.Activity, new TaskFunction(() =>
                {
                    blUserPbxPreferences.SetPreferences();
                }), new ReturnFunction((networkError, errorMessage) =>
                {

                    if (errorMessage > 0)
                    {
                        Alert.ShowError(this.Activity, this.GetString(errorMessage));
                    }
                    else
                    {
                        this.blUserPbxPreferences.AfterSetPreferences();
                    }
                }), this.Activity.GetString(Resource.String.str_general_dialog_message));
                saveStatusDialog.Start();
            }

            /// <summary>
            /// Always tears down the tabs and returns the action bar to standard mode.
            /// </summary>
            public override void OnDestroy()
            {
                base.OnDestroy();
                this.Activity.ActionBar.RemoveAllTabs();
                this.Activity.ActionBar.NavigationMode = ActionBarNavigationMode.Standard;
            }

        }
        #endregion

        #region Fragment - PbxSipAccountDetails

        /// <summary>
        /// SIP account details, shown as a fixed list. Click handling depends on the positions: 3
        /// is the password (reset only when a password exists) and 5 is the account domains.
        /// </summary>
        internal class PbxSipAccountDetails : global::Android.App.Fragment, IViewUserSipDetail
        {
            private ListView sipAccountlistView;

            public string Domain { get; set; }

            public string Extension { get; set; }

            public List<string> InwardAccessNumbers { get; set; }

            public DateTime OnlineTime { get; set; }

            public string Password { get; set; }

            public string RegistrationDetail { get; set; }

            public bool DataLoaded { get; set; }

            public List<string> AccountDomains { get; set; }

            BlUserSipDetail blUserSipDetail;
            public PbxSipAccountDetails(BlUserSipDetail blUserSipDetail)
            {
                this.blUserSipDetail = blUserSipDetail;
            }

            public PbxExtensionStatus Status { get; set; }

            public void ShowError(string error)
            {
                Alert.ShowError(Activity, error);
            }

            public void ShowDetail()
            {
                string status = string.Empty;

                // A status not listed here leaves the text empty.
                switch (this.Status)
                {
                    case PbxExtensionStatus.Corrupt:
                        {
                            status = this.GetString(Resource.String.lbl_pbxDirectoryDetailCorruptedStatus);
                            break;
                        }
                    case PbxExtensionStatus.Busy:
                        {
                            status = this.GetString(Resource.String.lbl_pbxDirectoryDetailBusyStatus);
                            break;
                        }
                    case PbxExtensionStatus.Available:
                        {
                            status = this.GetString(Resource.String.lbl_pbxDirectoryDetailIdleStatus);
                            break;
                        }
                    case PbxExtensionStatus.Online:
                        {
                            status = this.GetString(Resource.String.lbl_pbxDirectoryDetailOnlineStatus);
                            break;
                        }
                    case PbxExtensionStatus.Offline:
                        {
                            status = this.GetString(Resource.String.lbl_pbxDirectoryDetailOfflineStatus);
                            break;
                        }
                }

                List<DetailConferenceList> list = new List<DetailConferenceList>();
                list.Add(new DetailConferenceList() { Heading = GetString(Resource.String.str_pbxDirectoryDetailStatus), subHeading = status ?? string.Empty, imageId = 0 });
                // DateTime.MinValue means no time is known, so the row is left blank.
                list.Add(new DetailConferenceList() { Heading = this.Status == PbxExtensionStatus.Online ? this.GetString(Resource.String.str_pbxDirectoryDetailOnlineOn) : this.GetString(Resource.String.str_pbxDirectoryDetailOfflineOn), subHeading = this.OnlineTime == DateTime.MinValue ? "" : Utility.GetFormatedDateTime(this.OnlineTime), imageId = 0 });
                list.Add(new DetailConferenceList() { Heading = GetString(Resource.String.str_pbx_call_log_extension), subHeading = this.Extension ?? string.Empty, imageId = 0 });
                // The password row gets the add icon only when a password exists, matching the
                // click rule for row 3.
                list.Add(new DetailConferenceList() { Heading = GetString(Resource.String.lbl_pbxSipAccountPassword), subHeading = this.Password ?? string.Empty, imageId = this.Password != null ? Resource.Drawable.addicon : 0 });
                // Only the first inward number is shown; row 4 opens the full list.
                list.Add(new DetailConferenceList() { Heading = GetString(Resource.String.lbl_pbxSipAccountInwardNumber), subHeading = this.InwardAccessNumbers != null && this.InwardAccessNumbers.Count > 0 ? this.InwardAccessNumbers[0] : "", imageId = 0 });
                // Shows the number of domains, not their names; row 5 opens them.
                list.Add(new DetailConferenceList() { Heading = GetString(Resource.String.lbl_pbxSipAccountDomains), subHeading = this.AccountDomains != null ? this.AccountDomains.Count.ToString() : string.Empty, imageId = this.AccountDomains != null && this.AccountDomains.Count > 0 ? Resource.Drawable.addicon : 0 });
                // The domain and registration details are shown only while the extension is
                // Online; otherwise a not-available text is shown.
                list.Add(new DetailConferenceList() { Heading = GetString(Resource.String.lbl_pbxSipAccountDomainName), subHeading = this.Status == PbxExtensionStatus.Online && this.Domain != null ? this.Domain : this.GetString(Resource.String.lbl_pbx_sip_account_na_domain_name), imageId = 0 });
                list.Add(new DetailConferenceList() { Heading = GetString(Resource.String.str_pbxDirectoryDetailRegistrationDetails), subHeading = this.Status == PbxExtensionStatus.Online && this.RegistrationDetail != null ? this.RegistrationDetail : this.GetString(Resource.String.lbl_pbx_sip_account_na_domain_name), imageId = 0 });

                // The row order fixes the click positions: 0 status, 1 time, 2 extension, 3
                // password, 4 inward numbers, 5 domains, 6 domain name, 7 registration.
                this.sipAccountlistView.Adapter = new PbxSipAccountDetailAdapter(list, Activity);
            }

            public void ShowAccountDomainsView(BlUserSipDetail blUserSipDetail)
            {
                SharedObjects.SipDetail = blUserSipDetail;
                Intent intent = new Intent(Activity, typeof(PbxSipAccountDomains));
                this.StartActivity(intent);
            }

            public void ShowInwardAccessNumberView(BlUserSipDetail blUserSipDetail)
            {
                SharedObjects.SipDetail = blUserSipDetail;
                Intent intent = new Intent(Activity, typeof(PbxSipAccountInwardNumber));
                this.StartActivity(intent);
            }

            public void ShowResetPbxPasswordView(BlUserSipDetail blUserSipDetail)
            {
                SharedObjects.SipDetail = blUserSipDetail;
                Intent intent = new Intent(Activity, typeof(PbxSipDetailPasswordReset));
                this.StartActivity(intent);
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View v = inflater.Inflate(Resource.Layout.lay_pbxsipaccountdetails, null);
                sipAccountlistView = v.FindViewById<ListView>(Resource.Id.lay_pbxsipaccountdetails_grouplistview);
                // Registered before the load, so the load's result callback can set the properties
                // and redraw through this view.
                this.blUserSipDetail.AddView(this);
                LoadSipAccontDetails();
                // DataLoaded is read right after the load is started in the background, so it is
                // normally still false and the click handler is attached.
                if (!DataLoaded)
                {
                    sipAccountlistView.ItemClick += SipAccountlistView_ItemClick;
                }
                return v;
            }

            private void SipAccountlistView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                if (e.Position == 3 && this.Password != null)
                {
                    this.blUserSipDetail.AskToShowResetPbxPasswordView();
                }

                // Row 4 opens inward numbers whether or not any exist.
                if (e.Position == 4)
                {
                    this.blUserSipDetail.AskToShowInwardAccessView();
                }

                if (e.Position == 5)
                {
                    this.blUserSipDetail.AskToShowAccountDomains();
                }
            }

            private void LoadSipAccontDetails()
            {
                StatusDialog loadStatusDialog = new StatusDialog(this.Activity, new TaskFunction(() =>
                {
                    blUserSipDetail.AskToLoadSipDetail();
                }), new ReturnFunction((networkError, errorMessage) =>
                {

                    if (errorMessage > 0)
                    {
                        Alert.ShowError(Activity, this.GetString(errorMessage));
                    }
                    else
                    {
                        blUserSipDetail.AfterLoadSipDetail();
                    }
                }), this.Activity.GetString(Resource.String.str_general_dialog_message));
                loadStatusDialog.Start();
            }
        }

        #endregion
        #region Fragment - PbxRecording

        /// <summary>
        /// PBX call recordings: same load, filter and play flow as the conference recordings.
        /// </summary>
        internal class PbxRecording : global::Android.App.Fragment, IViewPbxCallRecordingLog
        {
            private ListView pbxCallRecordingList;

            private TextView txtSearchText;

            private TextView txtTotalNoOfRecord;

            private TextView lblPbxRecordingErrorMsg;

            private int listViewNextSelectedItem;

            private Button btnGetMoreData;

            public PbxRecording(BlPbxCallRecordingLog blPbxCallRecordingLog)
            {
                this.blPbxCallRecordingLog = blPbxCallRecordingLog;
            }

            public DateTime StartDate { get; set; }

            public DateTime EndDate { get; set; }

            public string SearchText
            {
                get
                {
                    return this.txtSearchText.Text;
                }
                set { this.txtSearchText.Text = value; }
            }

            public List<PbxCallRecordingCdr> RecordingLog { get; set; }

            public PbxCallRecordingCdr SelectedLog { get; set; }

            public bool MoreDataAvailable { get; set; }

            public List<string> DownloadingList { get; set; }

            public string PlayingRecordingId { get; set; }

            private BlPbxCallRecordingLog blPbxCallRecordingLog;

            public void ReloadViewInMainThread()
            {
                this.Activity.RunOnUiThread(this.ReloadView);
            }

            public void ShowError(string error)
            {
                Alert.ShowError(Activity, error);
            }

            public void ReloadView()
            {
                // Each reload builds a new adapter with the current DownloadingList, so download
                // changes show on the next reload, which ReloadViewInMainThread triggers from
                // other threads.
                this.pbxCallRecordingList.Adapter = new PbxCallRecordingAdapter(this.Activity, this.RecordingLog, this.DownloadingList);
                if (this.RecordingLog.Count > 0)
                {
                    // When records exist, the "showing" text uses a {X} placeholder; the
                    // empty-state text uses #XDAY#.
                    this.txtTotalNoOfRecord.Text = this.GetString(Resource.String.lbl_pbxCallLog_no_call_log_found).Replace("{X}", Math.Max((EndDate - StartDate).TotalDays,0).ToString());
                    this.txtTotalNoOfRecord.Visibility = ViewStates.Visible;
                    this.lblPbxRecordingErrorMsg.Visibility = ViewStates.Gone;
                }
                else
                {
                    this.txtTotalNoOfRecord.Visibility = ViewStates.Gone;
                    this.lblPbxRecordingErrorMsg.Text = this.GetString(Resource.String.lbl_callrecording_message).Replace("#XDAY#", Math.Max((EndDate - StartDate).TotalDays,0).ToString());
                    this.lblPbxRecordingErrorMsg.Visibility = ViewStates.Visible;
                }

                if (MoreDataAvailable)
                {
                    this.btnGetMoreData.Visibility = ViewStates.Visible;
                }
                else
                {
                    this.btnGetMoreData.Visibility = ViewStates.Gone;
                }
            }

            /// <summary>
            /// Same playback intent as ConferenceRecordingLog.PlayRecording.
            /// </summary>
            public void PlayRecording(string filePath)
            {
                global::Android.Content.Context context = global::Android.App.Application.Context;
                Intent intent = new Intent();
                intent.SetAction(Intent.ActionView);
                Java.IO.File file = new Java.IO.File(filePath);
                intent.SetPackage("com.google.android.music");
                intent.SetFlags(ActivityFlags.NewTask);
                intent.SetDataAndType(global::Android.Net.Uri.FromFile(file), "audio/*");
                context.StartActivity(intent);
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View v = inflater.Inflate(Resource.Layout.lay_pbxcallrecordinglog, null);
                this.txtSearchText = v.FindViewById<TextView>(Resource.Id.lay_pbxcallrecordinglog_searchtext);
                this.txtTotalNoOfRecord = v.FindViewById<TextView>(Resource.Id.lay_pbxcallrecordinglog_totalnoofrecord);
                this.btnGetMoreData = v.FindViewById<Button>(Resource.Id.lay_pbxcallrecordinglog_getmorebutton);
                this.pbxCallRecordingList = v.FindViewById<ListView>(Resource.Id.lay_pbxcallrecordinglog_listview_pbxcallrecordinglog);
                this.lblPbxRecordingErrorMsg = v.FindViewById<TextView>(Resource.Id.lay_pbxcallrecordinglog_noconference);

                this.lblPbxRecordingErrorMsg.Visibility = ViewStates.Gone;

                this.txtTotalNoOfRecord.Visibility = ViewStates.Gone;
                this.lblPbxRecordingErrorMsg.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                this.txtSearchText.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                this.txtTotalNoOfRecord.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                this.btnGetMoreData.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                this.pbxCallRecordingList.ItemClick += PbxCallRecordingList_ItemClick;
                this.txtSearchText.TextChanged += (sender, e) =>
                {
                    this.blPbxCallRecordingLog.AskToFilterLogs();
                };
                btnGetMoreData.Click += (sender, e) =>
                {
                    this.LoadPbxCallRecording();
                };
                // Registered before the first load, as on the other log screens.
                this.blPbxCallRecordingLog.AddView(this);
                LoadPbxCallRecording();
                return v;
            }

            private void PbxCallRecordingList_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                SelectedLog = RecordingLog[e.Position];
                blPbxCallRecordingLog.AsktoPlayRecording();
            }

            private void LoadPbxCallRecording()
            {
                StatusDialog loadStatusDialog = new StatusDialog(this.Activity, new TaskFunction(() =>
                {
                    blPbxCallRecordingLog.AskToLoadLogs();
                }), new ReturnFunction((networkError, errorMessage) =>
                {

                    if (errorMessage > 0)
                    {
                        Alert.ShowError(Activity, this.GetString(errorMessage));
                    }
                    else
                    {
                        this.blPbxCallRecordingLog.AfterAskToLoadLogs();
                    }
                }), this.Activity.GetString(Resource.String.str_general_dialog_message));
                loadStatusDialog.Start();
            }

            public override void OnDestroy()
            {
                base.OnDestroy();
                // Closes the business object when the fragment goes away, as
                // ConferenceRecordingLog does.
                this.blPbxCallRecordingLog.CloseBl();
            }
        }
        #endregion

        #region Fragment - PbxVoiceMailRecording
        /// <summary>
        /// Voicemail list, following the same pattern as the PBX recordings, with the same {X} and
        /// #XDAY# placeholders.
        /// </summary>
        internal class PbxVoiceMailRecording : global::Android.App.Fragment, IViewPbxVoiceMailLog
        {
            private ListView voiceMailListView;

            private TextView txtVoiceMailSearch;

            private TextView lblToalNoOfDaysRec;

            private TextView lblPbxVoiceMailErrorMsg;

            private int listViewNextSelectedItem;

            private Button btnGetMoreVoiceMail;

            public PbxVoiceMailRecording(BlPbxVoiceMailLog blPbxVoiceMailLog)
            {
                this.blPbxVoiceMailLog = blPbxVoiceMailLog;
            }

            public DateTime StartDate { get; set; }

            public DateTime EndDate { get; set; }

            public string SearchText
            {
                get
                {
                    return this.txtVoiceMailSearch.Text;
                }
                set { this.txtVoiceMailSearch.Text = value; }
            }

            public List<PbxVoiceMailCdr> VoiceMailLog { get; set; }

            public PbxVoiceMailCdr SelectedLog { get; set; }

            public bool MoreDataAvailable { get; set; }

            public List<string> DownloadingList { get; set; }

            public string PlayingRecordingId { get; set; }

            private BlPbxVoiceMailLog blPbxVoiceMailLog;

            public void ShowError(string error)
            {
                Alert.ShowError(Activity, error);
            }

            public void ReloadViewInMainThread()
            {
                this.Activity.RunOnUiThread(this.ReloadView);
            }

            public void ReloadView()
            {
                this.voiceMailListView.Adapter = new PbxVoiceMailRecordingAdapter(this.Activity, this.VoiceMailLog, this.DownloadingList);
                if (VoiceMailLog.Count > 0)
                {
                    // Example: a 14-day range puts 14 in place of {X}.
                    this.lblToalNoOfDaysRec.Text = this.GetString(Resource.String.lbl_pbxVoiceMail_no_call_log_found).Replace("{X}", Math.Max((EndDate - StartDate).TotalDays,0).ToString());
                    this.lblToalNoOfDaysRec.Visibility = ViewStates.Visible;
                    this.lblPbxVoiceMailErrorMsg.Visibility = ViewStates.Gone;
                }
                else
                {
                    this.lblToalNoOfDaysRec.Visibility = ViewStates.Gone;
                    lblPbxVoiceMailErrorMsg.Text = this.GetString(Resource.String.lbl_voiceMailLog_message).Replace("#XDAY#", Math.Max((EndDate - StartDate).TotalDays,0).ToString());
                    lblPbxVoiceMailErrorMsg.Visibility = ViewStates.Visible;
                }
                if (MoreDataAvailable)
                {
                    this.btnGetMoreVoiceMail.Visibility = ViewStates.Visible;
                }
                else
                {
                    this.btnGetMoreVoiceMail.Visibility = ViewStates.Gone;
                }
            }

            public void PlayRecording(string filePath)
            {
                global::Android.Content.Context context = global::Android.App.Application.Context;
                Intent intent = new Intent();
                intent.SetAction(Intent.ActionView);
                Java.IO.File file = new Java.IO.File(filePath);
                intent.SetPackage("com.google.android.music");
                intent.SetFlags(ActivityFlags.NewTask);
                intent.SetDataAndType(global::Android.Net.Uri.FromFile(file), "audio/*");
                context.StartActivity(intent);
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View v = inflater.Inflate(Resource.Layout.lay_pbxvoicemaillog, null);
                this.voiceMailListView = v.FindViewById<ListView>(Resource.Id.lay_pbxvoicemaillog_listview_pbxVoiceMaillog);
                this.txtVoiceMailSearch = v.FindViewById<TextView>(Resource.Id.lay_pbxvoicemaillog_searchtext);
                this.lblToalNoOfDaysRec = v.FindViewById<TextView>(Resource.Id.lay_pbxvoicemaillog_voicemail_noconference);
                this.btnGetMoreVoiceMail = v.FindViewById<Button>(Resource.Id.lay_pbxvoicemaillog_getmorebutton);
                this.lblPbxVoiceMailErrorMsg = v.FindViewById<TextView>(Resource.Id.lay_pbxvoicemaillog_noconference);

                this.lblPbxVoiceMailErrorMsg.Visibility = ViewStates.Gone;

                this.lblToalNoOfDaysRec.Visibility = ViewStates.Gone;
                this.lblPbxVoiceMailErrorMsg.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                this.txtVoiceMailSearch.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                this.lblToalNoOfDaysRec.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                this.btnGetMoreVoiceMail.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                this.txtVoiceMailSearch.TextChanged += (sender, e) =>
                {
                    this.blPbxVoiceMailLog.AskToFilterLogs();
                };
                this.btnGetMoreVoiceMail.Click += (sender, e) =>
                {
                    this.LoadPbxVoiceMailRecording();
                };
                this.voiceMailListView.ItemClick += VoiceMailListView_ItemClick;
                this.blPbxVoiceMailLog.AddView(this);
                LoadPbxVoiceMailRecording();
                return v;
            }

            private void VoiceMailListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                // Indexes VoiceMailLog, the list ReloadView hands to the adapter.
                SelectedLog = this.VoiceMailLog[e.Position];
                this.blPbxVoiceMailLog.AsktoPlayVoiceMail();
            }

            private void LoadPbxVoiceMailRecording()
            {
                StatusDialog loadStatusDialog = new StatusDialog(this.Activity, new TaskFunction(() =>
                {
                    blPbxVoiceMailLog.AskToLoadLogs();
                }), new ReturnFunction((networkError, errorMessage) =>
                {
                    if (errorMessage > 0)
                    {
                        Alert.ShowError(Activity, this.GetString(errorMessage));
                    }
                    else
                    {
                        this.blPbxVoiceMailLog.AfterAskToLoadLogs();
                    }
                }), this.Activity.GetString(Resource.String.str_general_dialog_message));
                loadStatusDialog.Start();
            }

            public override void OnDestroy()
            {
                base.OnDestroy();
                this.blPbxVoiceMailLog.CloseBl();
            }


        }
        #endregion

        #region Fragment - AcdQueqe

        /// <summary>
        /// ACD queues: register, load in the background, then ShowData once the business object has
        /// filled Acds.
        /// </summary>
        internal class AcdQueqe : global::Android.App.Fragment, IViewUserAcd
        {
            private TextView lblNoAcdQueueFound;

            public List<ACD> Acds { get; set; }

            public ACD SelectedAcd { get; set; }

            private BlUserAcd blUserAcd;

            private PbxAcdQueqeAdapter pbxAcdQueueAdapter;

            private ListView pbxListView;

            public void ShowData()
            {
                // Acds has to be set by the business object before ShowData runs, because both the
                // empty label and the adapter use it.
                if (this.Acds.Count == 0)
                {
                    this.lblNoAcdQueueFound.Visibility = ViewStates.Visible;

                }
                else
                {
                    this.lblNoAcdQueueFound.Visibility = ViewStates.Gone;
                }
                this.pbxAcdQueueAdapter = new PbxAcdQueqeAdapter(this.Activity, this.Acds);
                this.pbxListView.Adapter = pbxAcdQueueAdapter;
            }

            public void ShowError(string error)
            {
                Alert.ShowError(Activity, error);
            }

            public void ShowAcdDetailView(BlUserAcd blUserAcd)
            {
                SharedObjects.AcdQueqeDetail = blUserAcd;
                Intent intent = new Intent(Activity, typeof(PbxAcdQueqeDetail));
                this.StartActivity(intent);
            }

            public AcdQueqe(BlUserAcd blUserAcd)
            {
                this.blUserAcd = blUserAcd;
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View v = inflater.Inflate(Resource.Layout.lay_pbxacdqueqe, null);
                this.pbxListView = v.FindViewById<ListView>(Resource.Id.lay_pbxacdqueqe_pbxListView);
                this.lblNoAcdQueueFound = v.FindViewById<TextView>(Resource.Id.lay_pbxacdqueqe_no_acd_queque_found);
                this.lblNoAcdQueueFound.Visibility = ViewStates.Gone;
                this.lblNoAcdQueueFound.SetTypeface(taltanexFont.font, TypefaceStyle.Normal);
                
                this.pbxListView.ItemClick += PbxListView_ItemClick;
                // Registers this view before LoadAcdQueqe starts the background load.
                this.blUserAcd.AddViewUserAcd(this);
                LoadAcdQueqe();
                return v;
            }

            private void PbxListView_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                SelectedAcd = this.Acds[e.Position];
                this.blUserAcd.AskToShowAcdDetailView();
            }


            private void LoadAcdQueqe()
            {
                StatusDialog loadStatusDialog = new StatusDialog(this.Activity, new TaskFunction(() =>
                {
                    blUserAcd.LoadUserAcd();
                }), new ReturnFunction((networkError, errorMessage) =>
                {

                    if (errorMessage > 0)
                    {
                        Alert.ShowError(Activity, this.GetString(errorMessage));
                    }
                    else
                    {
                        blUserAcd.AfterLoadUserAcd();
                    }
                }), this.Activity.GetString(Resource.String.str_general_dialog_message));
                loadStatusDialog.Start();
            }

        }

        #endregion
    }
}
