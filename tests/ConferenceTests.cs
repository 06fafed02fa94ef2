/*
 * These tests drive the conference dashboard and its sub-screens: scheduling, editing, deleting,
 * resetting PINs and the detail view. They check the rendered screen, the server's records and the
 * phone's calendar database. Most tests sign in as a private copy of the sample user through
 * SignInOwnUser, which sets the field that Conf and Start read, so those helpers work only after
 * it has run. Reads of server data take a lock on Fixture.Server.Data because the server changes
 * that data while it serves the app. The private helpers Done and Count shorten the
 * submit-and-check and participant-count steps.
 */
using System;
using System.IO;
using System.Linq;
using FenvetorServer;
using Microsoft.Data.Sqlite;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Xunit;

namespace Fenvetor.Tests
{
    /// <summary>The conference list, schedule, edit, recurring occurrence, delete, new PINs and the conference detail.</summary>
    public class ConferenceTests : AppTest
    {
        /// <summary>
        /// The dashboard list. Row 0 is the always-available Team room, row 1 Project review, and
        /// from row 2 on come the Weekly sync occurrences.
        /// </summary>
        const string List = "lay_conference_dashboard_listview";
        /// <summary>
        /// Set by SignInOwnUser; null in tests that use plain SignIn, which therefore must not call
        /// Conf or Start.
        /// </summary>
        UserRecord own;

        public ConferenceTests(ServerFixture fixture) : base(fixture) { }

        /// <summary>Signs in as a fresh copy of the sample user, so changes stay out of other tests.</summary>
        void SignInOwnUser(Action<UserRecord> change = null)
        {
            own = OwnUser(change);
            SignIn(own.LoginEmail);
        }

        /// <summary>
        /// Null once the conference has been deleted on the server, so tests can assert that it is
        /// gone.
        /// </summary>
        Conference Conf(string id) { lock (Fixture.Server.Data) return own.Conferences.FirstOrDefault(c => c.Id == id); }

        /// <summary>
        /// Server times are UTC; converting them to local time lets them be compared with what the
        /// phone shows.
        /// </summary>
        DateTime Start(string id) { lock (Fixture.Server.Data) return own.Conferences.First(c => c.Id == id).StartTime.ToLocalTime(); }

        /// <summary>The phone's calendar events as "title|start|description" (start local, yyyy-MM-dd HH:mm).</summary>
        string[] Events()
        {
            // Pooling=False makes disposal really close the database file, so later reads see
            // fresh data and Dispose can delete the data folder.
            using (var con = new SqliteConnection("Data Source=" + Path.Combine(DataFolder, "providers.db") + ";Pooling=False"))
            {
                con.Open();
                var cmd = con.CreateCommand();
                cmd.CommandText = "SELECT title, dtstart, description FROM events";
                var events = new System.Collections.Generic.List<string>();
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        events.Add(r.GetString(0) + "|" + DateTimeOffset.FromUnixTimeMilliseconds(r.GetInt64(1)).LocalDateTime.ToString("yyyy-MM-dd HH:mm") + "|" + r.GetString(2));
                return events.ToArray();
            }
        }

        void AddEvent(string title, DateTime start, string description = "")
        {
            // Every test event lasts one hour. The app finds it by its "name | Participant PIN"
            // title.
            Phone.AddCalendarEvent(title, start, start.AddHours(1), description);
        }

