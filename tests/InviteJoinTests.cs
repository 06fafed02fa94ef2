/*
 * Conference dashboard popup tests cover SMS and calendar invites, joining by dial-in number or
 * call me, dial-out and the keypad (DTMF) command lists. Each test opens a popup through
 * OpenPopup, drives the screens through Phone, reads the UI dump from Screen, and checks sent
 * intents or dial-outs stored under a lock on Fixture.Server.Data. Tests that remove conferences
 * or change settings use an OwnUser copy. Tests on the shared Sample user compare dial-out counts
 * with a snapshot taken before acting. Conferences are removed on the server after sign-in, so the
 * app still lists them and the request returns ConfNotFound.
 */
using System;
using System.IO;
using System.Linq;
using FenvetorServer;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Xunit;

namespace Fenvetor.Tests
{
    /// <summary>Invite, join / call me, dial-out and the keypad (DTMF) profile.</summary>
    public class InviteJoinTests : AppTest
    {
        public InviteJoinTests(ServerFixture fixture) : base(fixture) { }

        // dashboard rows: 0 Team room (always available), 1 Project review (scheduled), 3 Weekly sync (2nd schedule)
        void OpenPopup(int row, string item)
        {
            // The row's "menu" sub-view opens the popup, and the item is then picked by its id.
            Phone.TapRow("lay_conference_dashboard_listview", row, "menu");
            Phone.Popup(item);
        }

        /// <summary>
        /// Locks the server data because the server writes the dial-out list while the test runs.
        /// </summary>
        int DialoutCount(UserRecord u) { lock (Fixture.Server.Data) return u.Dialouts.Count; }

        /// <summary>
        /// Converts to UTC and counts whole milliseconds since the Unix epoch, the unit of the
        /// calendar intent's beginTime and endTime. For example, 1.5 s after the epoch in UTC gives
        /// 1500; the cast drops any fraction of a millisecond.
        /// </summary>
        static long Millis(DateTime t) { return (long)(t.ToUniversalTime() - DateTime.UnixEpoch).TotalMilliseconds; }

        [Fact]
        public void InviteSendsSmsAndCalendarInviteWithInlineNumbers()
        {
            SignIn();
            OpenPopup(1, "popup_invite");
            // Row 2 of the invite view shows the one-hour duration of the scheduled conference.
            Assert.Contains("[2] lstImageLeft ImageView | lblConferernceHeading TextView \"Duration\" | lblConfernceDetail TextView \"01:00\"", Screen());
            Phone.TapRow("SendInviteView", 0);
            // Row 0 is the date field, and for a scheduled conference tapping it only shows this
            // toast.
            Assert.Contains("toast: \"The date, time and duration of a scheduled conference are fixed.\"", Screen());

            // Row 3 sends the SMS invite and row 4 the calendar invite, each captured as an intent
            // line in the screen dump.
            Phone.TapRow("SendInviteView", 3);
            string sms = Screen();
            Assert.Contains("intent: Intent { act=android.intent.action.SENDTO dat=smsto: extras={sms_body=Sam Sample (user@example.com) invites you to Project review (ID 1002)", sms);
            // The doubled backslash in "\\n" matches a literal backslash-n in the dump, which is
            // how the intent's extras print a line break.
            Assert.Contains("for 60 min. Dial in: United States : +15550100\\nConference PIN: 444555#\\nMute or unmute: *1}", sms);

            Phone.TapRow("SendInviteView", 4);
            DateTime start;
            lock (Fixture.Server.Data) start = Sample.Conferences.First(c => c.Id == "1002").StartTime;
            string cal = Screen();
            // beginTime is the conference start in Unix milliseconds; endTime, checked below, is
            // 60 minutes later, matching the 01:00 duration.
            Assert.Contains("act=android.intent.action.INSERT dat=content://com.android.calendar/events extras={beginTime=" + Millis(start), cal);
            Assert.Contains("title=Project review | Participant PIN: 444555#", cal);
            Assert.Contains("Dial-in numbers: +15550100\\nAll numbers: http://127.0.0.1:8711/s/", cal);
            Assert.Contains("*1 Mute or unmute yourself", cal);
            Assert.Contains("endTime=" + Millis(start.AddMinutes(60)), cal);
        }

