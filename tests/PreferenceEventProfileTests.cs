/*
 * Drives conference preferences, calendar-based upcoming events and audio profiles through the
 * simulated phone, then checks both the screen text and the server records behind them. Preference
 * tests use an OwnUser copy so their saves do not reach other tests, and they read that record
 * under the lock on Fixture.Server.Data. Calendar and contact data is put on the phone through
 * Start() before sign-in, so the app sees it on its first load. Audio profiles are created through
 * AddProfile and are expected to be kept per signed-in user or participant across restarts.
 */
using System;
using System.IO;
using System.Linq;
using FenvetorServer;
using Xunit;

namespace Fenvetor.Tests
{
    /// <summary>Conference preferences, upcoming events and audio profiles.</summary>
    public class PreferenceEventProfileTests : AppTest
    {
        /// <summary>
        /// Event description with a conference PIN line. Events carrying such a line are listed
        /// under own events, and a PIN the server does not know is only caught when joining.
        /// </summary>
        const string Invite = "Conference PIN: 333444#\nMIDATIA Conferencing Service";
        /// <summary>
        /// Ids of the preference list, the own and other event lists, and the audio profile list,
        /// passed to Phone.TapRow.
        /// </summary>
        const string Prefs = "userPreferenceListView", Own = "lay_own_upcoming_event_listview", Other = "lay_user_contact_and_group_management_other_upcoming_listview";
        const string Profiles = "lay_audioprofile_dashboard_audioProfileListView";

        public PreferenceEventProfileTests(ServerFixture fixture) : base(fixture) { }

        [Fact]
        public void PreferencesFromServerAreToggledAndSavedWithContactSync()
        {
            var user = OwnUser();
            // The contact is added through Start() before sign-in, so it is already in the phone's
            // book when sync is switched on.
            Start().AddContact("Ann Phone", "+15550999", "ann@phone.example");
            SignIn(user.LoginEmail);
            Phone.Drawer("Preferences");
            Assert.Contains("Roll call\" | confpre_subheading TextView \"Announce each caller's name on entry.\" | confpre_Checkbox CheckBox [ ]", Screen());
            // Row 2 is roll call. Row 0 is contact sync, which asks for confirmation before it is
            // turned on.
            Phone.TapRow(Prefs, 2);
            Phone.TapRow(Prefs, 0);
            Assert.Contains("Merge your phone contacts with your server contacts?", Screen());
            Phone.DialogButton("positive");
            Phone.Tab("Mail alerts");
            Assert.Contains("\"Post-call report\" | confpre_subheading TextView \"Mail me a report after each call.\" | confpre_Checkbox CheckBox [x]", Screen());
            Phone.TapRow(Prefs, 0);
            // Row 7 on Mail alerts opens the reminder picker. 1 hour and 30 minutes show as 01:30
            // and are saved as 1 × 60 + 30 = 90 minutes.
            Phone.TapRow(Prefs, 7);
            Phone.SetNumber("addremindbeforemin_hour", 1);
            Phone.SetNumber("addremindbeforemin_mintues", 30);
            Phone.Tap("addremindbeforemin_btnOk");
            Assert.Contains("\"01:30\"", Screen());
            Phone.Tap("txtMenu");
            // Once contact sync has run, the save toast adds a second line.
            Assert.Contains("toast: \"Preferences saved.\\nYour contacts are synced.\"", Screen());
            lock (Fixture.Server.Data)
            {
                Assert.True(user.ConferenceSettings.RollCall);
                Assert.False(user.MailSettings.ConferencePostCallReport);
                Assert.Equal(90, user.MailSettings.ReservedConfereneStartReminderMinutes);
                // The phone contact joins the server list without replacing it, so more than one
                // contact remains.
                Assert.Contains(user.Contacts, c => c.Name == "Ann Phone");
                Assert.True(user.Contacts.Count > 1);
            }

            // Starting the app again must reload the saved values: sync and roll call stay checked
            // and the reminder reads 01:30.
            Start();
            Phone.Drawer("Preferences");
            Assert.Contains("Sync phone contacts\" | confpre_subheading TextView \"Merge phone contacts with your server contacts.\" | confpre_Checkbox CheckBox [x]", Screen());
            Assert.Contains("Roll call\" | confpre_subheading TextView \"Announce each caller's name on entry.\" | confpre_Checkbox CheckBox [x]", Screen());
            Phone.Tab("Mail alerts");
            Assert.Contains("\"01:30\"", Screen());
        }