        [Fact]
        public void ListShowsConferencesOneRowPerScheduleAndMenusByRoomType()
        {
            // A schedule that began 10 days ago is inserted before the sample's two Weekly sync
            // schedules (1003-1 and 1003-2, as the delete tests show). The count of exactly two
            // rows below proves that the past one is not listed.
            SignInOwnUser(u => u.Conferences.First(c => c.Id == "1003").Schedules.Insert(0, new ConferenceSchedule { Id = "1003-0", Name = "Weekly sync", StartTime = DateTime.UtcNow.AddDays(-10), Duration = 300 }));

            string s = Screen();
            Assert.Contains("[0] imgConfMode ImageView | txtConferenceName TextView \"Team room\" | txtConferenceTime TextView \"Always available\" | txtConferenceInfo TextView \"Moderator PIN: 111222#\" | txtParticipantInfo TextView \"Participant PIN: 333444#\"", s);
            Assert.Contains("\"Project review\" | txtConferenceTime TextView \"" + Start("1002").ToString("dd MMM yyyy | hh:mm tt"), s);
            // Split yields one more piece than there are matches, so subtracting one counts the
            // rows.
            Assert.Equal(2, s.Split("\"Weekly sync\"").Length - 1);
            Assert.DoesNotContain("Past planning", s);
            // The third argument taps the row's "menu" child. The always-available room offers
            // Reset PINs but no Edit or Delete; the scheduled occurrence in row 2 offers Edit and
            // Delete but no Reset PINs. The trailing newline pins the end of each item list.
            Phone.TapRow(List, 0, "menu");
            Assert.Contains("popup: popup_join \"Join\"  popup_invite \"Invite\"  popup_dialout \"Dial-out\"  popup_change_participants \"Reset PINs\"  popup_dtmfprofile \"Keypad commands\"\n", Screen());
            Phone.Back();
            Phone.TapRow(List, 2, "menu");
            Assert.Contains("popup: popup_join \"Join\"  popup_invite \"Invite\"  popup_dialout \"Dial-out\"  popup_edit \"Edit\"  popup_dtmfprofile \"Keypad commands\"  popup_delete \"Delete\"\n", Screen());
        }

        [Fact]
        public void RowOpensDetailWithInviteJoinAndEdit()
        {
            SignIn();

            Phone.TapRow(List, 1);
            string s = Screen();
            Assert.Contains("activity: DetailConference", s);
            Assert.Contains("\"Room name\" | lblConfernceDetail TextView \"Project review\"", s);
            Assert.Contains("\"Participant PIN: \" | lblConfernceDetail TextView \"444555#\"", s);
            Phone.Tap("btnInvite");
            Assert.Contains("activity: SendMessage", Screen());
            Phone.Back();
            Phone.Tap("btnDialin");
            Assert.Contains("activity: Dialin", Screen());
            Phone.Back();
            Phone.Menu("Edit");
            s = Screen();
            Assert.Contains("activity: AddEditConferences", s);
            Assert.Contains("txtConferenceName EditText \"Project review\"", s);
            Phone.Back();
            // The first Back leaves the edit screen, the second leaves the detail screen.
            Phone.Back();
            Phone.TapRow(List, 0);
            s = Screen();
            Assert.Contains("\"Start time:\" | lblConfernceDetail TextView \"Always available\"", s);
            Assert.DoesNotContain("menuEdit", s);
        }