        [Fact]
        public void InviteOfRoomWithoutScheduleOrOfRecurringRowTakesItsOwnTime()
        {
            SignIn();
            OpenPopup(0, "popup_invite");
            // A room without a schedule shows two rows, and tapping row 0 produces the invite text
            // checked below.
            Assert.Contains("SendInviteView ListView (2 rows)", Screen());
            Phone.TapRow("SendInviteView", 0);
            // The expected start is the next quarter hour strictly after now. At 10:07 it adds 8
            // minutes, giving 10:15; at 10:15 it adds 15, giving 10:30. Only the date part is
            // compared.
            DateTime now = DateTime.Now, next = now.AddMinutes(15 - now.Minute % 15);
            Assert.Contains("invites you to Team room (ID 1001) at " + next.ToString("dd MMM yyyy"), Screen());
            Assert.Contains("for 60 min.", Screen());
            Phone.Back();

            // Row 3 is the second schedule of Weekly sync, so the invite takes that schedule's
            // start, shown in local time, and its 30-minute length.
            OpenPopup(3, "popup_invite");
            Phone.TapRow("SendInviteView", 3);
            DateTime second;
            lock (Fixture.Server.Data) second = Sample.Conferences.First(c => c.Id == "1003").Schedules[1].StartTime;
            Assert.Contains("invites you to Weekly sync (ID 1003) at " + second.ToLocalTime().ToString("dd MMM yyyy | hh:mm tt"), Screen());
            Assert.Contains("for 30 min.", Screen());
        }

        [Fact]
        public void InviteShowsNumberListErrorWhenServerLostTheConference()
        {
            var u = OwnUser();
            SignIn(u.LoginEmail);
            // The conference is removed after sign-in, so the dashboard still has the row but the
            // server answers ConfNotFound.
            lock (Fixture.Server.Data) u.Conferences.RemoveAll(c => c.Id == "1002");
            OpenPopup(1, "popup_invite");
            Phone.TapRow("SendInviteView", 3);
            Assert.Contains("toast: \"Could not prepare the SMS invite. Error:ConfNotFound\"", Screen());
            // No SMS intent is sent when loading the number list fails.
            Assert.DoesNotContain("intent:", Screen());
            Phone.TapRow("SendInviteView", 4);
            Assert.Contains("toast: \"Could not load the dial-in numbers. Error:ConfNotFound\"", Screen());
        }

        [Fact]
        public void JoinListsSearchableNumbersCallsWithPinAndCallMeRemembersTheNumber()
        {
            SignIn();
            int before = DialoutCount(Sample);
            OpenPopup(1, "popup_join");
            // The scheduled conference has three dial-in numbers, and the filter narrows them to
            // one.
            Assert.Contains("dialinListView ListView (3 rows)", Screen());
            Phone.Type("etFilter", "king");
            Assert.Contains("dialinListView ListView (1 rows)", Screen());
            Phone.TapRow("dialinListView", 0);
            // The tel URI dials the number, waits with two commas, then sends the PIN with its "#"
            // encoded as %23.
            Assert.Contains("intent: Intent { act=android.intent.action.CALL dat=tel:+442079460000,,222333%23 }", Screen());

            Phone.Tab("Call me");
            Phone.Type("txtCallMeNumber", "5550999");
            Phone.Tap("btnCallMeOnNumber");
            Assert.Contains("message TextView \"The conference is calling you now.\"", Screen());
            lock (Fixture.Server.Data)
            {
                Assert.Equal(before + 1, Sample.Dialouts.Count);
                var d = Sample.Dialouts.Last();
                Assert.Equal("1002", d.ConferenceId);
                // The typed number is stored with a leading 1 added, and the call-me line joins as
                // a moderator.
                Assert.Equal("15550999", d.Contacts.Single().DialOutNumber);
                Assert.Equal(ConferenceParticipantType.Moderator, d.Contacts.Single().Type);
            }
            Phone.DialogButton("positive");
            Assert.Contains("activity: MainDashboard", Screen());

            // After the restart, row 0, a different conference, offers the last call-me number
            // again.
            Start(); // signs in again by itself
            OpenPopup(0, "popup_join");
            Phone.Tab("Call me");
            Assert.Contains("txtCallMeNumber EditText \"5550999\"", Screen());
        }

