/*
 * These tests cover the conference-log and recording screens. Each one signs in, often as a
 * private copy of the sample user so that server changes stay out of other tests, opens a screen
 * from the drawer and reads the text the phone renders. Get more widens the time window, and the
 * search box filters rows. The recording test also follows a download to disk and the intent that
 * plays the file.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Fenvetor.Device;
using FenvetorServer;
using Selvabex.Fenvetor.PublicApi.Contracts;
using Xunit;

namespace Fenvetor.Tests
{
    /// <summary>Conference logs with participants, and conference recordings.</summary>
    public class ConferenceLogTests : AppTest
    {
        /// <summary>
        /// The prefixes that each screen's view ids carry; appending "listview", "searchtext" or
        /// "butn_getmore" names a view on that screen.
        /// </summary>
        const string Logs = "lay_conferencelogs_", Recs = "lay_confrecordinglog_";

        public ConferenceLogTests(ServerFixture fixture) : base(fixture) { }

        [Fact]
        public void ConferenceLogsPageBackSearchAndOpenParticipants()
        {
            SignIn();
            Phone.Drawer("Conference logs");
            // The first load covers 7 days, and Get more widens it to 22 days, which brings in
            // Budget call.
            Assert.Contains("\"Last 7 days: 83 minutes used.\"", Screen());
            Assert.DoesNotContain("Budget call", Screen());
            Phone.Tap(Logs + "butn_getmore");
            Assert.Contains("\"Last 22 days: 141 minutes used.\"", Screen());
            Assert.Contains("Budget call", Screen());
            // The query is typed in upper case here and in lower case in the recordings test. Both
            // times it hides Budget call and keeps row 0.
            Phone.Type(Logs + "searchtext", "KICK");
            Assert.DoesNotContain("Budget call", Screen());
            Phone.TapRow(Logs + "listview", 0);
            string detail = Screen();
            Assert.Contains("activity: ConferenceLogDetail", detail);
            Assert.Contains("\"40000901\"", detail);
            Assert.Contains("heading TextView \"Total duration\" | subHeading TextView \"45\"", detail);
            // Row 5 of the detail list opens the participant list. There, "bob" filters out
            // +15550101 and leaves +15550102 at row 0.
            Phone.TapRow("listView", 5);
            Assert.Contains("+15550101", Screen());
            Phone.Type("txtSearch", "bob");
            Assert.DoesNotContain("+15550101", Screen());
            Phone.TapRow("listView", 0);
            string part = Screen();
            Assert.Contains("activity: ConferenceParticipantLogDetail", part);
            Assert.Contains("\"+15550102\"", part);
            Assert.Contains("\"Outbound\"", part);
            Assert.Contains("subheading TextView \"38\"", part);
        }

        [Fact]
        public void EmptyWindowsRetryOnceThenShowTheMessageAndGetMoreWalksFurther()
        {
            // The first record is dropped and the next one is moved 40 days back. Neither the
            // 7-day load nor its single retry at 22 days finds anything, so the message names 22
            // days; Get more then reaches 51 days.
            var own = OwnUser(u =>
            {
                u.ConferenceCdrs.RemoveAt(0);
                u.ConferenceCdrs[0].StartTime = DateTime.UtcNow.AddDays(-40);
            });
            SignIn(own.LoginEmail);
            Phone.Drawer("Conference logs");
            Assert.Contains("\"No conference logs in the last 22 days.\"", Screen());
            Phone.Tap(Logs + "butn_getmore");
            Assert.Contains("\"Last 51 days: 58 minutes used.\"", Screen());
            Assert.Contains("Budget call", Screen());
        }

        [Fact]
        public void NoLogsAtAllShowsTheServersAnswerAndHidesGetMore()
        {
            // With no records at all, the server's own text is shown in a dialog, and the Get more
            // button is not rendered after the dialog closes.
            SignIn(OwnUser(u => u.ConferenceCdrs.Clear()).LoginEmail);
            Phone.Drawer("Conference logs");
            Assert.Contains("No logs available.", Screen());
            Phone.DialogButton("positive");
            Assert.DoesNotContain(Logs + "butn_getmore", Screen());
        }

        [Fact]
        public void RecordingDownloadsOnFirstTapAndPlaysOnTheNext()
        {
            SignIn();
            Phone.Drawer("Recordings");
            Assert.Contains("\"Recordings of the last 7 days.\"", Screen());
            Phone.Tap(Recs + "butn_getmore");
            Assert.Contains("\"Recordings of the last 22 days.\"", Screen());
            Assert.Contains("Budget call", Screen());
            Phone.Type(Recs + "searchtext", "kick");
            Assert.DoesNotContain("Budget call", Screen());

            // The app downloads into an sdcard folder inside this phone's data folder.
            string file = Path.Combine(DataFolder, "sdcard", "ConferenceRecordings", "REC-1.mp3");
            byte[] bytes;
            lock (Fixture.Server.Data)
                bytes = Fixture.Server.Data.Users.First(u => u.LoginEmail == Email).ConferenceRecordings[0].File;
            Phone.TapRow(Recs + "listview", 0);
            // The first tap only starts the download. No intent is sent.
            Assert.Empty(Phone.SentIntents);
            // The download runs on the app's own worker thread, which the phone does not wait for.
            for (int i = 0; i < 100 && !(File.Exists(file) && File.ReadAllBytes(file).SequenceEqual(bytes)); i++)
                Thread.Sleep(100);
            Assert.Equal(bytes, File.ReadAllBytes(file));

            Phone.TapRow(Recs + "listview", 0);
            // The file is now on disk, so the second tap sends exactly one VIEW intent for it.
            string intent = Assert.Single(Phone.SentIntents);
            Assert.Contains("act=android.intent.action.VIEW dat=file://" + file + " typ=audio/* pkg=com.google.android.music", intent);
        }

        [Fact]
        public void RecordingRefusalShowsTheErrorAndADisallowedUserHasNoEntry()
        {
            UserRecord u = OwnUser();
            SignIn(u.LoginEmail);
            // The flag is set after sign-in, so the drawer still offers Recordings, but the server
            // refuses the request.
            lock (Fixture.Server.Data)
                u.User.ConferencingRecordingDisallowed = true;
            Phone.Drawer("Recordings");
            Assert.Contains("Could not load the recordings. Error:ConfRecordingNotAllowed", Screen());

            // A fresh start reads the user again, so the entry is gone; Drawer then throws, while
            // Conference logs still works.
            Start();
            Assert.Throws<DeviceException>(() => Phone.Drawer("Recordings"));
            Phone.Drawer("Conference logs");
            Assert.Contains("Project kickoff", Screen());
        }
    }
}