        [Fact]
        public void ScheduleWithItsSubScreensCreatesTheConferenceOnTheServer()
        {
            // The contact is added on the phone before signing in. SignIn restarts the app on the
            // same data folder, so the contact survives and appears in the picker later.
            Start();
            Phone.AddContact("Erin Phone", "+15550105", "erin@example.com");
            SignInOwnUser();
            DateTime day = DateTime.Today.AddDays(3);

            Phone.Tap("lay_conference_dashboard_btn_schedule");
            Phone.Type("txtConferenceName", "Planning call");
            Phone.TapRow("conferenceList1", 0);
            // One press of minus; the RoomSize of 24 asserted below is the result.
            Phone.Tap("buttonMinus");
            Phone.Tap("buttonPartionDone");
            Phone.TapRow("conferenceList1", 1);
            // The date is 3 days ahead and the time 14:30, so the start asserted below is day +
            // 14.5 hours, converted to UTC.
            Phone.SetDate(day);
            Phone.TapRow("conferenceList1", 2);
            Phone.SetTime(14, 30);
            Phone.TapRow("conferenceList1", 3);
            // One hour, plus minutes picker value 2. Together they give the Duration of 90 and the
            // "01:30" asserted below, so value 2 accounts for 30 minutes.
            Phone.SetNumber("numberPickerHour", 1);
            Phone.SetNumber("numberPickerMinutes", 2);
            Phone.Tap("butonDone");
            Phone.TapRow("conferenceList1", 4);
            Phone.TapRow("list", 0);
            Phone.Tap("backButtonImage");
            Phone.TapRow("conferenceList1", 5);
            Phone.Tap("btnAddParticipant");
            Assert.Contains("\"Erin Phone\"", Screen());
            // Row 3 of the contact picker, together with the Support group (one member) and the
            // single entry Dan Dial, makes up the participant list asserted below.
            Phone.TapRow("Pariticipant_Add_From_Contact_List", 3);
            Phone.Tab("Groups");
            Phone.TapRow("Add_Particiant_GroupList", 1, "GroupDialContact_Checkbox");
            Assert.Contains("[x] \"Support (1)\"", Screen());
            Phone.Tab("Single");
            Phone.Type("Participant_Add_Single_Name", "Dan Dial");
            Phone.Type("Participant_Add_Single_Number", "+15550104");
            Phone.Tap("Participant_add_single_dialout");
            Assert.Contains("toast: \"Participant added.\"", Screen());
            Phone.Tap("backButtonImage");
            Assert.Contains("[2] ParticipantImage ImageView | ParticipantName TextView \"Dan Dial\" | ParticipantNumber TextView \"+15550104\" | ParticipantType CheckBox [x]", Screen());
            // This tap on Dan Dial's ParticipantType box leads to the Moderator type that the
            // assertion below finds on the server.
            Phone.TapRow("participantListView", 2, "ParticipantType");
            Phone.Tap("backButtonImage");
            Phone.TapRow("conferenceList1", 6);
            Phone.TapRow("confsetting_listview", 4);
            Phone.Tap("backButtonImage");
            Phone.TapRow("conferenceList1", 7);
            Phone.TapRow("ConferenceMailerSettingView_MailerSettingsListview", 0);
            Phone.Tap("backButtonImage");
            Phone.TapRow("conferenceList1", 8);
            Phone.Tap("radioNo");
            Phone.Tap("buttonAutoDialoutDone");
            string s = Screen();
            Assert.Contains("\"Auto dial-out\" | lblConfernceDetail TextView \"Enabled\"", s);
            Assert.Contains("\"Participants\" | lblConfernceDetail TextView \"4\"", s);
            Assert.Contains("\"Duration\" | lblConfernceDetail TextView \"01:30\"", s);
            // txtMenu submits the form. Only after this do the server records below exist.
            Phone.Tap("txtMenu");

            Conference c;
            InviteRecord invite;
            lock (Fixture.Server.Data)
            {
                c = own.Conferences.Single(x => x.Name == "Planning call");
                // Single requires the schedule to have sent exactly one invite. The tuple compares
                // conference id, SMS and mail in one assertion.
                invite = own.Invites.Single();
            }
            s = Screen();
            Assert.Contains("toast: \"The conference is scheduled.\"", s);
            // The PINs are taken from the server record, because the server generates them.
            Assert.Contains("\"Planning call\" | txtConferenceTime TextView \"" + day.AddHours(14.5).ToString("dd MMM yyyy | hh:mm tt") + "\" | txtConferenceInfo TextView \"Moderator PIN: " + c.ModeratorPin + "#\" | txtParticipantInfo TextView \"Participant PIN: " + c.ParticipantPin + "#\"", s);
            Assert.Equal(day.AddHours(14.5).ToUniversalTime(), c.StartTime);
            Assert.Equal(90, c.Duration);
            Assert.Equal(24, c.RoomSize);
            Assert.Equal(ConferenceEntryType.Closed, c.EntryType);
            Assert.Equal(new[] { "Carol Clark", "Dan Dial", "Erin Phone", "Sam Sample" }, c.Participants.Select(p => p.Name).OrderBy(n => n));
            Assert.Equal(ConferenceParticipantType.Moderator, c.Participants.Single(p => p.Name == "Dan Dial").Type);
            Assert.True(c.Settings.LectureMode);
            Assert.False(c.AutoMailSettings.PostCallReport);
            Assert.Equal(ConferenceAutoDialoutType.ModeratorEntry, c.AutoDialoutSettings.Type);
            Assert.Equal((c.Id, false, true), (invite.ConferenceId, invite.Sms, invite.Mail));
        }