        [Fact]
        public void ReminderOfZeroSyncCancelAndServerRefusal()
        {
            var user = OwnUser();
            SignIn(user.LoginEmail);
            Phone.Drawer("Preferences");
            Phone.TapRow(Prefs, 0);
            // Declining the sync dialog leaves the box unchecked.
            Phone.DialogButton("negative");
            Assert.Contains("Sync phone contacts\" | confpre_subheading TextView \"Merge phone contacts with your server contacts.\" | confpre_Checkbox CheckBox [ ]", Screen());
            Phone.Tab("Mail alerts");
            Phone.TapRow(Prefs, 7);
            Phone.SetNumber("addremindbeforemin_hour", 0);
            Phone.SetNumber("addremindbeforemin_mintues", 0);
            // A reminder of 0:00 is refused with a toast, and the dialog stays open until Back
            // closes it.
            Phone.Tap("addremindbeforemin_btnOk");
            Assert.Contains("toast: \"The reminder time cannot be zero.\"", Screen());
            Assert.Contains("dialog: \"Remind me before\"", Screen());
            Phone.Back();
            // Row 6 turns the start reminder off, which removes the reminder row.
            Phone.TapRow(Prefs, 6);
            Assert.DoesNotContain("Remind me before (hh:mm)", Screen());

            // Changing the password on the server invalidates the app's login. The save is then
            // refused with a prompt to log in again, and the server's reminder flag stays true.
            lock (Fixture.Server.Data) user.PasswordMd5 = ServerData.Md5("changed");
            Phone.Tap("txtMenu");
            Assert.Contains("Your login is no longer valid. Please log in again.", Screen());
            lock (Fixture.Server.Data) Assert.True(user.MailSettings.ReservedConferenceStartReminder);
        }

        [Fact]
        public void RecordingTogglesAreSavedAndTheReminderRowStaysAfterTheStartReminder()
        {
            var user = OwnUser();
            SignIn(user.LoginEmail);
            Phone.Drawer("Preferences");
            // Row 8 on General toggles auto recording.
            Phone.TapRow(Prefs, 8);
            Phone.Tab("Mail alerts");
            // Row 6 hides the reminder row, so row 7 becomes the row after it, and the final check
            // expects recording e-mail off. Tapping row 6 again brings the reminder row back at
            // index 7, which opens the picker.
            Phone.TapRow(Prefs, 6);
            Phone.TapRow(Prefs, 7);
            Phone.TapRow(Prefs, 6);
            Phone.TapRow(Prefs, 7);
            Phone.SetNumber("addremindbeforemin_hour", 0);
            Phone.SetNumber("addremindbeforemin_mintues", 45);
            Phone.Tap("addremindbeforemin_btnOk");
            // 0 hours and 45 minutes are saved as 45 minutes.
            Phone.Tap("txtMenu");
            Assert.Contains("\"Recording e-mail\" | confpre_subheading TextView \"Mail me when a recording is ready.\" | confpre_Checkbox CheckBox [ ]", Screen());
            lock (Fixture.Server.Data)
            {
                Assert.True(user.ConferenceSettings.AutoRecord);
                Assert.False(user.MailSettings.ConferenceRecordingReport);
                Assert.Equal(45, user.MailSettings.ReservedConfereneStartReminderMinutes);
            }
        }

