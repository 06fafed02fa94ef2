/*
 * Drives the app's PBX screens through the simulated phone against the shared test server and
 * checks the rendered screen text. Tests that change server records sign in through SignInOwnUser,
 * which stores the user copy in the own field so later assertions can read or edit that record.
 * Every such access takes the lock on Fixture.Server.Data. Open and Row are the navigation and
 * row-lookup helpers the tests build on. DownloadThenPlay covers the two-tap flow shared by
 * recordings and voicemails, and Date renders an extension's online time the way the details
 * screen shows it.
 */
using System;
using System.IO;
using System.Linq;
using FenvetorServer;
using Xunit;

namespace Fenvetor.Tests
{
    /// <summary>PBX call logs, directory, call recordings, voicemails, SIP account, preferences and ACD queues.</summary>
    public class PbxTests : AppTest
    {
        /// <summary>
        /// Ids of the directory, SIP account and preferences list views, passed to Phone.TapRow to
        /// pick a row by index.
        /// </summary>
        const string Dir = "lay_pbxdirectory_listview", Sip = "lay_pbxsipaccountdetails_grouplistview", Prefs = "lay_user_pbxpreferences_prefListView";
        /// <summary>
        /// Server-side record of the user signed in by SignInOwnUser. It is null until that runs,
        /// and tests read or change it only inside a lock on Fixture.Server.Data.
        /// </summary>
        UserRecord own;

        public PbxTests(ServerFixture fixture) : base(fixture) { }

        /// <summary>Signs in as a fresh copy of the sample user, so changes stay out of other tests.</summary>
        void SignInOwnUser(Action<UserRecord> change = null)
        {
            // The optional callback goes to OwnUser, and the tests use it to set server flags on
            // the copy before the app signs in with it below.
            own = OwnUser(change);
            SignIn(own.LoginEmail);
        }

        /// <summary>Opens a PBX screen from the drawer; tapping "PBX" opens its section alone (or closes it, if open).</summary>
        void Open(string entry)
        {
            Phone.Drawer("PBX");
            // The first tap may have closed a section that was already open. When the entry's
            // heading is not on screen, the second tap opens the section again before the entry is
            // tapped.
            if (!Screen().Contains("Heading TextView \"" + entry + "\"")) Phone.Drawer("PBX");
            Phone.Drawer(entry);
        }

        /// <summary>Row n of the list shown.</summary>
        string Row(int n) { return Screen().Split('\n').First(l => l.TrimStart().StartsWith("[" + n + "] ")); }

        /// <summary>
        /// Call logs start with a 7-day window. The first Get more widens it and adds the older
        /// +15550177 call; the second finds nothing more.
        /// </summary>
        [Fact]
        public void CallLogsShowTheWindowWithDirectionsSearchAndGetMore()
        {
            SignIn();
            Open("Call logs");

            string s = Screen();
            Assert.Contains("Calls of the last 7 days.", s);
            Assert.Contains("[0] ivCallType ImageView | txtPhone TextView \"+15550199\"", s);
            Assert.EndsWith("(images: ivCallType @callIncoming)", Row(0));
            Assert.Contains("[1] ivCallType ImageView | txtPhone TextView \"201\"", s);
            Assert.EndsWith("(images: ivCallType @callOutgoing)", Row(1));
            Assert.DoesNotContain("+15550177", s);

            // Search filters the loaded rows by text: "5550" matches +15550199 but not extension
            // 201, which leaves one row. Typing an empty string clears the filter before Get more.
            Phone.Type("lay_pbxcalllog_search", "5550");
            Assert.Contains("(1 rows)", Screen());
            Assert.Contains("+15550199", Screen());
            Phone.Type("lay_pbxcalllog_search", "");
            Phone.Tap("lay_pbxcalllog_getmorebutton");
            s = Screen();
            Assert.Contains("Calls of the last 22 days.", s);
            Assert.Contains("[2] ivCallType ImageView | txtPhone TextView \"+15550177\"", s);
            Assert.EndsWith("(images: ivCallType @callMissed)", Row(2));

            Phone.Tap("lay_pbxcalllog_getmorebutton");
            // Paging past the last call shows the empty message, and the Get more button is
            // expected to be gone afterwards.
            Expect("No logs available.");
            Assert.DoesNotContain("lay_pbxcalllog_getmorebutton", Screen());
        }