        [Fact]
        public void EditUpdatesTheServerAndTheCalendarEvent()
        {
            SignInOwnUser();
            DateTime start = Start("1002");
            // The event's title ties it to the conference. The edit below must retitle and move it
            // and rewrite the "old" description.
            AddEvent("Project review | Participant PIN: 444555#", start, "old");

            Phone.TapRow(List, 1, "menu");
            Phone.Popup("Edit");
            Assert.Contains("buttonDelete Button \"Delete\"", Screen());
            Phone.Type("txtConferenceName", "Project review 2");
            Phone.TapRow("conferenceList1", 2);
            // One hour later at :15. The moved value below is built the same way from start's
            // date.
            Phone.SetTime(start.Hour + 1, 15);
            Phone.TapRow("conferenceList1", 5);
            Phone.Tap("btnAddParticipant");
            // This tap on contact row 1's check box and the single entry Carol Clark leave exactly
            // Alice Adams and Carol Clark on the server.
            Phone.TapRow("Pariticipant_Add_From_Contact_List", 1, "pariticipant_Add_Name_Check");
            Phone.Tab("Single");
            Phone.Type("Participant_Add_Single_Name", "Carol Clark");
            Phone.Type("Participant_Add_Single_Number", "+15550103");
            Phone.Type("Participant_Add_Single_ext", "12");
            Phone.Tap("Participant_add_single_dialout");
            Phone.Tap("backButtonImage");
            Phone.Tap("backButtonImage");
            Phone.Tap("txtMenu");

            DateTime moved = start.Date.AddHours(start.Hour + 1).AddMinutes(15);
            Assert.Contains("toast: \"The conference is updated.\"", Screen());
            Assert.Contains("\"Project review 2\" | txtConferenceTime TextView \"" + moved.ToString("dd MMM yyyy | hh:mm tt"), Screen());
            Assert.Equal(("Project review 2", moved), (Conf("1002").Name, Start("1002")));
            Assert.Equal(new[] { "Alice Adams", "Carol Clark" }, Conf("1002").Participants.Select(p => p.Name).OrderBy(n => n));
            string e = Events().Single();
            Assert.StartsWith("Project review 2 | Participant PIN: 444555#|" + moved.ToString("yyyy-MM-dd HH:mm") + "|", e);
            // The rewritten description carries the PIN and the dial-in numbers, one per line.
            Assert.Contains("Conference PIN: 444555#\nDial-in numbers: +15550100\n", e);

            Phone.TapRow(List, 1, "menu");
            Phone.Popup("Edit");
            // The Delete button on the edit screen removes both the server record and the calendar
            // event.
            Phone.Tap("buttonDelete");
            Phone.DialogButton("positive");
            Assert.Contains("toast: \"The conference is deleted.\"", Screen());
            Assert.Null(Conf("1002"));
            Assert.Empty(Events());

            // The app's saved UserData file is removed from the phone's data folder, and the next
            // copy of the user has no Phone. The edit that follows must still succeed.
            File.Delete(Path.Combine(DataFolder, "files", "UserData"));
            SignInOwnUser(u => u.User.Phone = null);
            Phone.TapRow(List, 1, "menu");
            Phone.Popup("Edit");
            Assert.Contains("txtConferenceName EditText \"Project review\"", Screen());
            Done("The conference is updated.");
        }