        [Fact]
        public void DialoutSendsTypedParticipantPickedContactsAndGroupsAndOwnLine()
        {
            Start();
            Phone.AddContact("Dan Dial", "+15550177", "dan@example.com");
            SignIn();
            // The snapshot counts earlier dial-outs of the shared sample user, so the Skip below
            // reads only this test's three.
            int before = DialoutCount(Sample);
            OpenPopup(1, "popup_dialout");
            Phone.Type("txtParticipantName", "Zed");
            Phone.Type("txtParticipantNumber", "+15550155");
            Phone.Tap("chkParticipantModerator");
            Phone.Tap("btnParticipantDialout");
            Assert.Contains("message TextView \"Dial-out started.\"", Screen());
            // The name field is cleared after a successful single dial-out.
            Assert.Contains("txtParticipantName EditText \"\"", Screen());
            Phone.DialogButton("positive");

            Phone.Tab("Contacts");
            Phone.Type("search", "dan");
            Assert.Contains("lblName TextView \"Dan Dial\"", Screen());
            Phone.TapRow("contactListView", 0);
            Phone.Type("search", "");
            // With the search cleared, row 0 is the Sales group, so Dan and the group's members
            // are sent together as one dial-out.
            Phone.TapRow("contactListView", 0); // the Sales group: Alice and Bob
            Phone.Tap("btnDialout");
            Assert.Contains("Dial-out started.", Screen());
            Phone.DialogButton("positive");

            Phone.Tab("Participants");
            // The Participants tab lists the signed-in user's own line, checked at row 0.
            Assert.Contains("[0] chkParticipantName CheckBox [x] | participantType ImageView | lblName TextView \"Sam Sample\"", Screen());
            Phone.Tap("btnDialOut");
            Assert.Contains("Dial-out started.", Screen());
            lock (Fixture.Server.Data)
            {
                var sent = Sample.Dialouts.Skip(before).Select(d => string.Join(",", d.Contacts.Select(c => c.Name + " " + c.DialOutNumber))).ToList();
                // Three dial-outs arrive in order: the typed participant, the picked contact plus
                // the group members, and the own line. The phone contact's number and the own line
                // are sent without the plus sign.
                Assert.Equal(new[] { "Zed +15550155", "Dan Dial 15550177,Alice Adams +15550101,Bob Brown +15550102", "Sam Sample 15550123" }, sent);
                // The typed participant is a moderator because its checkbox was ticked.
                Assert.Equal(ConferenceParticipantType.Moderator, Sample.Dialouts[before].Contacts[0].Type);
            }
        }

        [Fact]
        public void DialoutAndCallMeChecksShowTheirMessagesAndSendNothing()
        {
            var u = OwnUser(x =>
            {
                // The copy disables dial-out on Team room and changes the room type of Project
                // review.
                x.Conferences.First(c => c.Id == "1001").Settings.Dialout = false;
                x.Conferences.First(c => c.Id == "1002").RoomType = ConferenceRoomType.MediaBridge;
            });
            SignIn(u.LoginEmail);
            OpenPopup(0, "popup_join");
            Phone.Tab("Call me");
            Phone.Type("txtCallMeNumber", "5550999");
            Phone.Tap("btnCallMeOnNumber");
            Assert.Contains("Dial-out is not allowed for this conference.", Screen());
            Phone.DialogButton("positive");
            Phone.Back();

            OpenPopup(0, "popup_dialout");
            Phone.Tab("Participants");
            Phone.Tap("btnDialOut");
            Assert.Contains("Dial-out is not allowed for this conference.", Screen());
            Phone.DialogButton("positive");
            Phone.Tab("Contacts");
            Phone.Tap("btnDialout");
            // On the Contacts tab, an empty selection shows its own message rather than the
            // dial-out refusal.
            Assert.Contains("Select at least one participant to dial out.", Screen());
            Phone.DialogButton("positive");
            Phone.Back();

            OpenPopup(1, "popup_dialout");
            Phone.Tab("Participants");
            Phone.Tap("btnDialOut");
            // Project review shows the time-window refusal instead.
            Assert.Contains("Dial-out opens 10 minutes before the conference starts.", Screen());
            Phone.DialogButton("positive");
            Phone.Tab("Single");
            Phone.Type("txtParticipantName", "Zed");
            Phone.Tap("btnParticipantDialout");
            // A name without a number is refused.
            Assert.Contains("Please enter a phone number.", Screen());
            Phone.DialogButton("positive");
            Phone.Back();

            OpenPopup(2, "popup_join");
            Phone.Tab("Call me");
            Phone.Tap("btnCallMeOnNumber");
            // Call me with an empty number field is refused. The final count confirms that none of
            // the checks above reached the server.
            Assert.Contains("Please enter the number to call.", Screen());
            Assert.Equal(0, DialoutCount(u));
        }