        [Fact]
        public void PbxScreensFollowWhatTheServerAllows()
        {
            // With conferencing not allowed, the app lands on Call logs right after sign-in, as
            // the title shows.
            SignInOwnUser(u => u.User.ConferencingAllowed = false);
            Assert.Contains("txtTitle TextView \"Call logs\"", Screen());
            Assert.Contains("+15550199", Screen());

            // Turning PbxAllowed off on the server mid-session leaves the drawer entry in place,
            // so the next load is refused with AuthorizationError.
            lock (Fixture.Server.Data) own.User.PbxAllowed = false;
            Open("Directory");
            Expect("Could not load the extensions. Error:AuthorizationError");

            // Disposing the phone and deleting DataFolder drops the app's stored state. The next
            // sign-in therefore starts cold and builds the drawer from the server's current flags.
            Phone.Dispose();
            Directory.Delete(DataFolder, true);
            SignInOwnUser(u => u.User.PbxAllowed = false);
            Phone.Drawer("Conferencing");
            // With PBX off from the start, the drawer lists no PBX entry at all.
            Assert.DoesNotContain("\"PBX\"", Screen());
        }

        [Fact]
        public void DirectoryPagesSearchesAndOpensAnExtensionWithItsInwardNumbers()
        {
            SignIn();
            Open("Directory");
            // The directory pages extensions: the first load shows 4 of the 6, and the one Get
            // more below fetches the remaining 2, after which the button is removed.
            Assert.Contains("Showing 4 of 6 extensions.", Screen());
            Assert.DoesNotContain("Reception menu", Screen());

            Phone.Tap("lay_pbxdirectory_getmorebutton");
            string s = Screen();
            Assert.Contains("Showing 6 of 6 extensions.", s);
            Assert.Contains("[5] ivPbxDirectory ImageView | txtPbxDirectoryName TextView \"Sales hunt group\"", s);
            Assert.EndsWith("(images: ivPbxDirectory @online)", Row(5));
            Assert.DoesNotContain("lay_pbxdirectory_getmorebutton", s);

            // Searching by name narrows the list to the matching extension, whose row 0 opens the
            // details screen.
            Phone.Type("lay_pbxdirectory_searchtext", "alice");
            Phone.Tap("lay_pbxdirectory_searchButton");
            Assert.Contains("Showing 1 of 1 extensions.", Screen());
            Phone.TapRow(Dir, 0);
            s = Screen();
            Assert.Contains("activity: PbxDirectoryDetails", s);
            Assert.Contains("[2] txtHeading TextView \"Type\" | txtSubHeading TextView \"User\"", s);
            Assert.Contains("[3] txtHeading TextView \"Status\" | txtSubHeading TextView \"Online\"", s);
            // The expected Last online text comes from Date, so it follows the test machine's time
            // zone and culture.
            Assert.Contains("[4] txtHeading TextView \"Last online\" | txtSubHeading TextView \"" + Date("E1") + "\"", s);
            Assert.Contains("[5] txtHeading TextView \"Inward numbers\" | txtSubHeading TextView \"1\"", s);

            // Row 5 is Inward numbers, and tapping it opens the list of numbers for that
            // extension.
            Phone.TapRow("pbxDirectoryDetailListview", 5);
            Assert.Contains("activity: PbxInwardAccessNumbers", Screen());
            Assert.Contains("\"+15550201\"", Screen());
        }

        /// <summary>Taps the row once (download), waits for the row to show it done, checks the file, taps again (player).</summary>
        void DownloadThenPlay(string list, string icon, string id, byte[] file)
        {
            // Recordings and voicemails are both saved as <id>.mp3 under
            // sdcard/ConferenceRecordings in the app's data folder, so id PREC-1 becomes
            // ConferenceRecordings/PREC-1.mp3.
            string path = Path.Combine(DataFolder, "sdcard", "ConferenceRecordings", id + ".mp3");
            // Checking that the file is absent first proves that the tap below is what writes it.
            Assert.False(File.Exists(path));
            Phone.TapRow(list, 0);
            Assert.True(Phone.WaitForText("(images: " + icon + ")"));
            Assert.Equal(file, File.ReadAllBytes(path));
            // The first tap only downloads, so no intent may have been sent yet.
            Assert.Empty(Phone.SentIntents);

            Phone.TapRow(list, 0);
            Assert.Contains("intent: Intent { act=android.intent.action.VIEW dat=file://" + path + " typ=audio/* pkg=com.google.android.music", Screen());
        }