        [Fact]
        public void EditAndDeleteOneOccurrenceOfARecurringConference()
        {
            SignInOwnUser();
            DateTime first = Start("1003");
            AddEvent("Weekly sync | Participant PIN: 777888#", first);

            // Row 2 is the first Weekly sync occurrence. Its Edit opens the one-occurrence editor
            // rather than the full form.
            Phone.TapRow(List, 2, "menu");
            Phone.Popup("Edit");
            Assert.Contains("activity: RecurringConferenceEdit", Screen());
            // Row 1 of this editor sets the time; row 3 opens the SMS invite choice.
            Phone.TapRow("recConflistView", 1);
            Phone.SetTime(first.Hour + 1, 0);
            Phone.TapRow("recConflistView", 3);
            Phone.Tap("radioYes");
            Phone.Tap("send_sms_button");
            Assert.Contains("\"Send SMS invite\" | lblConfernceDetail TextView \"Yes\"", Screen());
            Phone.Tap("txtMenu");

            Assert.Contains("toast: \"The conference is updated.\"", Screen());
            lock (Fixture.Server.Data)
            {
                Assert.Equal(first.AddHours(1).ToUniversalTime(), Conf("1003").Schedules[0].StartTime);
                // The invite names the occurrence's schedule id, with both SMS and mail on.
                Assert.Equal(("1003-1", true, true), (own.Invites.Single().ScheduleId, own.Invites[0].Sms, own.Invites[0].Mail));
            }
            Assert.StartsWith("Weekly sync | Participant PIN: 777888#|" + first.AddHours(1).ToString("yyyy-MM-dd HH:mm"), Events().Single());

            // Row 3 is the second occurrence. Deleting it leaves only 1003-1, and one Weekly sync
            // row remains.
            Phone.TapRow(List, 3, "menu");
            Phone.Popup("Edit");
            Phone.Tap("btnRecConfDelete");
            Phone.DialogButton("positive");
            Assert.Contains("toast: \"The conference is deleted.\"", Screen());
            Assert.Equal("1003-1", Conf("1003").Schedules.Single().Id);
            Assert.Single(Screen().Split("\"Weekly sync\"").Skip(1));
        }

        [Fact]
        public void DeleteAfterConfirmationRemovesTheConferenceOrOneOccurrence()
        {
            SignInOwnUser();
            AddEvent("Project review | Participant PIN: 444555#", Start("1002"));
            AddEvent("Weekly sync | Participant PIN: 777888#", Start("1003"));

            Phone.TapRow(List, 1, "menu");
            Phone.Popup("Delete");
            Assert.Contains("message TextView \"Delete this conference?\"", Screen());
            // Cancelling the confirmation leaves the conference on the server.
            Phone.DialogButton("negative");
            Assert.NotNull(Conf("1002"));
            Phone.TapRow(List, 1, "menu");
            Phone.Popup("Delete");
            Phone.DialogButton("positive");
            Assert.Contains("toast: \"The conference is deleted.\"", Screen());
            Assert.Null(Conf("1002"));
            Assert.DoesNotContain("Project review", Screen());
            Assert.DoesNotContain(Events(), e => e.StartsWith("Project review"));

            // With 1002 gone, row 1 is the first Weekly sync occurrence. Only that schedule is
            // removed, 1003-2 stays, and the Weekly sync calendar event is removed as well.
            Phone.TapRow(List, 1, "menu");
            Phone.Popup("Delete");
            Phone.DialogButton("positive");
            Assert.Equal("1003-2", Conf("1003").Schedules.Single().Id);
            Assert.Empty(Events());
        }