        [Fact]
        public void DialoutShowsServerRefusal()
        {
            var u = OwnUser();
            SignIn(u.LoginEmail);
            OpenPopup(1, "popup_dialout");
            // The conference is removed after the popup is open, so only the dial-out request
            // finds it missing.
            lock (Fixture.Server.Data) u.Conferences.RemoveAll(c => c.Id == "1002");
            Phone.Tab("Participants");
            Phone.Tap("btnDialOut");
            Assert.Contains("Dial-out failed. Error:ConfNotFound", Screen());
        }

        [Fact]
        public void DtmfProfileShowsModeratorAndParticipantKeyMaps()
        {
            var u = OwnUser();
            SignIn(u.LoginEmail);
            OpenPopup(1, "popup_dtmfprofile");
            // The Moderator tab is selected first and lists five commands; the search then narrows
            // them to the single lock command.
            Assert.Contains("tabs: *[0] \"Moderator\"  [1] \"Participant\"", Screen());
            Assert.Contains("listView ListView (5 rows)", Screen());
            Phone.Type("txtSearch", "lock");
            Assert.Contains("listView ListView (1 rows)\n    [0] lblDigit TextView \"*2\" | lblAction TextView \"Lock or unlock the conference\"", Screen());
            Phone.Tab("Participant");
            // The Participant tab lists three commands.
            Assert.Contains("listView ListView (3 rows)", Screen());
            Assert.Contains("[1] lblDigit TextView \"*5\" | lblAction TextView \"Play the participant count\"", Screen());
            Phone.Back();
            // Removing Weekly sync makes opening its keypad profile fail with the server's error.
            lock (Fixture.Server.Data) u.Conferences.RemoveAll(c => c.Id == "1003");
            OpenPopup(3, "popup_dtmfprofile");
            Assert.Contains("Could not load the keypad commands. Error:ConfNotFound", Screen());
        }

        [Fact]
        public void DtmfProfileOfUpcomingEventShowsParticipantMapByPinOrTheError()
        {
            Start();
            DateTime day = DateTime.Today.AddDays(1);
            // Calendar events carry a conference PIN in their description; 444555 is the PIN of
            // Project review.
            Phone.AddCalendarEvent("Project review", day.AddHours(10), day.AddHours(11), "Conference PIN: 444555#\nMIDATIA Conferencing Service");
            Phone.AddCalendarEvent("Gone", day.AddHours(12), day.AddHours(13), "Conference PIN: 999000#\nMIDATIA Conferencing Service");
            SignIn();
            Phone.Drawer("Upcoming events");
            Phone.TapRow("lay_own_upcoming_event_listview", 0, "OwnUpcomingEventListImage");
            Phone.Popup("OwnUpcomingEventItemDtmfProfiles");
            string screen = Screen();
            Assert.Contains("activity: ConfDtmfProfile", screen);
            // Opened from an event, the profile has no tabs and shows only the participant
            // commands.
            Assert.DoesNotContain("tabs:", screen);
            Assert.Contains("listView ListView (3 rows)\n    [0] lblDigit TextView \"*1\" | lblAction TextView \"Mute or unmute yourself\"", screen);
            Phone.Back();

            // The second event's PIN matches no conference, so the server answers ConfNotFound.
            Phone.TapRow("lay_own_upcoming_event_listview", 1, "OwnUpcomingEventListImage");
            Phone.Popup("OwnUpcomingEventItemDtmfProfiles");
            Assert.Contains("Could not load the keypad commands. Error:ConfNotFound", Screen());
        }
    }
}