        [Fact]
        public void CallRecordingsListSearchDownloadAndPlay()
        {
            const string List = "lay_pbxcallrecordinglog_listview_pbxcallrecordinglog";
            SignIn();
            // Recordings start with one row, and Get more adds the call with extension 201.
            Open("Recordings");
            Assert.Contains("[0] imgRecordingIcon ImageView | txtPhone TextView \"+15550199\"", Screen());
            Assert.EndsWith("(images: imgRecordingIcon @download)", Row(0));
            Assert.Contains("(1 rows)", Screen());
            Phone.Tap("lay_pbxcallrecordinglog_getmorebutton");
            Assert.Contains("[1] imgRecordingIcon ImageView | txtPhone TextView \"201\"", Screen());
            Assert.EndsWith("(images: imgRecordingIcon @download)", Row(1));

            // Searching "199" leaves only the +15550199 recording, so row 0 is the one stored as
            // PREC-1 with the first sample recording's bytes.
            Phone.Type("lay_pbxcallrecordinglog_searchtext", "199");
            Assert.Contains("(1 rows)", Screen());
            DownloadThenPlay(List, "imgRecordingIcon @download", "PREC-1", Sample.PbxCallRecordings[0].File);
        }

        [Fact]
        public void VoicemailsListSearchDownloadAndPlay()
        {
            const string List = "lay_pbxvoicemaillog_listview_pbxVoiceMaillog";
            SignIn();
            Open("Voicemails");
            string s = Screen();
            // Voicemails also start with a 7-day window; +15550188 only appears after Get more.
            Assert.Contains("Voicemails of the last 7 days.", s);
            Assert.Contains("[0] lblVoiceNumber TextView \"+15550177\"", s);
            Assert.DoesNotContain("+15550188", s);
            Phone.Tap("lay_pbxvoicemaillog_getmorebutton");
            Phone.Type("lay_pbxvoicemaillog_searchtext", "188");
            Assert.Contains("(1 rows)", Screen());
            Assert.Contains("[0] lblVoiceNumber TextView \"+15550188\"", Screen());

            // After the search, row 0 is the second sample voicemail, with id VM-2, and its row is
            // expected to show a play icon once downloaded.
            DownloadThenPlay(List, "imageArow @play", "VM-2", Sample.VoiceMails[1].File);
        }

        [Fact]
        public void SipAccountShowsItsRowsResetsThePasswordAndOpensNumbersAndDomains()
        {
            SignInOwnUser();
            Open("SIP account");
            string s = Screen();
            // Rows have fixed indices: 2 is the extension, 3 the password, 4 the inward number, 5
            // the domain count and 7 the registration. The TapRow calls below rely on these.
            Assert.Contains("[2] Heading TextView \"Extension\" | subHeading TextView \"200\"", s);
            Assert.Contains("[3] Heading TextView \"Password\" | subHeading TextView \"sipPass200\"", s);
            Assert.Contains("[4] Heading TextView \"Inward number\" | subHeading TextView \"+15550200\"", s);
            Assert.Contains("[5] Heading TextView \"Domains\" | subHeading TextView \"2\"", s);
            Assert.Contains("[7] Heading TextView \"Registration details\" | subHeading TextView \"UDP 192.0.2.10:5060\"", s);

            // Row 4 opens the inward number list and row 5 the domains, and Back returns to the
            // account screen each time.
            Phone.TapRow(Sip, 4);
            Assert.Contains("activity: PbxSipAccountInwardNumber", Screen());
            Assert.Contains("[1] txtInwardAccessNumber TextView \"+442079460200\"", Screen());
            Phone.Back();
            Phone.TapRow(Sip, 5);
            Assert.Contains("activity: PbxSipAccountDomains", Screen());
            Assert.Contains("[1] text1 TextView \"sip2.example.com\"", Screen());
            Phone.Back();

            // Row 3 opens the password screen, and confirming the reset makes the server store a
            // new password.
            Phone.TapRow(Sip, 3);
            Assert.Contains("lblCurrentPassword TextView \"sipPass200\"", Screen());
            Phone.Tap("resetPassword");
            Phone.DialogButton("positive");
            string made;
            // The new password is read from the server record under the lock because its value is
            // not known in advance. It must differ from the old one and appear on the dashboard
            // that follows.
            lock (Fixture.Server.Data) made = own.SipDetail.Password;
            Assert.NotEqual("sipPass200", made);
            Assert.Contains("activity: MainDashboard", Screen());
            Assert.Contains("[3] Heading TextView \"Password\" | subHeading TextView \"" + made + "\"", Screen());
        }