        [Fact]
        public void NewPinsAfterConfirmationShowInTheListAndTheCalendar()
        {
            SignInOwnUser();
            // The PIN appears in both the title and the description. After the reset, both must
            // carry the new PIN.
            AddEvent("Team room | Participant PIN: 333444#", DateTime.Today, "Dial in, then enter 333444#");

            Phone.TapRow(List, 0, "menu");
            Phone.Popup("Reset PINs");
            Assert.Contains("message TextView \"Generate new moderator and participant PINs for this conference?\"", Screen());
            // Cancelling keeps the old participant PIN.
            Phone.DialogButton("negative");
            Assert.Equal("333444", Conf("1001").ParticipantPin);
            Phone.TapRow(List, 0, "menu");
            Phone.Popup("Reset PINs");
            Phone.DialogButton("positive");

            Conference c = Conf("1001");
            Assert.NotEqual("333444", c.ParticipantPin);
            Assert.Contains("\"Moderator PIN: " + c.ModeratorPin + "#\" | txtParticipantInfo TextView \"Participant PIN: " + c.ParticipantPin + "#\"", Screen());
            Assert.Equal("Team room | Participant PIN: " + c.ParticipantPin + "#|" + DateTime.Today.ToString("yyyy-MM-dd HH:mm") + "|Dial in, then enter " + c.ParticipantPin + "#", Events().Single());
        }

        /// <summary>
        /// Submits the form with txtMenu and expects the given toast. This works for success
        /// messages as well as validation messages.
        /// </summary>
        void Done(string message)
        {
            Phone.Tap("txtMenu");
            Assert.Contains("toast: \"" + message + "\"", Screen());
        }

        /// <summary>
        /// Opens the participant-count row, types n and confirms. Invalid counts are refused either
        /// at this confirm or only at submit.
        /// </summary>
        void Count(string n)
        {
            Phone.TapRow("conferenceList1", 0);
            Phone.Type("txtNoOfPaticipant", n);
            Phone.Tap("buttonPartionDone");
        }

        [Fact]
        public void ScheduleChecksShowTheirMessagesAndCreateNothing()
        {
            SignInOwnUser();
            Phone.Tap("lay_conference_dashboard_btn_schedule");

            // A name of only whitespace counts as empty.
            Phone.Type("txtConferenceName", " ");
            Done("Please enter a conference name.");
            Phone.Type("txtConferenceName", "Checked call");
            // -1 is refused at once with a toast. 2 and 26 are accepted here but refused at
            // submit, because the allowed range is 3 to 25.
            Count("-1");
            Assert.Contains("toast: \"The number of participants cannot be negative.\"", Screen());
            Count("2");
            Done("A conference needs at least 3 participants.");
            Count("26");
            Done("Too many participants. The maximum is:25.");
            Count("5");
            Phone.TapRow("conferenceList1", 3);
            // An hour of 0 gives a zero duration and is refused. The submit that follows reports
            // that no duration was chosen.
            Phone.SetNumber("numberPickerHour", 0);
            Phone.Tap("butonDone");
            Assert.Contains("toast: \"The duration must be more than zero.\"", Screen());
            Done("Please choose a duration.");
            Phone.TapRow("conferenceList1", 3);
            Phone.SetNumber("numberPickerHour", 1);
            Phone.Tap("butonDone");
            Phone.TapRow("conferenceList1", 1);
            // Yesterday's date passes the date picker but is refused at submit.
            Phone.SetDate(DateTime.Today.AddDays(-1));
            Done("The start time must be in the future.");
            Phone.TapRow("conferenceList1", 1);
            Phone.SetDate(DateTime.Today.AddDays(1));
            Phone.TapRow("conferenceList1", 5);
            // After this tap on row 0's image and the auto dial-out change, submit reports that
            // auto dial-out has no participant.
            Phone.TapRow("participantListView", 0, "ParticipantImage");
            Phone.Tap("backButtonImage");
            Phone.TapRow("conferenceList1", 4);
            Phone.TapRow("list", 0);
            Phone.Tap("backButtonImage");
            Done("Auto dial-out needs at least one participant.");
            // Opening row 4 and tapping row 0 again undoes the auto dial-out change, so the next
            // check in order can be reached.
            Phone.TapRow("conferenceList1", 4);
            Phone.TapRow("list", 0);
            Phone.Tap("backButtonImage");
            Phone.TapRow("conferenceList1", 6);
            Phone.TapRow("confsetting_listview", 7);
            Phone.Tap("backButtonImage");
            Done("Dialled-in users only needs at least one participant.");
            // Every refused submit left the copy's four conferences unchanged.
            lock (Fixture.Server.Data) Assert.Equal(4, own.Conferences.Count);
        }

