/*
 * Contact and group tests drive the app through the Phone helper, read its UI dump through Screen,
 * and check the server side by reading the signed-in user's record under a lock on
 * Fixture.Server.Data. Each test starts from OpenContactsAsOwnUser, so changes land on a fresh
 * copy of the user rather than the shared sample. The ServerContacts and ServerGroup helpers
 * depend on the user field that OpenContactsAsOwnUser sets. Each test follows one screen flow: act
 * on the phone, assert the visible text, then assert the stored contacts or groups, so both the UI
 * and the requests that reached the server are covered.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using FenvetorServer;
using Xunit;

namespace Fenvetor.Tests
{
    /// <summary>Contacts and groups. Each test signs in as its own copy of the sample user.</summary>
    public class ContactGroupTests : AppTest
    {
        /// <summary>
        /// OpenContactsAsOwnUser sets this field and ServerContacts and ServerGroup read it, so
        /// those helpers are only valid after the screen has been opened in the same test.
        /// </summary>
        UserRecord user;

        public ContactGroupTests(ServerFixture fixture) : base(fixture) { }

        /// <summary>Adds a fresh copy of user@example.com under a unique e-mail, signs in and opens Contacts and groups.</summary>
        void OpenContactsAsOwnUser(int tab = 0)
        {
            user = OwnUser();
            SignIn(user.LoginEmail);
            Phone.Drawer("Contacts and groups");
            // Tab 0 needs no tap, and any positive index selects that tab; the group tests pass 1
            // for the groups list.
            if (tab > 0) Phone.Tab(tab.ToString());
        }

        /// <summary>
        /// The lock keeps the read from racing the server, which updates the same data. Names are
        /// sorted so assertions compare against a fixed alphabetical list, whatever order the
        /// server stores them in.
        /// </summary>
        string[] ServerContacts() { lock (Fixture.Server.Data) return user.Contacts.Select(c => c.Name).OrderBy(n => n).ToArray(); }

        string[] ServerGroup(string name)
        {
            // Returns one entry per group with the given name, each being the sorted member names
            // joined by commas; a Sales group holding Bob and Alice yields "Alice Adams,Bob
            // Brown". An empty array means no such group exists, and two entries would mean a
            // duplicate, which is what Assert.Empty and Assert.Single check.
            lock (Fixture.Server.Data)
                return user.Groups.Where(g => g.Name == name).Select(g => string.Join(",", g.Contacts.Select(c => c.Name).OrderBy(n => n))).ToArray();
        }

        void Dialog(string message)
        {
            // The message is matched inside quotes, so the dialog text must be exactly that string
            // and not merely contain it. The positive button then confirms a question or dismisses
            // an error.
            Assert.Contains("\"" + message + "\"", Screen());
            Phone.DialogButton("positive");
        }

        [Fact]
        public void ContactsAreListedSearchedAddedEditedDeletedAndSynced()
        {
            // Start runs before the two phone contacts are added and before sign-in, so both exist
            // in the phone's address book when the contacts screen opens.
            Start();
            Phone.AddContact("Pete Phone", "+15559001", "pete@example.com");
            Phone.AddContact("Quinn Cell", "+15559002", "");
            OpenContactsAsOwnUser();
            // Carol's list row shows her number followed by its extension.
            Assert.Contains("\"Carol Clark\" | txtContactNumber TextView \"+15550103 Extension 12\"", Screen());
            Phone.Type("lay_usercontact_dashboard_et_findcontact", "ALI");
            // The upper-case query still matches exactly one sample contact, so the search ignores
            // case.
            Assert.Contains("(1 rows)", Screen());
            // Clearing the search restores the full list, which the row indexes used below depend
            // on.
            Phone.Type("lay_usercontact_dashboard_et_findcontact", "");

            // From phone contacts: Pete is picked (multi-select list), Add.
            Phone.Tap("lay_usercontact_dashboard_btn_createcontact");
            // Row 0 of the phone contact picker is Pete, and only he is picked, so Quinn stays off
            // the server until the sync below.
            Phone.TapRow("contactListView", 0);
            Phone.Tap("txtMenu");
            Assert.Contains("\"Pete Phone\"", Screen());
            // A single contact typed in.
            Phone.Tap("lay_usercontact_dashboard_btn_createcontact");
            Phone.Tab("1");
            Phone.Type("txtName", "Zed");
            Phone.Type("txtDialoutNumber", "+15558888");
            Phone.Tap("btnContactAdd");
            Assert.Contains("toast: \"Participant added.\"", Screen());
            Phone.Tap("backButtonImage");
            // After both adds, the server holds the three sample contacts plus Pete and Zed,
            // sorted by name.
            Assert.Equal(new[] { "Alice Adams", "Bob Brown", "Carol Clark", "Pete Phone", "Zed" }, ServerContacts());

            // Edit Alice (in group Sales): the group is sent again with her new name.
            Phone.TapRow("lay_usercontact_dashboard_lv_usercontact", 0);
            Phone.Type("txtName", "Alice Ames");
            Phone.Tap("txtMenu");
            Assert.Contains("\"Alice Ames\"", Screen());
            Assert.Equal(new[] { "Alice Ames,Bob Brown" }, ServerGroup("Sales"));
            // Delete Bob, after the confirmation: gone from the list, the server and group Sales.
            Phone.TapRow("lay_usercontact_dashboard_lv_usercontact", 1);
            Phone.Tap("btnContactAdd");
            Dialog("Delete this contact?");
            Assert.DoesNotContain("Bob Brown", Screen());
            Assert.Equal(new[] { "Alice Ames" }, ServerGroup("Sales"));

            // Sync merges the phone contacts into the server's; unsync only turns the flag off.
            Phone.Tap("lay_usercontact_dashboard_btn_syncphonbook");
            Dialog("Merge your phone contacts with your server contacts?");
            Assert.Contains("\"Quinn Cell\"", Screen());
            // The merge adds Quinn, while Pete, who is already on the server, is not duplicated,
            // giving five names.
            Assert.Equal(new[] { "Alice Ames", "Carol Clark", "Pete Phone", "Quinn Cell", "Zed" }, ServerContacts());
            Phone.Tap("lay_usercontact_dashboard_btn_syncphonbook");
            Dialog("Stop merging your phone contacts?");
            Assert.Contains("\"Sync phone contacts\"", Screen());
            // Turning sync off leaves all five contacts on the server.
            Assert.Equal(5, ServerContacts().Length);
        }

        [Fact]
        public void ContactChecksRefuseBadInputAndSendNothing()
        {
            OpenContactsAsOwnUser();
            Phone.Tap("lay_usercontact_dashboard_btn_createcontact");
            Phone.Tab("1");
            // With every field empty, the phone number is checked first, then the name, then the
            // e-mail format, then duplicates. Each step below fills in just enough to reach the
            // next check.
            Phone.Tap("btnContactAdd");
            Dialog("Please enter a phone number.");
            Phone.Type("txtDialoutNumber", "+15550101");
            Phone.Tap("btnContactAdd");
            Dialog("Please enter a name.");
            Phone.Type("txtName", "Dup");
            Phone.Type("txtEmail", "dup@");
            Phone.Tap("btnContactAdd");
            Dialog("Please enter a valid e-mail address.");
            // An empty e-mail passes, so the field is optional; the remaining fault is the number,
            // which already belongs to Alice.
            Phone.Type("txtEmail", "");
            Phone.Tap("btnContactAdd");
            Dialog("This number is already in the list.");
            Phone.Tap("backButtonImage");

            // Editing Bob onto Alice's number is a duplicate; his own number is not.
            Phone.TapRow("lay_usercontact_dashboard_lv_usercontact", 1);
            Phone.Type("txtDialoutNumber", "+15550101");
            Phone.Tap("txtMenu");
            Dialog("This number is already in the list.");
            Phone.Type("txtDialoutNumber", "+15550102");
            // A name of a single space is refused like an empty one.
            Phone.Type("txtName", " ");
            Phone.Tap("txtMenu");
            Dialog("Please enter a name.");
            Phone.Tap("backButtonImage");

            // Sync cancelled: nothing changes.
            Phone.Tap("lay_usercontact_dashboard_btn_syncphonbook");
            Phone.DialogButton("negative");
            Assert.Contains("\"Sync phone contacts\"", Screen());
            // None of the refused adds or edits reached the server, so the three sample contacts
            // are unchanged.
            Assert.Equal(new[] { "Alice Adams", "Bob Brown", "Carol Clark" }, ServerContacts());
        }

        [Fact]
        public void UncheckingASyncedPhoneContactDeletesItOnTheServer()
        {
            Start();
            Phone.AddContact("Pete Phone", "+15559001", "");
            OpenContactsAsOwnUser();
            // Sync is turned on first, so the picker opened next shows Pete already checked.
            Phone.Tap("lay_usercontact_dashboard_btn_syncphonbook");
            Phone.DialogButton("positive");
            Phone.Tap("lay_usercontact_dashboard_btn_createcontact");
            Assert.Contains("CheckBox [x] \"Pete Phone\"", Screen());
            // Tapping the checked row unchecks him, and saving with txtMenu removes him from both
            // the list and the server.
            Phone.TapRow("contactListView", 0);
            Phone.Tap("txtMenu");
            Assert.DoesNotContain("Pete Phone", Screen());
            Assert.DoesNotContain("Pete Phone", ServerContacts());
        }

        [Fact]
        public void WithSyncOnAPhoneContactAddedLaterIsMergedAtTheNextStart()
        {
            OpenContactsAsOwnUser();
            Phone.Tap("lay_usercontact_dashboard_btn_syncphonbook");
            Phone.DialogButton("positive");
            // Rita is added to the phone only after sync is on, so only the merge at the next
            // Start can bring her to the server.
            Phone.AddContact("Rita Late", "+15559003", "");
            Start();
            // The app merges and sends on its own sign-in thread, which the phone does not wait for.
            Assert.True(SpinWait.SpinUntil(() => ServerContacts().Contains("Rita Late"), 10000));
            Phone.Drawer("Contacts and groups");
            Assert.Contains("\"Rita Late\"", Screen());
        }

        [Fact]
        public void ServerRefusalIsShownAndTheListsStay()
        {
            OpenContactsAsOwnUser();
            // Expiring the password after sign-in makes the server refuse the later requests while
            // the app still shows the signed-in screens.
            lock (Fixture.Server.Data) user.PasswordExpired = true;
            Phone.Tap("lay_usercontact_dashboard_btn_createcontact");
            Phone.Tab("1");
            Phone.Type("txtName", "Zed");
            Phone.Type("txtDialoutNumber", "+15558888");
            Phone.Tap("btnContactAdd");
            Dialog("Your password has expired. Please change it.");
            Phone.Tap("backButtonImage");
            // The contact list still has the three sample rows after the refused add.
            Assert.Contains("(3 rows)", Screen());
            // A refused sync leaves sync off: the next tap offers to sync again.
            Phone.Tap("lay_usercontact_dashboard_btn_syncphonbook");
            Phone.DialogButton("positive");
            Assert.Contains("toast: \"Could not sync your contacts. Error:LoginPasswordExpired\"", Screen());
            Phone.Tap("lay_usercontact_dashboard_btn_syncphonbook");
            Dialog("Merge your phone contacts with your server contacts?");

            // Tab 1 holds the groups. The group is opened, switched to edit with txtMenu, renamed
            // and saved.
            Phone.Tab("1");
            Phone.TapRow("lay_usergroup_dashboard_grouplistview", 0);
            Phone.Tap("txtMenu");
            Phone.Type("GroupDetailAddEditView_EditTextGroupName", "Renamed");
            Phone.Tap("txtMenu");
            Dialog("Your password has expired. Please change it.");
            // Two Back presses leave the editor and the detail view; the list still shows Sales
            // with its two members.
            Phone.Back();
            Phone.Back();
            Assert.Contains("\"Sales (2)\"", Screen());
            // Exactly one Sales group remains, so the refused rename neither removed the old group
            // nor added a copy.
            Assert.Single(ServerGroup("Sales"));
        }

        [Fact]
        public void GroupsAreListedSearchedShownCreatedEditedAndDeleted()
        {
            OpenContactsAsOwnUser(1);
            // The lower-case query matches only Sales among the sample groups.
            Phone.Type("contact_searchtext", "sal");
            Assert.Contains("(1 rows)", Screen());
            Phone.TapRow("lay_usergroup_dashboard_grouplistview", 0);
            Assert.Contains("groupName TextView \"Sales\"", Screen());
            Assert.Contains("userName TextView \"Bob Brown\"", Screen());

            // Edit: rename, remove Alice, pick Carol from the address book. Sent as delete-old + new.
            Phone.Tap("txtMenu");
            Phone.Type("GroupDetailAddEditView_EditTextGroupName", "Sales team");
            // Row 0 of the member list is Alice, and tapping its deleteButton removes her from the
            // edited group.
            Phone.TapRow("GroupDetailAddEditView_ListviewGroupMembers", 0, "deleteButton");
            Phone.Tap("GroupDetailAddEditView_AdresBook");
            Phone.Type("txtSearch", "carol");
            Phone.TapRow("contactList", 0);
            // Back returns from the address book to the group editor with Carol added, and txtMenu
            // then saves.
            Phone.Back();
            Phone.Tap("txtMenu");
            Assert.Contains("groupName TextView \"Sales team\"", Screen());
            Assert.Contains("\"Carol Clark\"", Screen());
            // The old name is gone and a new group holds Bob and Carol, which shows the edit
            // arrived as a delete plus a new group.
            Assert.Empty(ServerGroup("Sales"));
            Assert.Equal(new[] { "Bob Brown,Carol Clark" }, ServerGroup("Sales team"));
            Phone.Back();

            // Create.
            Phone.Type("contact_searchtext", "");
            Phone.Tap("lay_usergroup_dashboard_btn_creategroup");
            Phone.Type("GroupDetailAddEditView_EditTextGroupName", "Ops");
            Phone.Tap("GroupDetailAddEditView_AdresBook");
            // Row 0 of the unfiltered address book is Alice Adams, who becomes the only member of
            // Ops, shown in the list as "Ops (1)".
            Phone.TapRow("contactList", 0);
            Phone.Back();
            Phone.Tap("txtMenu");
            Assert.Contains("groupName TextView \"Ops (1)\"", Screen());
            Assert.Equal(new[] { "Alice Adams" }, ServerGroup("Ops"));

            // Delete, after the confirmation (the list keeps the server's order: Support, Sales team, Ops).
            Phone.TapRow("lay_usergroup_dashboard_grouplistview", 2);
            Phone.Tap("txtMenu");
            Phone.Tap("GroupDetailAddEditView_Delete");
            Dialog("Delete this group?");
            Assert.Contains("toast: \"The group is deleted.\"", Screen());
            Assert.Empty(ServerGroup("Ops"));
            // Only Support and Sales team remain.
            lock (Fixture.Server.Data) Assert.Equal(2, user.Groups.Count);
        }

        [Fact]
        public void GroupChecksRefuseAGroupWithoutNameOrMembers()
        {
            OpenContactsAsOwnUser(1);
            Phone.Tap("lay_usergroup_dashboard_btn_creategroup");
            // Saving an empty new group shows the name check before the member check.
            Phone.Tap("txtMenu");
            Dialog("Please enter a group name.");
            Phone.Type("GroupDetailAddEditView_EditTextGroupName", "Empty");
            Phone.Tap("txtMenu");
            Dialog("Add at least one contact to the group.");
            // Back leaves the editor without saving, so the list and the server keep the two
            // sample groups.
            Phone.Back();
            Assert.Contains("(2 rows)", Screen());
            lock (Fixture.Server.Data) Assert.Equal(2, user.Groups.Count);
        }
    }
}