        [Fact]
        public void CalendarEventsSplitIntoOwnInvitesAndOthersAndJoin()
        {
            // Events are placed from two days out. Later lunch starts 40 days from today, outside
            // the first 30-day window, and Day 30 lunch starts 30 days out.
            var day = DateTime.Today.AddDays(2);
            Start().AddCalendarEvent("Team room invite", day.AddHours(10), day.AddHours(11), Invite);
            Phone.AddCalendarEvent("Dentist", day.AddHours(15), day.AddHours(16), "Bring the card");
            Phone.AddCalendarEvent("Later lunch", day.AddDays(38), day.AddDays(38).AddHours(1), "");
            Phone.AddCalendarEvent("Day 30 lunch", day.AddDays(28).AddHours(10), day.AddDays(28).AddHours(11), "");
            SignIn();
            Phone.Drawer("Upcoming events");
            Assert.Contains("Team room invite", Screen());
            Assert.DoesNotContain("Dentist", Screen());
            // The image on row 0 opens the popup, and its Join entry lists the dial-in numbers of
            // the matched conference.
            Phone.TapRow(Own, 0, "OwnUpcomingEventListImage");
            Phone.Popup("OwnUpcomingEventItemJoinConference");
            Assert.Contains("activity: OwnUpcomingEventDetails", Screen());
            Assert.Contains("txtTitle TextView \"Upcoming events\"", Screen());
            Assert.Contains("(3 rows)", Screen());
            // Typing "king" narrows the 3 dial-in rows to one.
            Phone.Type("UpcomingEventDetailSearchText", "king");
            Assert.Contains("(1 rows)", Screen());
            Phone.TapRow("UpcomingEventDetailList", 0);
            // The call URI is the number, two commas as pauses, the PIN and #, all
            // percent-encoded: +442079460000,,333444# becomes %2B442079460000%2C%2C333444%23.
            Assert.Contains("intent: Intent { act=android.intent.action.CALL dat=tel:%2B442079460000%2C%2C333444%23 }", Screen());
            Phone.Back();

            // Other events hold the calendar entries without a PIN line, and Get more widens their
            // window from 30 to 60 days.
            Phone.Tab("Other events");
            Assert.Contains("Events of the next 30 days.", Screen());
            Assert.DoesNotContain("Later lunch", Screen());
            Phone.Tap("lay_user_contact_and_group_management_other_upcoming_get_more");
            Assert.Contains("Events of the next 60 days.", Screen());
            Assert.Contains("Later lunch", Screen());
            Assert.Contains("Day 30 lunch", Screen());
            // Opening an other event fills its note from the description, while the dial-in number
            // and passcode are typed by hand.
            Phone.TapRow(Other, 0);
            Assert.Contains("UpcomingEventNote EditText \"Bring the card\"", Screen());
            Assert.Contains("txtTitle TextView \"Upcoming events\"", Screen());
            Phone.Type("UpcomingEventDialInNumber", "+15550100");
            Phone.Type("UpcomingEventConfPasscode", "1234");
            Phone.Tap("UpcomingEventJoinConference");
            Assert.Contains("intent: Intent { act=android.intent.action.CALL dat=tel:%2B15550100%2C%2C1234%23 }", Screen());
            // Spaces in a typed number are kept and encoded as %20.
            Phone.Type("UpcomingEventDialInNumber", "+1 555 0100");
            Phone.Tap("UpcomingEventJoinConference");
            Assert.Contains("intent: Intent { act=android.intent.action.CALL dat=tel:%2B1%20555%200100%2C%2C1234%23 }", Screen());
        }

        [Fact]
        public void ParticipantUnknownPinPastEventsAndJoinChecks()
        {
            var day = DateTime.Today.AddDays(1);
            Start().AddCalendarEvent("Unknown invite", day.AddHours(9), day.AddHours(10), "Conference PIN: 000111#\nMIDATIA Conferencing Service");
            Phone.AddCalendarEvent("Team room invite", day.AddHours(10), day.AddHours(11), Invite);
            Phone.AddCalendarEvent("Gone", DateTime.Now.AddMinutes(-2), DateTime.Now.AddMinutes(-1), Invite);
            Phone.AddCalendarEvent("Tight invite", day.AddHours(11), day.AddHours(12), "Conference PIN:333444#\nMIDATIA Conferencing Service");
            Phone.AddCalendarEvent("Board meeting", day.AddHours(12), day.AddHours(13), " ");
            // Participants join without signing in. The Gone event has already ended and is left
            // out.
            Phone.Tap("btn_forparticipants");
            Assert.Contains("txtTitle TextView \"Upcoming events\"", Screen());
            Assert.DoesNotContain("Gone", Screen());
            // Own rows follow start time: Unknown invite, Team room invite, Tight invite. The
            // unknown PIN 000111 gives Conference not found.
            Phone.TapRow(Own, 0, "OwnUpcomingEventListImage");
            Phone.Popup("OwnUpcomingEventItemJoinConference");
            Assert.Contains("Conference not found.", Screen());
            Phone.DialogButton("positive");
            Phone.TapRow(Own, 1, "OwnUpcomingEventListImage");
            Phone.Popup("OwnUpcomingEventItemJoinConference");
            Phone.TapRow("UpcomingEventDetailList", 0);
            // As a participant, the dial-in number is +15550100 rather than the number shown to
            // the signed-in user.
            Assert.Contains("dat=tel:%2B15550100%2C%2C333444%23", Screen());
            Phone.Back();
            // Tight invite has no space after the colon and still matches the same conference.
            Phone.TapRow(Own, 2, "OwnUpcomingEventListImage");
            Phone.Popup("OwnUpcomingEventItemJoinConference");
            Assert.DoesNotContain("Conference not found.", Screen());
            Phone.TapRow("UpcomingEventDetailList", 0);
            Assert.Contains("dat=tel:%2B15550100%2C%2C333444%23", Screen());
            Phone.Back();

            Phone.Tab("Other events");
            Phone.TapRow(Other, 0);
            // Board meeting has a blank description, lands in Other events and shows its title in
            // the note field.
            Assert.Contains("UpcomingEventNote EditText \"Board meeting\"", Screen());
            // Join checks the dial-in number first, then the PIN, and sends no intent while either
            // is missing.
            Phone.Tap("UpcomingEventJoinConference");
            Assert.Contains("Please enter the dial-in number.", Screen());
            Phone.DialogButton("positive");
            Phone.Type("UpcomingEventDialInNumber", "+15550100");
            Phone.Tap("UpcomingEventJoinConference");
            Assert.Contains("Please enter the conference PIN.", Screen());
            Assert.DoesNotContain("intent:", Screen());
        }