        [Fact]
        public void SingleParticipantEntryChecksItsFields()
        {
            SignIn();
            Phone.Tap("lay_conference_dashboard_btn_schedule");
            Phone.TapRow("conferenceList1", 5);
            Phone.Tap("btnAddParticipant");
            Phone.Tab("Single");

            // The checks run in this order: number, then name, then e-mail. An empty e-mail is
            // accepted.
            Phone.Tap("Participant_add_single_dialout");
            Assert.Contains("toast: \"Please enter a phone number.\"", Screen());
            Phone.Type("Participant_Add_Single_Number", "+15550104");
            Phone.Tap("Participant_add_single_dialout");
            Assert.Contains("toast: \"Please enter a name.\"", Screen());
            Phone.Type("Participant_Add_Single_Name", "Dan Dial");
            Phone.Type("Participant_Add_Single_email", "dan@");
            Phone.Tap("Participant_add_single_dialout");
            Assert.Contains("toast: \"Please enter a valid e-mail address.\"", Screen());
            Phone.Type("Participant_Add_Single_email", "");
            Phone.Tap("Participant_add_single_dialout");
            // A second entry with the same number is refused even under a new name.
            Phone.Type("Participant_Add_Single_Name", "Dan Again");
            Phone.Type("Participant_Add_Single_Number", "+15550104");
            Phone.Tap("Participant_add_single_dialout");
            Assert.Contains("toast: \"This number is already in the list.\"", Screen());
            Phone.Tap("backButtonImage");
            // Dan Dial was added once and the duplicate refused, so the list holds two rows.
            Assert.Contains("participantListView ListView (2 rows)", Screen());
        }

        [Fact]
        public void ServerRefusalsShowTheirMessages()
        {
            SignInOwnUser(u => { u.User.ReservedConferencingAllowed = false; u.ConferenceSettings.Dialout = false; });
            Phone.Tap("lay_conference_dashboard_btn_schedule");
            // With Dialout off, the dial-out row shows a refusal dialog, and auto dial-out stays
            // Disabled.
            Phone.TapRow("conferenceList1", 4);
            Assert.Contains("message TextView \"Dial-out is not allowed for this conference.\"", Screen());
            Phone.DialogButton("positive");
            Assert.Contains("\"Auto dial-out\" | lblConfernceDetail TextView \"Disabled\"", Screen());
            // The account refusal is the message shown on submit, although no name was typed.
            Done("Reserved conferences are not allowed for your account.");
            Phone.Back();

            // The server's conferences are cleared while the phone still lists them, so each later
            // action reaches the server with ids it no longer knows.
            lock (Fixture.Server.Data) own.Conferences.Clear();
            Phone.TapRow(List, 1, "menu");
            Phone.Popup("Edit");
            Done("The conference to edit was not found.");
            Phone.Back();
            Phone.TapRow(List, 1, "menu");
            Phone.Popup("Delete");
            Phone.DialogButton("positive");
            Assert.Contains("toast: \"Could not delete the conference. Error:ConfNotFound\"", Screen());
            Phone.TapRow(List, 0, "menu");
            Phone.Popup("Reset PINs");
            Phone.DialogButton("positive");
            Assert.Contains("toast: \"Could not change the PINs. Error:ConfNotFound\"", Screen());
            Phone.TapRow(List, 2, "menu");
            Phone.Popup("Edit");
            Done("Could not update the conference. Error:ConfNotFound");
            Phone.Back();
            // The failed PIN reset left the listed participant PIN unchanged.
            Assert.Contains("Participant PIN: 333444#", Screen());
        }
    }
}
