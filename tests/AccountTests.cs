/*
 * Drives the app through its account flows: sign-in, starting with a saved login, form checks,
 * expired and changed passwords, the first-run contact sync, the participants-only mode, browser
 * links and logout. Each test works on its own phone folder, reads the screen dump and closes
 * dialogs with Expect. Tests that change server data first copy the sample user with OwnUser, so
 * other tests keep seeing the untouched sample. Every read or write of the shared server data
 * locks on Fixture.Server.Data, the same object that OwnUser and Sample lock.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Threading;
using FenvetorServer;
using Xunit;

namespace Fenvetor.Tests
{
    public class AccountTests : AppTest
    {
        public AccountTests(ServerFixture fixture) : base(fixture) { }

        /// <summary>
        /// The login the app saves in the phone's files folder. File.ReadAllText throws if the file
        /// does not exist, so read this only after a sign-in has written it.
        /// </summary>
        string SavedLogin { get { return File.ReadAllText(Path.Combine(DataFolder, "files", "UserData")); } }

        /// <summary>Adds a copy of the sample user under a new e-mail, with the given services.</summary>
        string NewUser(bool conferencing = true, bool pbx = true)
        {
            // The returned e-mail is a fresh GUID address. Both service flags are set on the copy
            // before it joins the server's user list.
            return OwnUser(u => { u.User.ConferencingAllowed = conferencing; u.User.PbxAllowed = pbx; }).LoginEmail;
        }

        UserRecord Record(string email)
        {
            // First throws if no record has this e-mail.
            lock (Fixture.Server.Data) return Fixture.Server.Data.Users.First(u => u.LoginEmail == email);
        }

        [Fact]
        public void SignInOpensTheConferenceListWithItsDrawer()
        {
            SignIn();

            string screen = Screen();
            Assert.Contains("activity: MainDashboard", screen);
            Assert.Contains("Project review", screen);
            Assert.Contains("Participant PIN: 444555#", screen);
            // The saved login holds the e-mail and the password's lowercase hex MD5, computed the
            // same way as on the server.
            Assert.Contains(Email, SavedLogin);
            Assert.Contains(ServerData.Md5(Password), SavedLogin);
            Phone.Drawer("Conferencing");
            Assert.Contains("MenuListHeading TextView \"PBX\"", Screen());
        }

        [Fact]
        public void StartSignsInWithTheSavedLoginToTheFirstScreenOfTheUsersServices()
        {
            string email = null;
            // Each tuple gives a user's services and a text found only on the first screen for
            // that mix: the conference list, then the PBX call logs, then only Change password.
            foreach (var (conferencing, pbx, shown) in new[] { (true, true, "Project review"), (false, true, "\"Call logs\""), (false, false, "\"Change password\"") })
            {
                // From the second pass on, the previous saved login is removed so that SignIn
                // reaches the login screen instead of being signed in automatically.
                if (email != null) File.Delete(Path.Combine(DataFolder, "files", "UserData"));
                SignIn(email = NewUser(conferencing, pbx));
                // A fresh start must sign in on its own with the login saved just before.
                Start();
                Assert.Contains("activity: MainDashboard", Screen());
                Assert.Contains(shown, Screen());
            }
            // After this the saved MD5 no longer matches the server, so the next start must stop
            // on the login screen.
            lock (Fixture.Server.Data) Record(email).PasswordMd5 = ServerData.Md5("Changed1!");
            Start();
            Assert.Contains("activity: MainActivity", Screen());
        }

        [Fact]
        public void SignInChecksTheFormThenShowsTheServersRefusal()
        {
            var calls = new ConcurrentQueue<string>();
            // Each server request is queued here until the finally block unhooks the log.
            Fixture.Server.Log = calls.Enqueue;
            try
            {
                Start();
                foreach (var (id, password, message) in new[] {
                    ("", "x", "Please enter your e-mail address."), ("user", "x", "Wrong e-mail or password."),
                    (Email, "", "Please enter your password."), (Email, "wrong", "Wrong e-mail or password.") })
                {
                    // The three earlier cases must have been refused by the app itself, including
                    // the malformed e-mail "user".
                    if (password == "wrong") Assert.Empty(calls);
                    LogIn(id, password);
                    Expect(message);
                }
                // Only the wrong-password case reached the server.
                Assert.Single(calls);
            }
            finally { Fixture.Server.Log = null; }
            Assert.Contains("activity: MainActivity", Screen());
            // A refused sign-in must not save a login.
            Assert.False(File.Exists(Path.Combine(DataFolder, "files", "UserData")));
        }

        [Fact]
        public void SignInAgainAfterAFailedSettingsLoadListsEachConferenceOnce()
        {
            // This null is set after the XML copy and FillDefaults only runs at load, so the
            // server has no settings for this user and the settings load fails.
            var own = OwnUser(u => u.ConferenceSettings = null);
            Start();
            LogIn(own.LoginEmail, Password);
            Expect("Could not load your conference settings. Error:");
            lock (Fixture.Server.Data) own.ConferenceSettings = new Selvabex.Fenvetor.PublicApi.Contracts.v11.ConferenceSettings();
            LogIn(own.LoginEmail, Password);
            if (Screen().Contains("SyncContact")) Phone.Tap("btnSkip");
            // Four rows are expected, each conference once, even though a first sign-in had
            // already started loading before it failed.
            Assert.Contains("ListView (4 rows)", Screen());
        }

        [Fact]
        public void ExpiredPasswordShowsItsMessageThenOnlyChangePasswordWhichRenewsIt()
        {
            string email = NewUser();
            lock (Fixture.Server.Data) Record(email).PasswordExpired = true;
            SignIn(email);
            Expect("Your password has expired. Please change it.");
            // Going back from the expired-password dialog leaves only the User menu, with no
            // Conferencing or PBX section.
            Phone.Tap("backButtonImage");
            string screen = Screen();
            Assert.Contains("txtTitle TextView \"Change password\"", screen);
            Assert.Contains("MenuListHeading TextView \"User\"", screen);
            Assert.DoesNotContain("MenuListHeading TextView \"Conferencing\"", screen);
            Assert.DoesNotContain("MenuListHeading TextView \"PBX\"", screen);
            Phone.Tap("backButtonImage");
            ChangePassword(Password, "NewPass1!", "NewPass1!");
            Expect("Your password is changed. Please log in again.");
            // A successful change also clears the expired flag on the server.
            Assert.False(Record(email).PasswordExpired);
            Assert.Equal(ServerData.Md5("NewPass1!"), Record(email).PasswordMd5);
        }

        [Fact]
        public void FirstSignInAfterInstallOffersTheContactSyncOnce()
        {
            string email = NewUser();
            Start();
            Phone.AddContact("Carol Phone", "+15550999", "carol@example.com");
            LogIn(email, Password);
            Assert.Contains("activity: SyncContact", Screen());
            Phone.Tap("btnYes");
            Assert.Contains("activity: MainDashboard", Screen());
            // The sync upload continues after the dashboard opens, so this polls for up to 100 ×
            // 100 ms, about ten seconds.
            for (int i = 0; i < 100 && !Record(email).Contacts.Any(c => c.Name == "Carol Phone"); i++) Thread.Sleep(100);
            // The server contacts must keep the sample's contact as well as gaining the phone's.
            Assert.All(new[] { "Alice Adams", "Carol Phone" }, n => Assert.Contains(Record(email).Contacts, c => c.Name == n));

            Phone.Drawer("User");
            Phone.Drawer("Logout");
            // Signing in again must go straight to the dashboard, without offering the sync a
            // second time.
            LogIn(email, Password);
            Assert.Contains("activity: MainDashboard", Screen());
        }

        [Fact]
        public void ForParticipantsEntersWithoutTheServer()
        {
            var calls = new ConcurrentQueue<string>();
            Start();
            // Hooked after Start, so only requests made in participants mode are counted.
            Fixture.Server.Log = calls.Enqueue;
            try
            {
                Phone.Tap("btn_forparticipants");
                Assert.Contains("txtTitle TextView \"Upcoming events\"", Screen());
                Phone.Tap("backButtonImage");
                string screen = Screen();
                Assert.Contains("ListView (3 rows)", screen);
                Assert.Contains("[2] MenuListImage ImageView | MenuListHeading TextView \"Exit\"", screen);
                Phone.Drawer("Audio profiles");
                Assert.Contains("txtTitle TextView \"Audio profiles\"", Screen());
                Phone.Drawer("Exit");
                Assert.Contains("activity: MainActivity", Screen());
            }
            finally { Fixture.Server.Log = null; }
            Assert.Empty(calls);
            // Participants mode leaves this file in the phone's files folder.
            Assert.True(File.Exists(Path.Combine(DataFolder, "files", "Anonymous")));
        }

        [Fact]
        public void ForgotPasswordAndTheLogoOpenTheBrowser()
        {
            Start();
            Phone.Tap("txtForgotPwd");
            Assert.Contains("intent: Intent { act=android.intent.action.VIEW dat=https://conferencing.operator.example/ResetPassword }", Screen());
            Phone.Tap("imgLogoImage");
            Assert.Contains("intent: Intent { act=android.intent.action.VIEW dat=http://www.operator.example }", Screen());
        }

        void OpenChangePassword()
        {
            Phone.Drawer("User");
            Phone.Drawer("Change password");
        }

        /// <summary>
        /// Fills the three password fields of the open change form and taps Done.
        /// </summary>
        void ChangePassword(string old, string password, string confirm)
        {
            Phone.Type("lay_user_change_password_et_oldpassword", old);
            Phone.Type("lay_user_change_password_et_newpassword", password);
            Phone.Type("lay_user_change_password_et_confirmpassword", confirm);
            Phone.Tap("lay_user_change_password_btn_done");
        }

        [Fact]
        public void ChangePasswordChangesItOnTheServerAndSignsOut()
        {
            string email = NewUser();
            SignIn(email);
            OpenChangePassword();
            ChangePassword(Password, "NewPass1!", "NewPass1!");
            Expect("Your password is changed. Please log in again.");
            Assert.Contains("activity: MainActivity", Screen());
            Assert.Equal(ServerData.Md5("NewPass1!"), Record(email).PasswordMd5);

            // The old default password must now be refused.
            SignIn(email);
            Expect("Wrong e-mail or password.");
            LogIn(email, "NewPass1!");
            Assert.Contains("activity: MainDashboard", Screen());
        }

        [Fact]
        public void ChangePasswordKeepsTheCodesRules()
        {
            SignIn();
            OpenChangePassword();
            // Each case breaks one rule, in the order the app checks them, and names the dialog it
            // must show.
            foreach (var (old, password, confirm, message) in new[] {
                ("", "NewPass1!", "NewPass1!", "Please enter your old password."),
                (Password, " ", "NewPass1!", "Please enter a new password."),
                (Password, "NewPass1!", "", "Please confirm the new password."),
                ("wrongold", "NewPass1!", "NewPass1!", "The old password is wrong."),
                (Password, "NewPass1!", "NewPass2!", "The new passwords do not match."),
                (Password, "Np1!", "Np1!", "The password must have at least 8 characters."),
                (Password, "NewPass1<", "NewPass1<", "The password cannot contain < or >."),
                (Password, "newpass1!", "newpass1!", "Use upper and lower case letters, a digit and a special character.") })
            {
                ChangePassword(old, password, confirm);
                Expect(message);
            }
            // No refused attempt may have reached or changed the stored password, and the form
            // stays open after each dialog.
            Assert.Equal(ServerData.Md5(Password), Record(Email).PasswordMd5);
            Assert.Contains("txtTitle TextView \"Change password\"", Screen());
        }

        [Fact]
        public void LogoutClearsTheSavedLoginAndShowsTheLoginScreen()
        {
            SignIn();
            Phone.Drawer("User");
            Phone.Drawer("Logout");
            Assert.Contains("activity: MainActivity", Screen());
            // Logout rewrites the saved login without the e-mail, so the next start stays on the
            // login screen.
            Assert.DoesNotContain(Email, SavedLogin);
            Start();
            Assert.Contains("activity: MainActivity", Screen());
        }
    }
}