        void AddProfile(string name, string phone, string pin)
        {
            // Fills in the create form and saves with txtMenu; callers check the result on screen.
            Phone.Tap("lay_audioprofile_dashboard_btn_createProfile");
            Phone.Type("ed_audio_name", name);
            Phone.Type("ed_phone", phone);
            Phone.Type("ed_pin", pin);
            Phone.Tap("txtMenu");
        }

        [Fact]
        public void AudioProfileIsCreatedEditedJoinedDeletedAndKeptPerUser()
        {
            SignIn();
            Phone.Drawer("Audio profiles");
            AddProfile("Office bridge", "+1 555 0100", "987654");
            Assert.Contains("MyAudioProfileName TextView \"Office bridge\" | MyAudioProfileNumber TextView \"+1 555 0100\"", Screen());
            Phone.TapRow(Profiles, 0, "MyAudioProfileImage");
            Phone.Popup("Join");
            // The Join URI keeps the number as typed, adds two commas and the PIN, and encodes
            // only the #.
            Assert.Contains("intent: Intent { act=android.intent.action.CALL dat=tel:+1 555 0100,,987654%23 }", Screen());
            Phone.TapRow(Profiles, 0, "MyAudioProfileImage");
            Phone.Popup("Edit");
            // The saved PIN gained a trailing #, so the edit form shows 987654#.
            Assert.Contains("ed_pin EditText \"987654#\"", Screen());
            Phone.Type("ed_audio_name", "Office line");
            Phone.Tap("txtMenu");
            Assert.Contains("\"Office line\"", Screen());

            // After a restart the renamed profile is still there. Delete asks first, and the
            // negative button leaves the profile in place.
            Start();
            Phone.Drawer("Audio profiles");
            Assert.Contains("\"Office line\"", Screen());
            Phone.TapRow(Profiles, 0);
            Phone.Tap("btn_delete_profile");
            Assert.Contains("Delete this audio profile?", Screen());
            Phone.DialogButton("negative");
            Phone.Tap("btn_delete_profile");
            Phone.DialogButton("positive");
            Assert.Contains("No audio profiles found.", Screen());
        }

        [Fact]
        public void ProfileChecksAndParticipantProfilesApartFromTheUsers()
        {
            SignIn();
            Phone.Drawer("Audio profiles");
            AddProfile("Mine", "+15550100", "1#");
            Assert.Contains("\"Mine\"", Screen());
            Phone.Drawer("User");
            Phone.Drawer("Logout");
            // After logout, participant mode starts with no profiles, so Mine stays with the user
            // who made it.
            Phone.Tap("btn_forparticipants");
            Phone.Drawer("Audio profiles");
            Assert.Contains("No audio profiles found.", Screen());
            Phone.Tap("lay_audioprofile_dashboard_btn_createProfile");
            // Each case fills one more field and expects the next message. # is refused in the
            // dial-in number and inside a PIN, but a trailing # on the PIN is accepted, as 1# and
            // 4321# show.
            foreach (var (name, phone, pin, error) in new[] {
                (" ", "", "", "Please enter a profile name."), ("Bridge", "", "", "Please enter a dial-in number."),
                ("Bridge", "+15550100#", "", "Please enter a valid dial-in number."), ("Bridge", "+15550100", "", "Please enter a PIN."),
                ("Bridge", "+15550100", "12#34", "Please enter a valid PIN.") })
            {
                Phone.Type("ed_audio_name", name);
                Phone.Type("ed_phone", phone);
                Phone.Type("ed_pin", pin);
                Phone.Tap("txtMenu");
                Assert.Contains("message TextView \"" + error + "\"", Screen());
                Phone.DialogButton("positive");
            }
            // The fields still hold the last case's name and number, so only the PIN needs
            // changing before the save.
            Phone.Type("ed_pin", "4321#");
            Phone.Tap("txtMenu");
            Assert.Contains("\"Bridge\"", Screen());
            Assert.DoesNotContain("\"Mine\"", Screen());

            // A restart in participant mode still lists Bridge, and DataFolder/files holds a file
            // named Anonymous.
            Start().Tap("btn_forparticipants");
            Phone.Drawer("Audio profiles");
            Assert.Contains("\"Bridge\"", Screen());
            Assert.True(File.Exists(Path.Combine(DataFolder, "files", "Anonymous")));
        }
    }
}
