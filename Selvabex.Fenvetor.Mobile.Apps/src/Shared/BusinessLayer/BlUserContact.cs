/*
 * Drives the screens that list, filter, edit, delete and add a user's conference contacts, sitting
 * between the EnUser model, the OsSpecific platform helpers and three view interfaces. Most
 * actions come as a pair. An Ask method validates input, calls EnUser and records the outcome in
 * actionResult and actionMessage. The matching After method reads those fields to show a message
 * or error, close its view and refresh the list through FilterContacts, so each After call has to
 * follow its own Ask. Editing depends on AskToShowEditUserContact storing editingContact before
 * the edit view attaches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.View;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.BusinessLayer
{
    /// <summary>
    /// Holds one user and whichever views the AddView overloads have attached. The list and edit
    /// methods use their view without a null check, so the matching AddView must run first. The
    /// add-view methods do nothing while viewUserContactAdd is null.
    /// </summary>
    public class BlUserContact
    {
        #region Attributes
        EnUser user;

        // Added to store temporaily a user item which is going to be edited
        ConferenceParticipant editingContact;

        /// <summary>
        /// actionResult and actionMessage hold the outcome of the last Ask call and are shared by
        /// all three views. Each After method reads whatever the latest Ask left, so a second Ask
        /// before the After replaces them.
        /// </summary>
        ResponseCode actionResult;
        string actionMessage;
        /// <summary>
        /// List view, set by AddView(IViewUserContactsShow). FilterContacts, the sync methods and
        /// every After method that refilters use it without a null check.
        /// </summary>
        IViewUserContactsShow view;

        IViewUserContactEdit viewEditUserContact;
        IViewUserContactsAdd viewUserContactAdd;

        /// <summary>
        /// Snapshot taken by AsktoLoadPhoneContact. The key is the id from Utility.GetContactId.
        /// The value is the phone contact when it already matches a stored contact and null
        /// otherwise. AskToAddPhoneContacts compares this snapshot with the view's copy to find
        /// what the user toggled.
        /// </summary>
        Dictionary<string, ConferenceParticipant> phoneContactStatus;
        #endregion

        #region Constructor
        public BlUserContact(EnUser user)
        {
            this.user = user;
        }
        #endregion

        #region Add View and Binding

        /// <summary>
        /// Gives the list view a new List built from user.ConfContacts, so sorting or filtering
        /// view.Contacts does not reorder user.ConfContacts itself. Names are compared after
        /// ToUpper, so "bob" sorts before "Carl".
        /// </summary>
        public void AddView(IViewUserContactsShow view)
        {
            this.view = view;
            this.view.PhoneContactSynced = user.SyncMobileContacts;
            view.Contacts = new List<ConferenceParticipant>(user.ConfContacts);
            view.Contacts.Sort(delegate(ConferenceParticipant x, ConferenceParticipant y)
            {
                return x.Name.ToUpper().CompareTo(y.Name.ToUpper());
            });
        }

        public void AfterAddShowUserView()
        {
            view.ReloadView();
        }

        /// <summary>
        /// Rebuilds view.Contacts from user.ConfContacts. A blank or whitespace key restores the
        /// full list. Otherwise only contacts whose name, email, number or extension contain the
        /// key are kept, ignoring case. The result is sorted by name and the view reloaded. Every
        /// successful add, edit, delete and sync calls this so the list reflects the change.
        /// </summary>
        public void FilterContacts()
        {
            if (string.IsNullOrWhiteSpace(view.FilterKey))
            {
                view.Contacts = new List<ConferenceParticipant>(user.ConfContacts);
            }
            else
            {
                string filterKey = view.FilterKey.ToUpper();
                // This branch clears and refills the existing list instead of replacing it, so
                // view.Contacts must already have been set by AddView.
                view.Contacts.Clear();
                foreach (ConferenceParticipant item in user.ConfContacts)
                {
                    if (ContactMatchFilterCriteria(item, filterKey))
                        view.Contacts.Add(item);
                }
            }
            view.Contacts.Sort(delegate(ConferenceParticipant x, ConferenceParticipant y)
            {
                return x.Name.ToUpper().CompareTo(y.Name.ToUpper());
            });
            view.ReloadView();
        }

        /// <summary>
        /// Returns true when any of the four fields is non-null and contains the key once both are
        /// upper-cased. Null fields are skipped rather than compared. For example, key "ann"
        /// becomes "ANN" and matches the name "Joanna" through "JOANNA".
        /// </summary>
        private bool ContactMatchFilterCriteria(ConferenceParticipant contact, string filterKey)
        {
            filterKey = filterKey.ToUpper();
            if (contact.Name != null && contact.Name.ToUpper().Contains(filterKey))
                return true;
            if (contact.Email != null && contact.Email.ToUpper().Contains(filterKey))
                return true;
            if (contact.DialOutNumber != null && contact.DialOutNumber.ToUpper().Contains(filterKey))
                return true;
            if (contact.DialOutExtn != null && contact.DialOutExtn.ToUpper().Contains(filterKey))
                return true;
            return false;
        }

        /// <summary>
        /// Must run before the edit view calls AddView(IViewUserContactEdit), which reads
        /// editingContact. The stored reference is also what AskToUpdateContact and
        /// AskToDeleteSingleContact look for in the contact lists and groups.
        /// </summary>
        public void AskToShowEditUserContact(ConferenceParticipant contact)
        {
            editingContact = contact;
            view.ShowEditContactView(this);
        }

        public void AskToShowAddUserContact()
        {
            view.ShowAddContactView(this);
        }

        public void RequestSyncContact()
        {
            // The full local contact list is sent together with the current groups. Sync is only
            // marked on when the server answers Ok.
            actionResult = user.SetContectsAndGroups(OsSpecific.GetAllContacts(), user.ConfContactGroups);
            if (actionResult == ResponseCode.Ok)
            {
                view.PhoneContactSynced = user.SyncMobileContacts = true;
                actionMessage = OsSpecific.GetString("MSG_CONTACTS_SYNCED");
            }
            else
            {
                // The view flipped its flag on before this call; it goes back off with the user's.
                view.PhoneContactSynced = user.SyncMobileContacts;
                // The failure text is the localized message with the response code name appended,
                // for example the MSG_CONTACTS_SYNCED_NOT text followed by
                // "InvalidDataOrArgument".
                actionMessage = OsSpecific.GetString("MSG_CONTACTS_SYNCED_NOT") + actionResult.ToString();
            }
        }

        /// <summary>
        /// Shows the message in either case. Only on Ok does it reload and refilter, so the list
        /// picks up the contacts after the sync.
        /// </summary>
        public void AfterRequestSyncContact()
        {
            view.ShowMessage(actionMessage);
            if (actionResult == ResponseCode.Ok)
            {
                view.ReloadView();
                FilterContacts();
            }
        }

        /// <summary>
        /// Turns sync off locally only. No request is made and user.ConfContacts is left as it is.
        /// </summary>
        public void UnSyncContact()
        {
            view.PhoneContactSynced = user.SyncMobileContacts = false;
            view.ReloadView();
        }
        #endregion

        #region Edit and Delete contacts

        /// <summary>
        /// Hands the edit view the result of Utility.GetParticipantCopy on editingContact, so
        /// AskToShowEditUserContact must have run first. AskToUpdateContact later compares the
        /// view's Contact against editingContact.
        /// </summary>
        public void AddView(IViewUserContactEdit view)
        {
            viewEditUserContact = view;
            viewEditUserContact.Contact = Utility.GetParticipantCopy(editingContact);
        }

        /// <summary>
        /// Checks the number first, then the name, then the email (only when one is given), then
        /// duplicates. The first failure sets InvalidDataOrArgument and a message and returns with
        /// no server call. When all checks pass, the edited contact goes out as added and
        /// editingContact as removed, together with the groups that held it. On Ok the same swap is
        /// made in the list from OsSpecific.GetAllContacts.
        /// </summary>
        public void AskToUpdateContact()
        {
            if (string.IsNullOrWhiteSpace(viewEditUserContact.Contact.DialOutNumber))
            {
                actionMessage = OsSpecific.GetString("MSG_SPECIFY_PARTI_NUM");
                actionResult = ResponseCode.InvalidDataOrArgument;
                return;
            }
            if (string.IsNullOrWhiteSpace(viewEditUserContact.Contact.Name))
            {
                actionMessage = OsSpecific.GetString("MSG_SPECIFY_PARTI_NAME");
                actionResult = ResponseCode.InvalidDataOrArgument;
                return;
            }
            if (!string.IsNullOrWhiteSpace(viewEditUserContact.Contact.Email) && !Utility.IsValidEmail(viewEditUserContact.Contact.Email))
            {
                actionMessage = OsSpecific.GetString("MSG_SPECIFY_EMAIL");
                actionResult = ResponseCode.InvalidDataOrArgument;
                return;
            }
            // When Utility.GetContactId gives the same id for the edited and the original contact,
            // the lookup is skipped, so a contact is not flagged as clashing with its own stored
            // entry. Only a changed id that matches another stored contact is rejected.
            if (Utility.GetContactId(viewEditUserContact.Contact) != Utility.GetContactId(editingContact) &&
                    Utility.FindContactInContactList(viewEditUserContact.Contact, user.ConfContacts) != null)
            {
                actionMessage = OsSpecific.GetString("MSG_NUM_EXTIST");
                actionResult = ResponseCode.InvalidDataOrArgument;
                return;
            }

            List<ConferenceContactGroup> toUpdate = new List<ConferenceContactGroup>();
            // The changes are made on copies of the groups so that user.ConfContactGroups stays as
            // it was if UpdateUserContacts does not return Ok. Only the groups that held the old
            // contact are sent as toUpdate.
            List<ConferenceContactGroup> groups = GetGroupsCopy(user.ConfContactGroups);
            if (groups != null)
            {
                ConferenceParticipant oldParticipant;
                // Each copied group that holds the old contact has it replaced by a
                // GetParticipantCopy of the edited contact. Groups with null Contacts are passed
                // over.
                foreach (ConferenceContactGroup item in groups)
                {
                    if (item.Contacts != null)
                    {
                        oldParticipant = Utility.FindContactInContactList(editingContact, item.Contacts);
                        if (oldParticipant != null)
                        {
                            item.Contacts.Remove(oldParticipant);
                            item.Contacts.Add(Utility.GetParticipantCopy(viewEditUserContact.Contact));
                            toUpdate.Add(item);
                        }
                    }
                }
            }
                
            List<ConferenceParticipant> added = new List<ConferenceParticipant>();
            added.Add(viewEditUserContact.Contact);

            List<ConferenceParticipant> removed = new List<ConferenceParticipant>();
            removed.Add(editingContact);

            // One call carries both halves of the edit: the new value in added and the old one in
            // removed.
            actionResult = user.UpdateUserContacts(added,removed,toUpdate);
            
            if (actionResult == ResponseCode.Ok)
            {
                actionMessage = OsSpecific.GetString("MSG_CONTACT_UPDATED");
                List<ConferenceParticipant> items = OsSpecific.GetAllContacts();
                // items may be null, and a missing match leaves the list unchanged. Otherwise the
                // old entry is swapped for the edited one and the list is resorted by name.
                if (items != null)
                {
                    ConferenceParticipant itemToRemove = Utility.FindContactInContactList(editingContact, items);
                    if (itemToRemove != null)
                    {
                        items.Remove(itemToRemove);
                        items.Add(Utility.GetParticipantCopy(viewEditUserContact.Contact));
                        items.Sort(delegate(ConferenceParticipant x, ConferenceParticipant y)
                        {
                            return x.Name.ToUpper().CompareTo(y.Name.ToUpper());
                        });
                    }
                }
            }
            else
            {
                // A password-expired response gets its own message. Any other failure appends the
                // code name to the MSG_GROUP_NOT_UPDATED text.
                if (actionResult == ResponseCode.LoginPasswordExpired)
                {
                    actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                }
                else
                    actionMessage = OsSpecific.GetString("MSG_GROUP_NOT_UPDATED") + actionResult;
            }
        }

        /// <summary>
        /// On failure the edit view stays open with the error so the user can correct the fields.
        /// On success editingContact is cleared, the view closes and the main list is refiltered.
        /// </summary>
        public void AfterUpdateContact()
        {
            if (actionResult != ResponseCode.Ok)
            {
                viewEditUserContact.ShowError(actionMessage);
            }
            else
            {
                editingContact = null;
                viewEditUserContact.ShowMessage(actionMessage);
                viewEditUserContact.CloseView();
                FilterContacts();
            }
        }

        /// <summary>
        /// Does nothing unless the edit view is attached and a contact is being edited, and in that
        /// case leaves actionResult from the previous call. The contact is removed from copies of
        /// the groups, and only the copies that held it go with the delete. The added argument is
        /// passed as null.
        /// </summary>
        public void AskToDeleteSingleContact()
        {
            if (viewEditUserContact != null && editingContact != null)
            {
                List<ConferenceParticipant> toDelete = new List<ConferenceParticipant>();
                toDelete.Add(editingContact);
                List<ConferenceContactGroup> toUpdate = GetGroupOfRemovedContact(editingContact, GetGroupsCopy(user.ConfContactGroups));
                
                actionResult = user.UpdateUserContacts(null,toDelete,toUpdate);

                if (actionResult == ResponseCode.Ok)
                {
                    actionMessage = OsSpecific.GetString("MSG_CONTACT_DELETED");

                    List<ConferenceParticipant> items = OsSpecific.GetAllContacts();
                    if (items != null)
                    {
                        ConferenceParticipant itemToRemove = Utility.FindContactInContactList(editingContact, items);
                        if (itemToRemove != null)
                        {
                            items.Remove(itemToRemove);
                            //Checking weather the deleted contact is a phone contact or not
                            //If there is another phone contatct favor of that contact, Add it with ODC list.
                            ConferenceParticipant phoneContest = Utility.FindContactInContactList(editingContact, OsSpecific.GetPhoneContacts());
                            // The list is resorted only in this branch; a plain removal keeps the
                            // existing order.
                            if (phoneContest != null)
                            {
                                items.Add(Utility.GetCopyConferenceParticipant(phoneContest));
                                items.Sort(delegate(ConferenceParticipant x, ConferenceParticipant y)
                                {
                                    return x.Name.ToUpper().CompareTo(y.Name.ToUpper());
                                });
                            }
                        }
                    }
                }
                else
                {
                    if (actionResult == ResponseCode.LoginPasswordExpired)
                    {
                        actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                    }
                    else
                        actionMessage = OsSpecific.GetString("MSG_GROUP_NOT_DELETED") + actionResult;

                }
            }
        }

        /// <summary>
        /// Repeats the guard of AskToDeleteSingleContact, so if that call did nothing this one does
        /// nothing too. On Ok editingContact is cleared, which makes a second call a no-op.
        /// </summary>
        public void AfterDeleteSingleContact()
        {
            if (viewEditUserContact != null && editingContact != null)
            {
                if (actionResult != ResponseCode.Ok)
                {
                    viewEditUserContact.ShowError(actionMessage);
                }
                else
                {
                    editingContact = null;
                    viewEditUserContact.ShowMessage(actionMessage);
                    viewEditUserContact.CloseView();
                    FilterContacts();
                }
            }
        }
        #endregion

        #region Add contact including mobile contact
        /// <summary>
        /// Only stores the view. Phone contacts are loaded separately through
        /// AsktoLoadPhoneContact.
        /// </summary>
        public void AddView(IViewUserContactsAdd view)
        {
            viewUserContactAdd = view;
        }

        /// <summary>
        /// Builds phoneContactStatus with one entry per phone contact. Each value is that contact
        /// when it already exists in user.ConfContacts and null when not. The view gets its own
        /// Dictionary copy to toggle, while the field keeps the starting state. Ids must be unique
        /// among phone contacts, since Dictionary.Add throws ArgumentException on a repeated key.
        /// </summary>
        public void AsktoLoadPhoneContact()
        {
            if (viewUserContactAdd != null)
            {
                phoneContactStatus = new Dictionary<string, ConferenceParticipant>();
                viewUserContactAdd.PhoneContacts = new List<ConferenceParticipant>(OsSpecific.GetPhoneContacts());
                if (viewUserContactAdd.PhoneContacts == null)
                    viewUserContactAdd.PhoneContacts = new List<ConferenceParticipant>();

                foreach (ConferenceParticipant item in viewUserContactAdd.PhoneContacts)
                {
                    if (Utility.FindContactInContactList(item, user.ConfContacts) != null)
                    {
                        phoneContactStatus.Add(Utility.GetContactId(item), item);
                    }
                    else
                        phoneContactStatus.Add(Utility.GetContactId(item), null);
                }
                viewUserContactAdd.PhoneContactStatus = new Dictionary<string, ConferenceParticipant>(phoneContactStatus);
            }
        }

        /// <summary>
        /// Reloads the add view so it shows the lists set by AsktoLoadPhoneContact.
        /// </summary>
        public void AfterLoadPhoneContact()
        {
            if (viewUserContactAdd != null)
            {
                viewUserContactAdd.ReloadView();
            }
        }

        /// <summary>
        /// Validates the number, name and email the same way as an edit. It then rejects a number
        /// and extension pair already among user.ConfContacts. The new contact's Type is Moderator
        /// when isModrator is set and Participant otherwise. On Ok the contact is also appended to
        /// the GetAllContacts list, which is then sorted by name.
        /// </summary>
        public void AskToAddSingleContact(string name, string email, string phone, string extension, bool isModrator)
        {
            if (viewUserContactAdd != null)
            {
                if (string.IsNullOrWhiteSpace(phone))
                {
                    actionMessage = OsSpecific.GetString("MSG_SPECIFY_PARTI_NUM");
                    actionResult = ResponseCode.InvalidDataOrArgument;
                    return;
                }
                if (string.IsNullOrWhiteSpace(name))
                {
                    actionMessage = OsSpecific.GetString("MSG_SPECIFY_PARTI_NAME");
                    actionResult = ResponseCode.InvalidDataOrArgument;
                    return;
                }
                if (!string.IsNullOrWhiteSpace(email) && !Utility.IsValidEmail(email))
                {
                    actionMessage = OsSpecific.GetString("MSG_SPECIFY_EMAIL");
                    actionResult = ResponseCode.InvalidDataOrArgument;
                    return;
                }
                if (Utility.FindContactInContactList(phone, extension, user.ConfContacts) != null)
                {
                    actionMessage = OsSpecific.GetString("MSG_NUM_EXTIST");
                    actionResult = ResponseCode.InvalidDataOrArgument;
                    return;
                }

                ConferenceParticipant newContact = new ConferenceParticipant()
                {
                    Name = name,
                    Email = email,
                    DialOutNumber = phone,
                    DialOutExtn = extension,
                    Type = isModrator ? ConferenceParticipantType.Moderator : ConferenceParticipantType.Participant
                };
                actionResult = user.AddUserContact(newContact);
                switch (actionResult)
                {
                    case ResponseCode.Ok:
                        actionMessage = OsSpecific.GetString("MSG_PARTI_ADDED");
                        OsSpecific.GetAllContacts().Add(newContact);
                        OsSpecific.GetAllContacts().Sort(delegate(ConferenceParticipant x, ConferenceParticipant y)
                        {
                            return x.Name.ToUpper().CompareTo(y.Name.ToUpper());
                        });
                        break;
                    case ResponseCode.LoginPasswordExpired:
                        actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                        break;
                    default:
                        {
                            actionMessage = OsSpecific.GetString("MSG_GROUP_NOT_CREATED") + actionResult;
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// On Ok it tells the view through SingleContactAdded and refilters the main list, which
        /// needs the list view attached as well. On failure only the error is shown.
        /// </summary>
        public void AfterAddSingleContact()
        {
            if (viewUserContactAdd != null)
            {
                if (actionResult == ResponseCode.Ok)
                {
                    viewUserContactAdd.ShowMessage(actionMessage);
                    viewUserContactAdd.SingleContactAdded();
                    FilterContacts();
                }
                else
                {
                    viewUserContactAdd.ShowError(actionMessage);
                }
            }
        }

        /// <summary>
        /// Compares the view's PhoneContactStatus with the snapshot key by key, so
        /// AsktoLoadPhoneContact must have run first. An entry that went from a contact to null
        /// becomes a delete; one that went from null to a contact becomes an add; unchanged entries
        /// are ignored. For example, snapshot {A: contactA, B: null} and view {A: null, B:
        /// contactB} give deleted=[contactA] and added=[contactB].
        /// </summary>
        public void AskToAddPhoneContacts()
        {
            if (viewUserContactAdd != null)
            {
                List<ConferenceParticipant> added = new List<ConferenceParticipant>();
                List<ConferenceParticipant> deleted = new List<ConferenceParticipant>();

                List<ConferenceContactGroup> groups = GetGroupsCopy(user.ConfContactGroups);
                List<ConferenceParticipant> contacts = OsSpecific.GetAllContacts();
                List<ConferenceParticipant> phoneContact = OsSpecific.GetPhoneContacts();

                // Keyed by group name, so a group that loses several contacts is listed once. The
                // same copies in groups are edited on each pass, so that single entry carries
                // every removal.
                Dictionary<string, ConferenceContactGroup> toUpdate = new Dictionary<string, ConferenceContactGroup>();

                foreach (string id in phoneContactStatus.Keys)
                {
                    if (viewUserContactAdd.PhoneContactStatus[id] != phoneContactStatus[id])
                    {
                        if (viewUserContactAdd.PhoneContactStatus[id] == null)
                        { // Delete Contact = old contact
                            deleted.Add(phoneContactStatus[id]);
                            foreach (ConferenceContactGroup item in GetGroupOfRemovedContact(phoneContactStatus[id], groups))
                            {
                                toUpdate[item.Name] = item;
                            }
                        }
                        else // Add Contact = new Contact
                            added.Add(viewUserContactAdd.PhoneContactStatus[id]);
                    }
                }

               actionResult = user.UpdateUserContacts(added, deleted, new List<ConferenceContactGroup>(toUpdate.Values));
               if (actionResult == ResponseCode.Ok)
               {
                   actionMessage = OsSpecific.GetString("MSG_CONTACT_UPDATED");

                   // For each deleted contact, its entry in the GetAllContacts list is replaced by
                   // the matching phone contact. Added contacts are not inserted into that list
                   // here.
                   foreach (ConferenceParticipant item in deleted)
                   {
                       contacts.Remove(Utility.FindContactInContactList(item,contacts));

                       contacts.Add(Utility.GetParticipantCopy(Utility.FindContactInContactList(item, phoneContact)));
                   }
    
                   contacts.Sort(delegate(ConferenceParticipant x, ConferenceParticipant y)
                   {
                       return x.Name.ToUpper().CompareTo(y.Name.ToUpper());
                   });
               }
               else
               {
                   if (actionResult == ResponseCode.LoginPasswordExpired)
                   {
                       actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                   }
                   else
                       actionMessage = OsSpecific.GetString("MSG_CONTACT_UPDATE_ERROR") + actionResult;
               }
            }
        }

        /// <summary>
        /// Closes the add view only on Ok and then refilters the main list. On failure the view
        /// stays open with the error.
        /// </summary>
        public void AfterAddPhoneContacts()
        {
            if (viewUserContactAdd != null)
            {
                if (actionResult != ResponseCode.Ok)
                {
                    viewUserContactAdd.ShowError(actionMessage);
                }
                else
                {
                    viewUserContactAdd.ShowMessage(actionMessage);
                    viewUserContactAdd.CloseView();
                    FilterContacts();
                }
            }
        }

        /// <summary>
        /// A blank key restores all phone contacts. Otherwise it keeps contacts that have both a
        /// name and a number, where the upper-cased name contains the key or the number contains it
        /// as given. For example, "ann" matches "Joanna", and "0100" matches a number ending in
        /// 0100. When a key is given, contacts missing a name or number are always left out.
        /// </summary>
        public void FilterPhoneContact(string key)
        {
            if (viewUserContactAdd != null)
            {
                if (string.IsNullOrWhiteSpace(key))
                {
                    viewUserContactAdd.PhoneContacts = new List<ConferenceParticipant>(OsSpecific.GetPhoneContacts());
                }
                else
                {
                    key = key.ToUpper();
                    viewUserContactAdd.PhoneContacts.Clear();

                    foreach (ConferenceParticipant item in OsSpecific.GetPhoneContacts())
                    {
                        if(!string.IsNullOrEmpty(item.Name)&& !string.IsNullOrEmpty(item.DialOutNumber))
                        {
                            if (item.Name.ToUpper().Contains(key) || item.DialOutNumber.Contains(key))
                                viewUserContactAdd.PhoneContacts.Add(item);
                        }
                    }
                }
                viewUserContactAdd.ReloadView();
            }
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Returns a new list, empty for null input, holding Utility.GetConferenceContactGroupCopy
        /// of each group. Callers remove or swap contacts in these results rather than in
        /// user.ConfContactGroups.
        /// </summary>
        private List<ConferenceContactGroup> GetGroupsCopy(List<ConferenceContactGroup> groups)
        {
            List<ConferenceContactGroup> copy = new List<ConferenceContactGroup>();
            if (groups != null)
            {
                foreach (ConferenceContactGroup item in groups)
                {
                    copy.Add(Utility.GetConferenceContactGroupCopy(item));
                }
            }
            return copy;
        }

        /// <summary>
        /// Returns the list of groups the contact was a member of
        /// </summary>
        private List<ConferenceContactGroup> GetGroupOfRemovedContact(ConferenceParticipant contact, List<ConferenceContactGroup> groups)
        {
            // Removal happens on the groups passed in, which is why callers pass copies from
            // GetGroupsCopy. The result holds only the groups where RemoveContactFromGroup
            // returned true.
            List<ConferenceContactGroup> removedGroups = new List<ConferenceContactGroup>();
            if (groups != null)
            {
                foreach (ConferenceContactGroup item in groups)
                {
                    if (RemoveContactFromGroup(contact,item))
                    {
                        removedGroups.Add(item);
                    }
                }
            }
            return removedGroups;
        }

        /// <summary>
        /// Removes the contact from every group and returns the given groups
        /// </summary>
        private List<ConferenceContactGroup> RemoveContactFromAllGroup(ConferenceParticipant contact, List<ConferenceContactGroup> groups)
        {
            if (groups != null)
            {
                foreach (ConferenceContactGroup item in groups)
                {
                    RemoveContactFromGroup(contact, item);
                }
            }
            return groups;
        }

        /// <summary>
        /// Removes only the first entry that Utility.FindContactInContactList matches. It returns
        /// false when the group has no contact list or no match, and GetGroupOfRemovedContact uses
        /// that result to decide whether to keep the group.
        /// </summary>
        private bool RemoveContactFromGroup(ConferenceParticipant contact, ConferenceContactGroup group)
        {
            bool foundAndRemoved = false;
            if (group.Contacts != null)
            {
                ConferenceParticipant participant = Utility.FindContactInContactList(contact,group.Contacts);
                if (participant != null)
                {
                    group.Contacts.Remove(participant);
                    foundAndRemoved = true;
                }
            }
            return foundAndRemoved;
        }
        #endregion
    }
}
