/*
 * Acts as the presenter for a user's conference contact groups across four views: the group
 * dashboard, a group detail view, an add/edit form and a device address-book picker. Each view
 * registers itself through an Add method. editingUserGroup carries the selected group from one
 * view's request to the next view's registration. The add/edit form works on a new group object,
 * so the original is handed over only when EditGroup calls the server. Group saves and deletes run
 * in two calls: the action method records actionResult and actionMessage, then the matching After
 * method shows the outcome, closes the form and refreshes the dashboard.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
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
    public class BlUserContactsGroups : IBlAdderssBook
    {
        /// <summary>
        /// The source of truth for the user's groups and contacts, and the object that makes the
        /// add, update and delete group calls.
        /// </summary>
        private EnUser user;
        private IViewUserContactsGroupsDashboard dashboardView;
        /// <summary>
        /// The message and code from the last validation or server action, kept between an action
        /// method and its After method.
        /// </summary>
        private string actionMessage = string.Empty;
        private ResponseCode actionResult;
        /// <summary>
        /// Hand-off slot between views. Set by AskToShowGroupDetail and AskToShowEditGroup, cleared
        /// by AddUserConferenceGroupDetailView and AskToShowAddGroup. It is also the "before" group
        /// that EditGroup passes and the group DeleteGroup deletes.
        /// </summary>
        private ConferenceContactGroup editingUserGroup;
        /// <summary>
        /// Stored upper-cased so that AfterAction can reapply the user's current filter after a
        /// successful change.
        /// </summary>
        private string groupDashboardFilterKey = string.Empty;
        private IViewUserConferenceGroupDetail GroupDetailView;
        private IViewUserConferenceGroupAddEdit GroupAddEditView;
        /// <summary>
        /// The device contacts loaded by LoadAddressBook. It must be filled before
        /// AfterLoadAddressBook, AskToFilter or CloseIViewAddressBook run.
        /// </summary>
        List<ConferenceParticipant> AddressBookUser;
        IViewAddresBook AddressBookView;
        public BlUserContactsGroups(EnUser user)
        {
            this.user = user;
        }

        public void AddContactsGroupsDashboardView(IViewUserContactsGroupsDashboard iViewUserContactsGroupsDashboard)
        {
            dashboardView = iViewUserContactsGroupsDashboard;
            // A copy of the list, so sorting or filtering the view's list never reorders or
            // shrinks user.ConfContactGroups.
            dashboardView.UserGroups = new List<ConferenceContactGroup>(user.ConfContactGroups);
            dashboardView.UserGroups.Sort(CompareGroups);
        }
        /// <summary>
        /// Compares names case-insensitively, so "alpha" sorts before "Beta". If either name is
        /// null or empty, the pair counts as equal.
        /// </summary>
        private int CompareGroups(ConferenceContactGroup group1, ConferenceContactGroup group2)
        {
            if (!string.IsNullOrEmpty(group1.Name) && !string.IsNullOrEmpty(group2.Name))
            {
                return group1.Name.ToLower().CompareTo(group2.Name.ToLower());
            }
            else
            {
                return 0;
            }
        }

        public void FiterGroupDashboard(string filterKey)
        {
            if (dashboardView != null)
            {
                // A null filterKey throws here. An empty key restores the full unsorted list,
                // since this path does not call Sort.
                groupDashboardFilterKey = filterKey.ToUpper();
                if (string.IsNullOrEmpty(groupDashboardFilterKey))
                {
                    dashboardView.UserGroups = new List<ConferenceContactGroup>(user.ConfContactGroups);
                }
                else
                {
                    dashboardView.UserGroups = new List<ConferenceContactGroup>();
                    foreach (ConferenceContactGroup group in user.ConfContactGroups)
                    {
                        // Matching is a case-insensitive substring test, so the key "team" matches
                        // "Sales Team".
                        if (group.Name.ToUpper().Contains(groupDashboardFilterKey))
                        {
                            dashboardView.UserGroups.Add(group);
                        }
                    }
                }
                dashboardView.ReloadGroups();
            }
        }
        public void AskToShowGroupDetail(ConferenceContactGroup userGroup)
        {
            // Must be set before the detail view registers, because
            // AddUserConferenceGroupDetailView reads it.
            editingUserGroup = userGroup;
            dashboardView.ShowUserConferenceGroupDetailView(this);
        }

        public void AddUserConferenceGroupDetailView(IViewUserConferenceGroupDetail iViewUserConferenceGroupDetail)
        {
            this.GroupDetailView = iViewUserConferenceGroupDetail;
            GroupDetailView.UserGroup = editingUserGroup;
            // Cleared after the hand-off, so a later AddGroupAddEditView without
            // AskToShowEditGroup starts an empty group.
            editingUserGroup = null;
        }

        public void AskToShowAddGroup()
        {
            // Cleared so that AddGroupAddEditView builds an empty group instead of copying a
            // previous selection.
            editingUserGroup = null;
            dashboardView.ShowUserConferenceGroupAddView(this);
        }
        public void AskToShowEditGroup(ConferenceContactGroup userGroup)
        {
            editingUserGroup = userGroup;
            // Requires a registered GroupDetailView. The group is kept here for
            // AddGroupAddEditView and later as the original passed to UpdateUserContactGroup.
            GroupDetailView.ShowEditGroup(this);
        }


        public void AddGroupAddEditView(IViewUserConferenceGroupAddEdit iViewUserConferenceGroupAddEdit)
        {
            this.GroupAddEditView = iViewUserConferenceGroupAddEdit;
            // The form always gets a new group. In edit mode only the name and a copy of the
            // contacts list are taken, so adding or removing form contacts does not change
            // editingUserGroup.Contacts. The participant objects themselves are shared.
            GroupAddEditView.UserGroup = new ConferenceContactGroup();
            if (editingUserGroup != null)
            {
                if (editingUserGroup.Contacts != null)
                {
                    GroupAddEditView.UserGroup.Contacts = new List<ConferenceParticipant>(editingUserGroup.Contacts);
                }
                else
                {
                    GroupAddEditView.UserGroup.Contacts = new List<ConferenceParticipant>();
                }
                GroupAddEditView.UserGroup.Name = editingUserGroup.Name;
            }
            else
            {
                GroupAddEditView.UserGroup.Contacts = new List<ConferenceParticipant>();
            }

        }

        /// <summary>
        /// Name and number are required and email is optional, but if given it must be valid. The
        /// number is converted with GetSelvabexPhoneNumber for this user before it is stored as
        /// DialOutNumber.
        /// </summary>
        public bool AddGroupContacts(string name, string number, string email)
        {
            if (string.IsNullOrEmpty(name) || string.IsNullOrWhiteSpace(name))
            {
                GroupAddEditView.ShowError(OsSpecific.GetString("MSG_SPECIFY_PARTI_NAME"));
                return false;
            }
            if (string.IsNullOrEmpty(number) || string.IsNullOrWhiteSpace(number))
            {
                GroupAddEditView.ShowError(OsSpecific.GetString("MSG_SPECIFY_PARTI_NUM"));
                return false;
            }
            // The email is optional: null, empty or whitespace skips the format check, and the
            // value is stored as given.
            if (!string.IsNullOrWhiteSpace(email) && !Utility.IsValidEmail(email))
            {
                GroupAddEditView.ShowError(OsSpecific.GetString("MSG_SPECIFY_EMAIL"));
                return false;
            }
            ConferenceParticipant contact = new ConferenceParticipant();
            contact.Name = name;
            contact.Email = email;
            // New contacts entered here are always plain participants.
            contact.Type = ConferenceParticipantType.Participant;
            contact.DialOutNumber = Utility.GetSelvabexPhoneNumber(number, user);
            GroupAddEditView.UserGroup.Contacts.Add(contact);
            GroupAddEditView.ReloadGroupContacts();
            return true;
        }
        public bool DeleteGroupContacts(ConferenceParticipant contact)
        {
            // Remove returns false when the contact is not in the working list. In that case the
            // form is not reloaded and the caller gets false.
            if (GroupAddEditView.UserGroup.Contacts.Remove(contact))
            {
                GroupAddEditView.ReloadGroupContacts();
                return true;
            }
            return false;
        }
        /// <summary>
        /// Records the failure in actionMessage and actionResult instead of showing it, so the
        /// After method reports it like a server error. On success it leaves both fields untouched
        /// for the server call to set.
        /// </summary>
        private bool ValidateGroup()
        {
            if (GroupAddEditView.UserGroup == null || string.IsNullOrWhiteSpace(GroupAddEditView.UserGroup.Name))
            {
                actionMessage = OsSpecific.GetString("MSG_SPECIFY_GROUP_NAME");
                actionResult = ResponseCode.InvalidDataOrArgument;
                return false;
            }
            if (GroupAddEditView.UserGroup.Contacts == null || GroupAddEditView.UserGroup.Contacts.Count == 0)
            {
                actionMessage = OsSpecific.GetString("MSG_INVALID_LESS_GROUP_CONTACT");
                actionResult = ResponseCode.InvalidDataOrArgument;
                return false;
            }
            return true;
        }
        /// <summary>
        /// Reports whatever the last action recorded. On Ok it shows the message, closes the form
        /// and reruns the stored filter to refresh the dashboard; any other code keeps the form
        /// open with the error.
        /// </summary>
        private void AfterAction()
        {
            if (actionResult == ResponseCode.Ok)
            {
                GroupAddEditView.ShowMessage(actionMessage);
                GroupAddEditView.CloseView();
                FiterGroupDashboard(groupDashboardFilterKey);
            }
            else
            {
                GroupAddEditView.ShowError(actionMessage);
            }
        }
        /// <summary>
        /// Always returns false; the outcome is read from actionResult in AfterAddGroup. Failed
        /// validation makes no server call and leaves actionResult set to InvalidDataOrArgument.
        /// </summary>
        public bool AddGroup()
        {
            if (ValidateGroup())
            {
                // Any group contact whose GetContactId is not already in user.ConfContacts is
                // added there. This happens before the server call, so the additions remain even
                // if the call fails.
                foreach (ConferenceParticipant contact in GroupAddEditView.UserGroup.Contacts)
                {
                    ConferenceParticipant contactFound = user.ConfContacts.Find(delegate(ConferenceParticipant cont) { return Utility.GetContactId(cont) == Utility.GetContactId(contact); });
                    if (contactFound == null)
                    {
                        user.ConfContacts.Add(contact);
                    }
                }
                // The working copy from the form is sent as the new group.
                actionResult = user.AddUserContactGroup(GroupAddEditView.UserGroup);
                switch (actionResult)
                {
                    case ResponseCode.Ok:
                        actionMessage = OsSpecific.GetString("MSG_GROUP_CREATED");
                        break;
                    case ResponseCode.AuthenticationError:
                        actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
                        break;
                    case ResponseCode.LoginPasswordExpired:
                        actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                        break;
                    default:
                        // Codes without their own message get the code's enum name appended to a
                        // generic failure text.
                        actionMessage = OsSpecific.GetString("MSG_GROUP_NOT_CREATED") + actionResult.ToString();
                        break;
                }
            }
            return false;
        }
        public void AfterAddGroup()
        {
            AfterAction();
        }
        public bool EditGroup()
        {
            if (ValidateGroup())
            {
                foreach (ConferenceParticipant contact in GroupAddEditView.UserGroup.Contacts)
                {
                    ConferenceParticipant contactFound = user.ConfContacts.Find(delegate(ConferenceParticipant cont) { return Utility.GetContactId(cont) == Utility.GetContactId(contact); });
                    if (contactFound == null)
                    {
                        user.ConfContacts.Add(contact);
                    }
                }
                // The stored selection is sent as the old group and the form's copy as the new
                // one. editingUserGroup must still hold the group chosen by AskToShowEditGroup.
                actionResult = user.UpdateUserContactGroup(editingUserGroup, GroupAddEditView.UserGroup);
                switch (actionResult)
                {
                    case ResponseCode.Ok:
                        // The detail view switches to the saved copy so it shows the updated name
                        // and contacts.
                        GroupDetailView.UserGroup = GroupAddEditView.UserGroup;
                        actionMessage = OsSpecific.GetString("MSG_GROUP_UPDATED");
                        break;
                    case ResponseCode.AuthenticationError:
                        actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
                        break;
                    case ResponseCode.LoginPasswordExpired:
                        actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                        break;
                    default:
                        actionMessage = OsSpecific.GetString("MSG_GROUP_NOT_UPDATED") + actionResult.ToString();
                        break;
                }
            }
            return false;

        }
        public void AfterEditGroup()
        {
            AfterAction();
        }

        public bool DeleteGroup()
        {
            // With no selected group nothing is sent, and actionResult and actionMessage keep
            // whatever the previous action set.
            if (editingUserGroup != null)
            {
                actionResult = user.DeleteUserContactGroup(editingUserGroup);
                switch (actionResult)
                {
                    case ResponseCode.Ok:
                        actionMessage = OsSpecific.GetString("MSG_GROUP_DELETED");
                        break;
                    case ResponseCode.AuthenticationError:
                        actionMessage = OsSpecific.GetString("MSG_AUTH_ERROR");
                        break;
                    case ResponseCode.LoginPasswordExpired:
                        actionMessage = OsSpecific.GetString("MSG_PASSWORD_EXPIRE");
                        break;
                    default:
                        actionMessage = OsSpecific.GetString("MSG_GROUP_NOT_DELETED") + actionResult.ToString();
                        break;
                }
            }
            return false;
        }
        public void AfterDeleteGroup()
        {
            AfterAction();
        }

        public void AskToShowAddressBookView()
        {
            if (GroupAddEditView != null)
            {
                GroupAddEditView.ShowAddressBookView(this);
            }
        }
        public void AddIViewAddressBook(IViewAddresBook view)
        {
            this.AddressBookView = view;
        }

        /// <summary>
        /// Must run before AfterLoadAddressBook, which reads AddressBookUser.
        /// </summary>
        public void LoadAddressBook()
        {
            AddressBookUser = OsSpecific.GetAllContacts();
        }
        /// <summary>
        /// Builds NumberStatus as a map from every address-book number to whether that number is
        /// already in the working group. For example, numbers A, B, A with B in the group give {A:
        /// false, B: true}. A repeated number does not throw because Add is guarded by ContainsKey.
        /// </summary>
        public void AfterLoadAddressBook()
        {
            bool found = false;
            AddressBookView.NumberStatus = new Dictionary<string, bool>();
            foreach (ConferenceParticipant conParticipant in AddressBookUser)
            {
                foreach (ConferenceParticipant participant in GroupAddEditView.UserGroup.Contacts)
                {
                    // Reset for each group contact, so found ends true only when the break was
                    // taken on a match.
                    found = false;
                    if (conParticipant.DialOutNumber == participant.DialOutNumber)
                    {
                        found = true;
                        AddressBookView.NumberStatus[conParticipant.DialOutNumber] = true;
                        break;
                    }
                }
                if (!found && !AddressBookView.NumberStatus.ContainsKey(conParticipant.DialOutNumber))
                {
                    AddressBookView.NumberStatus.Add(conParticipant.DialOutNumber, false);
                }
            }
        }
        /// <summary>
        /// Only numbers already in NumberStatus can be toggled. An unknown number returns false and
        /// is never added.
        /// </summary>
        public bool AddContects(string number, bool status)
        {
            if (AddressBookView != null)
            {
                if (AddressBookView.NumberStatus.ContainsKey(number))
                {
                    AddressBookView.NumberStatus[number] = status;
                    return true;
                }
                return false;
            }
            return false;
        }
        public void AskToFilter(string key)
        {
            if (AddressBookView != null)
            {
                // A blank key shows the full address book. Otherwise an item is kept when its name
                // or number contains the key, ignoring case.
                if (string.IsNullOrWhiteSpace(key) || string.IsNullOrEmpty(key))
                {
                    AddressBookView.RefershData(AddressBookUser);
                }
                else
                {
                    List<ConferenceParticipant> data = new List<ConferenceParticipant>();
                    foreach (ConferenceParticipant item in AddressBookUser)
                    {
                        if (item.Name.ToUpper().Contains(key.ToUpper()) || item.DialOutNumber.ToUpper().Contains(key.ToUpper()))
                        {
                            data.Add(item);
                        }
                    }
                    AddressBookView.RefershData(data);
                }
            }
        }

        /// <summary>
        /// Applies the picker's selections to the working group. A true number not yet in the group
        /// adds a field-by-field copy of the first address-book contact with that number, so the
        /// group does not share that object. A false number removes the first group contact with
        /// it. Contacts whose numbers are not in NumberStatus are left alone.
        /// </summary>
        public void CloseIViewAddressBook()
        {
            if (AddressBookView != null)
            {
                bool found = false;
                foreach (string number in AddressBookView.NumberStatus.Keys)
                {
                    if (AddressBookView.NumberStatus[number])
                    {
                        found = false;
                        foreach (ConferenceParticipant participant in GroupAddEditView.UserGroup.Contacts)
                        {
                            if (participant.DialOutNumber == number)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (!found)
                        {
                            foreach (ConferenceParticipant participant in AddressBookUser)
                            {
                                if (participant.DialOutNumber == number)
                                {
                                    ConferenceParticipant newUserContact = new ConferenceParticipant();
                                    newUserContact.Address = participant.Address;
                                    newUserContact.City = participant.City;
                                    newUserContact.Country = participant.Country;
                                    newUserContact.Custom1 = participant.Custom1;
                                    newUserContact.Custom2 = participant.Custom2;
                                    newUserContact.Department = participant.Department;
                                    newUserContact.DialOutExtn = participant.DialOutExtn;
                                    newUserContact.DialOutNumber = participant.DialOutNumber;
                                    newUserContact.Email = participant.Email;
                                    newUserContact.EmployeeId = participant.EmployeeId;
                                    newUserContact.Fax = participant.Fax;
                                    newUserContact.Name = participant.Name;
                                    newUserContact.Organization = participant.Organization;
                                    newUserContact.Phone = participant.Phone;
                                    newUserContact.PhoneExtn = participant.PhoneExtn;
                                    newUserContact.StateCounty = participant.StateCounty;
                                    newUserContact.Type = participant.Type;
                                    GroupAddEditView.UserGroup.Contacts.Add(newUserContact);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (ConferenceParticipant participant in GroupAddEditView.UserGroup.Contacts)
                        {
                            if (participant.DialOutNumber == number)
                            {
                                // The break right after Remove stops iterating the list just
                                // changed. It also means only one contact per number is removed.
                                GroupAddEditView.UserGroup.Contacts.Remove(participant);
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
}