        [Fact]
        public void AcdQueuesListTheUsersQueuesAndOpenOne()
        {
            SignIn();
            Open("ACD queues");
            // Queues show their name and online status, and row 0 opens the details of Sales
            // queue.
            Assert.Contains("[0] txtNameOfAcdQueqe TextView \"Sales queue\" | txtStatus TextView \"Online\"", Screen());
            Assert.Contains("[1] txtNameOfAcdQueqe TextView \"Support queue\" | txtStatus TextView \"Offline\"", Screen());

            Phone.TapRow("lay_pbxacdqueqe_pbxListView", 0);
            string s = Screen();
            Assert.Contains("activity: PbxAcdQueqeDetail", s);
            Assert.Contains("[2] txtHeading TextView \"Agent login required\" | txtSubHeading TextView \"Yes\"", s);
            Assert.Contains("[3] txtHeading TextView \"Code\" | txtSubHeading TextView \"*71\"", s);
        }

        [Fact]
        public void PreferencesLoadBothTabsSetForwardingAndSaveOnDone()
        {
            SignInOwnUser();
            Open("Preferences");
            string s = Screen();
            // General is the selected tab and holds three rows while forwarding is off.
            Assert.Contains("tabs: *[0] \"General\"  [1] \"Mail alerts\"", s);
            Assert.Contains("[0] Heading TextView \"Record internal calls\" | SubHeading TextView \"Record all calls between extensions.\" | isDefault CheckBox [ ]", s);
            Assert.Contains("[1] Heading TextView \"Record external calls\" | SubHeading TextView \"Record all calls with outside numbers.\" | isDefault CheckBox [x]", s);
            Assert.Contains("(3 rows)", s);
            Phone.Tab("1");
            Assert.Contains("[0] Heading TextView \"Voicemail e-mail\" | SubHeading TextView \"Mail me each new voicemail.\" | isDefault CheckBox [x]", Screen());
            // On Mail alerts row 1 is toggled, and the settings checked at the end expect
            // recording e-mail on.
            Phone.TapRow(Prefs, 1);

            Phone.Tab("0");
            // Turning forwarding on with row 2 adds a Forward to row at index 3, filled with the
            // stored extension 201.
            Phone.TapRow(Prefs, 2);
            Assert.Contains("[3] statusIcon ImageView | Heading TextView \"Forward to\" | SubHeading TextView \"201\"", Screen());
            Assert.EndsWith("(images: statusIcon @addicon)", Row(3));
            Phone.TapRow(Prefs, 3);
            Assert.Contains("forwardingnumchange_check_forwardtoextension RadioButton [x]", Screen());
            // Switching the dialog to an external number and entering +15550999 changes only the
            // row on the phone.
            Phone.Tap("forwardingnumchange_check_forwardtoexternalnumber");
            Phone.Type("forwardingnumchange_text_externalnumber", "+15550999");
            Phone.Tap("forwardingnumchnage_button_ok");
            Assert.Contains("SubHeading TextView \"+15550999\"", Screen());
            // The server still has forwarding off, because changes stay on the phone until txtMenu
            // saves them all at once.
            lock (Fixture.Server.Data) Assert.False(own.PbxSettings.CallForwardingEnabled);

            Phone.Tap("txtMenu");
            Expect("PBX preferences saved.");
            lock (Fixture.Server.Data)
            {
                var p = own.PbxSettings;
                // After the save, every change made above is on the server, including the external
                // number that replaced the extension target.
                Assert.True(p.CallForwardingEnabled && !p.CallForwardToExtension && p.RecordingEmailEnabled && p.VoiceMailEmailEnabled && p.RecordAllExternalCalls);
                Assert.Equal("+15550999", p.CallForwardToPhoneNumber);
            }
        }

        [Fact]
        public void ForwardingChecksTheTargetAndOffersExternalNumbersOnlyWhenAllowed()
        {
            // With external calling not allowed, the forwarding dialog offers only the extension
            // field, prefilled with 201.
            SignInOwnUser(u => u.PbxSettings.ExternalCallingAllowed = false);
            Open("Preferences");
            Phone.TapRow(Prefs, 2);
            Phone.TapRow(Prefs, 3);
            string s = Screen();
            Assert.Contains("forwardingnumchange_text_extension EditText \"201\"", s);
            Assert.DoesNotContain("forwardtoexternalnumber", s);
            // An extension of only a space is refused on the spot with a toast, so blank input
            // counts as empty.
            Phone.Type("forwardingnumchange_text_extension", " ");
            Phone.Tap("forwardingnumchnage_button_ok");
            Assert.Contains("toast: \"Please enter an extension.\"", Screen());

            // Extension 200, the user's own, passes the dialog but the save is refused. Extension
            // 299 fails because it does not exist, and the server keeps 201 through both attempts.
            Phone.Type("forwardingnumchange_text_extension", "200");
            Phone.Tap("forwardingnumchnage_button_ok");
            Phone.Tap("txtMenu");
            Expect("You cannot forward calls to your own extension.");

            // After the failed save, row 3 is still shown and can be edited again.
            Phone.TapRow(Prefs, 3);
            Phone.Type("forwardingnumchange_text_extension", "299");
            Phone.Tap("forwardingnumchnage_button_ok");
            Phone.Tap("txtMenu");
            Expect("The call forwarding extension does not exist.");
            lock (Fixture.Server.Data) Assert.Equal("201", own.PbxSettings.CallForwardToPhoneNumber);
        }

        [Fact]
        public void ForwardingOnWithoutANumberAsksForOne()
        {
            // With no stored number, turning forwarding on and saving asks for a number instead of
            // saving.
            SignInOwnUser(u => u.PbxSettings.CallForwardToPhoneNumber = null);
            Open("Preferences");
            Phone.TapRow(Prefs, 2);
            Phone.Tap("txtMenu");
            Expect("Please enter a call forwarding number.");
        }

        [Fact]
        public void DirectoryShowsWhenNothingMatchesAndAnOfflineExtensionWithoutNumbers()
        {
            SignIn();
            Open("Directory");
            // A search with no matches shows the empty text and zero rows.
            Phone.Type("lay_pbxdirectory_searchtext", "nobody");
            Phone.Tap("lay_pbxdirectory_searchButton");
            Assert.Contains("No extensions found.", Screen());
            Assert.Contains("(0 rows)", Screen());

            // Extension 202 is offline and has no inward numbers. The Last online row is left out,
            // so Status and Inward numbers move up to indices 3 and 4.
            Phone.Type("lay_pbxdirectory_searchtext", "202");
            Phone.Tap("lay_pbxdirectory_searchButton");
            Phone.TapRow(Dir, 0);
            string s = Screen();
            Assert.Contains("[3] txtHeading TextView \"Status\" | txtSubHeading TextView \"Offline\"", s);
            Assert.Contains("[4] txtHeading TextView \"Inward numbers\" | txtSubHeading TextView \"0\"", s);
            Assert.DoesNotContain("Last online", s);
            // Tapping Inward numbers with a count of 0 opens nothing, and the details screen
            // stays.
            Phone.TapRow("pbxDirectoryDetailListview", 4);
            Assert.Contains("activity: PbxDirectoryDetails", Screen());
        }

        [Fact]
        public void SipAccountWithoutAnExtensionSaysSoAndShowsBlankRows()
        {
            // An empty extension makes the SIP account screen report it and leave the value rows
            // blank.
            SignInOwnUser(u => u.User.PbxPhoneExtension = "");
            Open("SIP account");
            Expect("No PBX extension is assigned to you.");
            Assert.Contains("[2] Heading TextView \"Extension\" | subHeading TextView | imageArow", Screen());
            // Tapping Password then opens no password screen; the activity is still MainDashboard.
            Phone.TapRow(Sip, 3);
            Assert.Contains("activity: MainDashboard", Screen());
        }

        [Fact]
        public void PreferencesTheServerRefusesAreNotSaved()
        {
            // When recording changes are refused, the whole save fails, so toggling row 0 (record
            // internal calls) leaves the server value false.
            SignInOwnUser(u => u.PbxSettings.RecodingSettingsChangeAllowed = false);
            Open("Preferences");
            Phone.TapRow(Prefs, 0);
            Phone.Tap("txtMenu");
            Expect("Could not save the PBX preferences. Error:AuthorizationError");
            lock (Fixture.Server.Data) Assert.False(own.PbxSettings.RecordAllInternalCalls);
        }

        [Fact]
        public void AcdQueuesSayWhenTheUserHasNone()
        {
            // Clearing the user's queues on the server shows the empty message.
            SignInOwnUser(u => u.Acds.Clear());
            Open("ACD queues");
            Assert.Contains("No ACD queues found.", Screen());
            Assert.Contains("(0 rows)", Screen());
        }

        string Date(string extensionId)
        {
            // Looks up the sample extension by id and converts its online time to local time, as
            // the app displays it.
            DateTime t = Sample.Extensions.First(e => e.Id == extensionId).OnlineTime.ToLocalTime();
            // hh is the 12-hour clock and tt is the AM/PM marker, so 14:05 local time shows as
            // 02:05 PM. Month names and AM/PM text follow the current culture.
            return string.Format("{0:dd MMM yyyy | hh:mm tt}", t);
        }
    }
}
