/*
 * Keeps the signed-in user's profile together with local copies of that user's scheduled
 * conferences, saved contacts, contact groups and conference settings, and turns each user action
 * into a request sent through DAL. Login or LoadUser fills the inherited User fields through
 * CopyUser and sets the private password field, which some later calls pass to DAL along with
 * Email. LoadConferenceSettings, LoadUpCommingConference and LoadContactsGroups fill the caches
 * that the edit methods later change. Those edit methods change the local copy only after the
 * server answers Ok. A null reply from DAL is reported as ResponseCode.NoResponse, and the log
 * queries turn server times into local times before sorting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Response;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Request;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.Mobile.Apps.Shared.DataAcessLayer;
using Selvabex.Fenvetor.PublicApi.Contracts;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Entity
{
    /// <summary>
    /// Extends the contract User type, so the profile fields that CopyUser assigns are the
    /// inherited ones; the members below add the cached lists, the settings and the credential
    /// value that later requests need.
    /// </summary>
    public class EnUser : User
    {
        /// <summary>
        /// Holds the Utility.GetMd5Hash result stored by Login, or the value DAL.IsAuthenticated
        /// writes through its out argument in LoadUser. SyncMobileContacts, LoadUpCommingConference
        /// and LoadConferenceSettings pass it to DAL together with Email, and Logout resets it to
        /// String.Empty.
        /// </summary>
        private string password;

        /// <summary>
        /// Represents the contacts which user is saving with the service.
        /// </summary>
        private List<ConferenceParticipant> confContacts;

        /// <summary>
        /// Represents the group of contacts user has created with the service.
        /// </summary>
        private List<ConferenceContactGroup> confContactGroups;

        /// <summary>
        /// Taken by the ConfContacts and ConfContactGroups getters and by LoadContactsGroups, which
        /// holds it for its whole fetch, so a getter called during a load waits and then sees the
        /// new lists. The lock covers only reading the list reference, not what the caller does
        /// with the list afterwards.
        /// </summary>
        private Object lockObj = new Object();

        /// <summary>
        /// Shows the scheduled conferences
        /// </summary>
        public List<EnConference> Conferences { get; set; }
        
        /// <summary>
        /// Represents the settings which are assigned to user from the backend.
        /// </summary>
        public ConferenceSettings ConferenceConfiguration;

        /// <summary>
        /// Filled by LoadConferenceSettings, which puts an empty UserMailSettings here when the
        /// server sends none. SetPreference replaces it after an Ok reply with the object it sent.
        /// </summary>
        public UserMailSettings MailSettings;

        /// <summary>
        /// Read-only view of the stored credential value. There is no setter, so only LoadUser,
        /// Login, CopyUser and Logout change the backing field.
        /// </summary>
        public String Password
        {
            get { return password; }
        }

        private bool isAnonymous = false;
        /// <summary>
        /// Every assignment of true calls DAL.LoadAnonymousUserDb, even when the flag was already
        /// true. Assigning false only clears the flag and makes no DAL call.
        /// </summary>
        public bool IsAnonymous
        {
            get { return isAnonymous; }
            set
            {
                isAnonymous = value;
                if (value == true)
                {
                    DAL.LoadAnonymousUserDb();
                }
            }
        }
        /// <summary>
        /// Hands out the cached list itself, so callers share it with this object and can change
        /// it. It is null until LoadContactsGroups or SetContectsAndGroups has run, and
        /// AddUserContact and UpdateUserContacts add to the backing field directly, so one of those
        /// two must run first.
        /// </summary>
        public List<ConferenceParticipant> ConfContacts
        {
            get
            {
                lock (lockObj)
                {
                    return confContacts;
                }
            }
            set { confContacts = value; }
        }
        /// <summary>
        /// Works the same way as ConfContacts, for groups. AddUserContactGroup, UpdateUserContacts,
        /// UpdateUserContactGroup and DeleteUserContactGroup edit the backing field directly, so it
        /// must already have been set by LoadContactsGroups or SetContectsAndGroups.
        /// </summary>
        public List<ConferenceContactGroup> ConfContactGroups
        {
            get
            {
                lock (lockObj)
                {
                    return confContactGroups;
                }
            }
            set { confContactGroups = value; }
        }

        /// <summary>
        /// Nothing is cached in this object: each read asks DAL, using Email and the stored
        /// password. A write first reads the current value and calls
        /// DAL.UpdateUserSyncMobileContacts only when it differs, so writing the value that is
        /// already stored costs one read and no update.
        /// </summary>
        public bool SyncMobileContacts
        {
            get { return DAL.GetUserSyncMobileContacts(this.Email, password); }
            set
            {
                if (DAL.GetUserSyncMobileContacts(this.Email, password) != value)
                {
                    DAL.UpdateUserSyncMobileContacts(this.Email, password, value);
                }
            }
        }

        /// <summary>
        /// Set only by LoadConferenceSettings on an Ok reply, from result.ConferenceRoomSize; it is
        /// 0 until then.
        /// </summary>
        public int ConfRoomSize; //Setting

        /// <summary>
        /// Constructor of this class.
        /// </summary>
        public EnUser()
        {
            // Conferences starts as an empty list, so LoadUpCommingConference, ScheduleConference
            // and SortedPosition can use it before any load. The contact lists,
            // ConferenceConfiguration and MailSettings stay null.
            Conferences = new List<EnConference>();
        }

        /// <summary>
        /// Loads user information from the database, if it is available
        /// </summary>
        /// <returns>Returns true if user information is available in local database otherwise returns false.</returns>
        public bool LoadUser()
        {
            // The out argument writes the password field directly, so on a normal return the field
            // is set even when no user comes back. When a user is returned, CopyUser copies its
            // fields and assigns the same value to password again.
            User userInDb = DAL.IsAuthenticated(out password, this);
            if (userInDb != null)
            {
                this.CopyUser(userInDb, password);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Logins the user into service on the basis of userId and password.
        /// </summary>
        /// <param name="userId">Represents the userId of the user.</param>
        /// <param name="password">Represents the password of the user.</param>
        public ResponseCode Login(string userId, string password)
        {
            // The parameter is replaced by the Utility.GetMd5Hash result, so that value, not the
            // typed text, goes to DAL.RequestAuthenticate and is later stored. The parameter hides
            // the field of the same name, which is why this.password is written out wherever the
            // field is meant.
            password = Utility.GetMd5Hash(password);
            ResUserAuthenticate resAuthenicate = DAL.RequestAuthenticate(userId, password, this);
            if (resAuthenicate == null)
                return ResponseCode.NoResponse;

            // On any non-Ok code the profile fields stay as they were. Only LoginPasswordExpired
            // also stores the computed value in the password field, so later calls that pass the
            // field carry it even though no user fields were copied; every other failure leaves
            // the field unchanged.
            if (resAuthenicate.Code != ResponseCode.Ok)
            {
                if (resAuthenicate.Code == ResponseCode.LoginPasswordExpired)
                {
                    this.password = password;
                }
                return resAuthenicate.Code;
            }
            // Only an Ok reply copies the returned User into this object and keeps the computed
            // credential value.
            this.CopyUser(resAuthenicate.User, password);
            return resAuthenicate.Code;
        }

        /// <summary>
        /// Logs out the user by deleting user information from local database.
        /// </summary>
        public void Logout()
        {
            // Stored credentials are deleted first. CopyUser with a fresh User then resets each
            // copied profile field to what new User() holds and sets password to String.Empty.
            // Conferences, contacts, groups and settings are not cleared here.
            DAL.DeleteLoginCredentials();
            this.CopyUser(new User(), string.Empty);
        }
        /// <summary>
        /// Assigns each listed profile field from userInfo, plus the given credential value.
        /// userInfo must not be null, because every line reads from it.
        /// </summary>
        private void CopyUser(User userInfo, String password)
        {
            AccountId = userInfo.AccountId;
            Address = userInfo.Address;
            ConferencingAllowed = userInfo.ConferencingAllowed;
            ConferencingRecordingDisallowed = userInfo.ConferencingRecordingDisallowed;
            CostCenter = userInfo.CostCenter;
            Country = userInfo.Country;
            CountryCode = userInfo.CountryCode;
            Custom1 = userInfo.Custom1;
            Custom2 = userInfo.Custom2;
            Custom3 = userInfo.Custom3;
            Email = userInfo.Email;
            EmployeeId = userInfo.EmployeeId;
            Fax = userInfo.Fax;
            Id = userInfo.Id;
            Language = userInfo.Language;
            Name = userInfo.Name;
            PbxAllowed = userInfo.PbxAllowed;
            Phone = userInfo.Phone;
            PhoneExtn = userInfo.PhoneExtn;
            ReservationLessConferencingAllowed = userInfo.ReservationLessConferencingAllowed;
            ReservedConferencingAllowed = userInfo.ReservedConferencingAllowed;
            Role = userInfo.Role;
            TimeZone = userInfo.TimeZone;
            TimeZoneOffset = userInfo.TimeZoneOffset;
            this.password = password;
            // A null, empty or whitespace-only extension is stored as String.Empty, so callers can
            // test this field without a null check; for example "  " becomes "".
            PbxPhoneExtension = String.IsNullOrWhiteSpace(userInfo.PbxPhoneExtension) ? String.Empty : userInfo.PbxPhoneExtension;
        }

        /// <summary>
        /// Updates the upcoming conferences of the user.
        /// </summary>
        public ResponseCode LoadUpCommingConference()
        {
            ResUserGetUpcomingConferences conferenceResponse = null;
            // The cached list is replaced only on an Ok reply. A null reply and any non-Ok server
            // code both come back as NoResponse, and the old Conferences list is left as it was.
            conferenceResponse = DAL.RequestGetAllUserUpComingConference(this.Id, this.Email, this.password);
            if (conferenceResponse != null && conferenceResponse.Code == ResponseCode.Ok)
            {
                // Clearing before refilling means the list holds only what the server just
                // returned, in the server's order. SortedPosition is not applied here, unlike in
                // ScheduleConference and EditSchedule.
                Conferences.Clear();
                foreach (Conference c in conferenceResponse.Conferences)
                {
                    // Start times are changed on the response objects themselves, through
                    // Utility.GetLocalTime, before each one is wrapped in an EnConference.
                    c.StartTime = Utility.GetLocalTime(c.StartTime);
                    Conferences.Add(new EnConference(c));
                }
                return conferenceResponse.Code;
            }
            else
            {
                return ResponseCode.NoResponse;
            }
        }

        /// <summary>
        /// Updates the settings of the user.
        /// </summary>
        public ResponseCode LoadConferenceSettings()
        {
            ResUserGetConferenceSettings result = DAL.RequestGetUserConferenceSettings(this.Email, this.password);
            // A null reply or missing Settings is reported as NoResponse, whatever the code says.
            // A non-Ok code with settings present is returned as it is and leaves
            // ConferenceConfiguration, ConfRoomSize and MailSettings unchanged.
            if (result == null || result.Settings == null)
            {
                return ResponseCode.NoResponse;
            }
            if (result.Code == ResponseCode.Ok)
            {
                // Settings, room size and mail settings are taken together, and only on Ok.
                ConferenceConfiguration = result.Settings;
                ConfRoomSize = result.ConferenceRoomSize;
                MailSettings = result.MailSettings;
                // A reply may carry no mail settings. Storing an empty UserMailSettings keeps
                // later reads of MailSettings from meeting null.
                if (MailSettings == null)
                {
                    MailSettings = new UserMailSettings();
                }
                if (ConferenceConfiguration == null)
                {
                    ConferenceConfiguration = new ConferenceSettings();
                }
            }
            return result.Code;
        }

        /// <summary>
        /// This funcition will calculate the sorted position to insert a conference in list.
        /// It will put permanent conference at top and others according to their start time.
        /// </summary>
        /// <param name="conference"></param>
        /// <returns></returns>
        private int SortedPosition(EnConference conference)
        {
            // A reservation-less conference always goes to index 0, so the one added most recently
            // sits first among them.
            if (conference.RoomType == ConferenceRoomType.ReservationLess)
            {
                return 0;
            }
            else
            {
                // Every reservation-less entry met before the stopping point adds one, and timed
                // entries add one until a later start time is found; equal start times go after
                // the existing ones. Example: for [R, R, 9:00, 11:00] and a 10:00 conference, the
                // count goes 1, 2, 3 and then stops at 11:00, returning 3.
                int position = 0;
                foreach (EnConference conf in Conferences)
                {
                    if (conf.RoomType == ConferenceRoomType.ReservationLess)
                        position++;
                    else
                    {
                        if (conference.StartTime < conf.StartTime)
                            return position;
                        else
                            position++;
                    }
                }
                // Reaching this line means no cached timed conference starts later, so the
                // position equals the list count and Insert appends. The result is always between
                // 0 and Count, which Insert accepts.
                return position;
            }
        }
        /// <summary>
        /// To schedule a new conference with given properties.
        /// </summary>
        /// <param name="conference">Conference object containing the desirerd properties.</param>
        /// <param name="smsInvite">Flag to determine wether the inviation is to be sent or not.</param>
        /// <param name="emailInvite">Flag to determine the whether email should be sent or not.</param>
        /// <param name="mpin">Returns the moderator pin of the conference after creation.</param>
        /// <param name="ppin">Returns the participant pin of hte conference after creation.</param>
        public ResponseCode ScheduleConference(EnConference conference, bool smsInvite, bool emailInvite, out string mpin, out string ppin)
        {
            // Both pins are set to empty first because an out parameter must be assigned on every
            // path. They receive the server values only on an Ok reply.
            mpin = String.Empty;
            ppin = String.Empty;

            // The conference fields are copied into a create request. Schedules is sent as null
            // and IsOutlookConference as false, and the two invite flags come from the caller, not
            // from the conference.
            ReqConferenceCreate request = new ReqConferenceCreate();
            request.AutoDialoutSettings = conference.AutoDialoutSettings;
            request.ConferenceUsers = conference.Participants;
            request.Duration = conference.Duration;
            request.EntryType = conference.EntryType;
            request.IsOutlookConference = false;
            request.Name = conference.Name;
            request.RecurrenceInfo = conference.RecurrenceInfo;
            request.RecurrenceString = conference.RecurrenceString;
            request.Recurring = conference.Recurring;
            request.RoomSize = conference.RoomSize;
            request.Schedules = null;
            request.SendInviteMail = emailInvite;
            request.SendInviteSms = smsInvite;
            request.Settings = conference.Settings;
            // ToUniversalTime treats a Local or Unspecified time as local, so a 10:00 start in a
            // UTC+2 zone is sent as 08:00 UTC.
            request.StarTTime = conference.StartTime.ToUniversalTime();
            request.MailSettings = conference.AutoMailSettings;
            ResConferenceCreate response = DAL.RequestScheduleConference(request);

            if (response == null)
            {
                return ResponseCode.NoResponse;
            }
            else
            {
                // Any non-Ok code returns before the cache is touched, so both pins stay empty.
                if (response.Code != ResponseCode.Ok)
                {
                    return response.Code;
                }
                else
                {
                    // The server's conference is turned back into local time through
                    // Utility.GetLocalTime before wrapping, so the cached list holds local times
                    // and SortedPosition compares like with like.
                    response.Conference.StartTime = Utility.GetLocalTime(response.Conference.StartTime);
                    EnConference conf = new EnConference(response.Conference);
                    // The new conference is inserted at its sorted place instead of appended, so
                    // the order SortedPosition relies on holds without a reload.
                    Conferences.Insert(SortedPosition(conf), conf);
                    mpin = response.ModeratorPin;
                    ppin = response.ParticipantPin;
                    return response.Code;
                }
            }
        }

        /// <summary>
        /// Edits the shceduled conference, if it exist.
        /// </summary>
        /// <param name="conference"></param>
        /// <param name="sendSmsInvite"></param>
        /// <param name="sendMailInvite"></param>
        public ResponseCode EditSchedule(EnConference conference, bool sendSmsInvite, bool sendMailInvite)
        {
            // DAL.EditSchedule sends the edit. The cached entry, found by Id, changes only after
            // an Ok reply.
            ResConferenceEdit response = DAL.EditSchedule(conference, sendSmsInvite, sendMailInvite);
            if (response == null)
            {
                return ResponseCode.NoResponse;
            }
            else
            {
                if (response.Code != ResponseCode.Ok)
                    return response.Code;
                else
                {
                    EnConference conf = Conferences.Find((c) => { return c.Id == conference.Id; });
                    // When the start time is unchanged, the entry keeps its index and takes the
                    // new values through copy. Otherwise it is removed first, so SortedPosition
                    // does not count it against itself, then updated and put back. Example: for
                    // [R, A 9:00, B 11:00] with A moved to 12:00, removing A leaves [R, B],
                    // SortedPosition returns 2, and the result is [R, B, A].
                    if (conf.StartTime == conference.StartTime)
                    {
                        conf.copy(conference);
                    }
                    else
                    {
                        Conferences.Remove(conf);
                        conf.copy(conference);
                        Conferences.Insert(SortedPosition(conf), conf);
                    }
                    return response.Code;
                }
            }


        }

        /// <summary>
        /// Deletes an already scheduled conference.
        /// </summary>
        /// <param name="conferenceId"></param>
        public ResponseCode DeleteConference(string conferenceId)
        {
            // The server delete comes first; the cached entry is removed only on Ok.
            ResConferenceDelete response = DAL.DeleteSchedule(conferenceId);
            if (response == null)
            {
                return ResponseCode.NoResponse;
            }
            else
            {
                if (response.Code != ResponseCode.Ok)
                {
                    return response.Code;
                }
                else
                {
                    // If no entry has that Id, Find gives null, and Remove then removes nothing
                    // unless the list holds a null entry.
                    EnConference conf = Conferences.Find((c) => { return c.Id == conferenceId; });
                    Conferences.Remove(conf);
                    return response.Code;
                }
            }
        }

        /// <summary>
        /// Saves the contacts and groups on the server and replaces the local ones with them.
        /// </summary>
        /// <param name="userContacts"></param>
        /// <param name="userGroups"></param>
        public ResponseCode SetContectsAndGroups(List<ConferenceParticipant> userContacts, List<ConferenceContactGroup> userGroups)
        {
            // Both full lists are sent with the user Id. A failure returns the code and leaves the
            // caches unchanged.
            ResUserSetConferenceContactGroups res = DAL.SetUserConfereneContactGroups(this.Id, userContacts, userGroups);
            if (res == null)
                return ResponseCode.NoResponse;
            else if (res.Code != ResponseCode.Ok)
                return res.Code;

            // On success the caches become new lists holding the same element objects. Later adds
            // or removals on the caller's lists do not change the caches, but edits to the shared
            // elements do.
            ConfContacts = new List<ConferenceParticipant>(userContacts);
            ConfContactGroups = new List<ConferenceContactGroup>(userGroups);

            return res.Code;
        }

        /// <summary>
        /// A new contact to be added to user cintact list.
        /// </summary>
        /// <param name="contact"></param>
        public ResponseCode AddUserContact(ConferenceParticipant contact)
        {
            // The request carries only NewContacts, holding this one contact; the group fields
            // keep whatever value the new request object has.
            ReqUserUpdateConferenceContactGroups request = new ReqUserUpdateConferenceContactGroups();
            request.NewContacts = new List<ConferenceParticipant>();
            request.NewContacts.Add(contact);

            // On Ok, the local list gains the value Utility.GetCopyConferenceParticipant returns
            // for the contact. On any other code that code is returned and confContacts stays as
            // it was.
            ResUserUpdateConferenceContactGroups response = DAL.UpdateUserConfereneContactGroups(request);
            if (response == null)
                return ResponseCode.NoResponse;
            else
            {
                //request successful
                if (response.Code == ResponseCode.Ok)
                {
                    //add contacts.
                    confContacts.Add(Utility.GetCopyConferenceParticipant(contact));
                }

                return response.Code;
            }

        }

        /// <summary>
        /// Updation of user contact list.
        /// </summary>
        /// <param name="newContacts"></param>
        /// <param name="deleteContacts"></param>
        /// <param name="updatedGroup"></param>
        public ResponseCode UpdateUserContacts(List<ConferenceParticipant> newContacts, List<ConferenceParticipant> deleteContacts, List<ConferenceContactGroup> updatedGroup)
        {
            ReqUserUpdateConferenceContactGroups request = new ReqUserUpdateConferenceContactGroups();
            // New and deleted contacts go into the request exactly as passed, null included.
            request.NewContacts = newContacts;
            request.DeletedContacts = deleteContacts;
            // Each changed group is sent twice: its name in DeletedGroupNames and the group itself
            // in NewGroups, so the server deletes it and adds it again under that name. With a
            // null updatedGroup, neither group field is set.
            if (updatedGroup != null)
            {
                request.DeletedGroupNames = new List<string>();
                foreach (ConferenceContactGroup grp in updatedGroup)
                {
                    request.DeletedGroupNames.Add(grp.Name);
                }
                request.NewGroups=updatedGroup;
            }
            
            ResUserUpdateConferenceContactGroups response = DAL.UpdateUserConfereneContactGroups(request);
            if (response == null)
                return ResponseCode.NoResponse;
            else
            {
                //request successful
                if (response.Code == ResponseCode.Ok)
                {
                    // Local groups are matched by exact, case-sensitive Name here, unlike
                    // UpdateUserContactGroup and DeleteUserContactGroup, which compare upper-cased
                    // names. A group with no match is simply added.
                    if (updatedGroup != null && updatedGroup.Count > 0)
                    {
                        //update group
                        foreach (ConferenceContactGroup ugrp in updatedGroup)
                        {
                            ConferenceContactGroup temp = confContactGroups.Find((g) => { return g.Name == ugrp.Name; });
                            if (temp != null)
                            {
                                confContactGroups.Remove(temp);
                            }
                            confContactGroups.Add(Utility.GetConferenceContactGroupCopy(ugrp));
                        }
                    }
                    //update contacts
                    if (request.DeletedContacts != null && request.DeletedContacts.Count > 0)
                    {
                        // Deleted contacts are matched through Utility.GetContactId, so a cached
                        // contact is removed when its id matches, even if it is a different
                        // object. Only the first match for each deleted entry is removed.
                        foreach (ConferenceParticipant cp in request.DeletedContacts)
                        {
                            ConferenceParticipant temp = confContacts.Find((c) => { return Utility.GetContactId(c) == Utility.GetContactId(cp); });
                            if (temp != null)
                            {
                                confContacts.Remove(temp);
                            }
                        }
                    }
                    // Additions run after deletions, so a contact in both lists ends up in the
                    // cache. For example, deleting and re-adding the same contact removes the old
                    // entry and then adds the new one.
                    if (newContacts != null && newContacts.Count > 0)
                    {
                        foreach (ConferenceParticipant part in newContacts)
                        {
                            confContacts.Add(Utility.GetCopyConferenceParticipant(part));
                        }
                    }
                }
                return response.Code;
            }
        }

        /// <summary>
        /// To add a new group to user group list.
        /// </summary>
        /// <param name="newGroup"></param>
        public ResponseCode AddUserContactGroup(ConferenceContactGroup newGroup)
        {
            // Only NewGroups is set, holding the one group. On Ok the local list gains the
            // Utility.GetConferenceContactGroupCopy result for it, which needs confContactGroups
            // to exist already.
            ReqUserUpdateConferenceContactGroups request = new ReqUserUpdateConferenceContactGroups();
            request.NewGroups = new List<ConferenceContactGroup>();
            request.NewGroups.Add(newGroup);

            ResUserUpdateConferenceContactGroups response = DAL.UpdateUserConfereneContactGroups(request);
            if (response == null)
                return ResponseCode.NoResponse;
            else
            {
                //request successful
                if (response.Code == ResponseCode.Ok)
                {
                    //add group.
                    confContactGroups.Add(Utility.GetConferenceContactGroupCopy(newGroup));
                }

                return response.Code;
            }
        }

        /// <summary>
        /// Updates the group in user contact group list.
        /// </summary>
        /// <param name="beforeUpdate"></param>
        /// <param name="afterUpdate"></param>
        public ResponseCode UpdateUserContactGroup(ConferenceContactGroup beforeUpdate, ConferenceContactGroup afterUpdate)
        {
            // The server receives a delete of the old name plus an add of the new group, so a
            // rename travels the same way as any other change.
            ReqUserUpdateConferenceContactGroups request = new ReqUserUpdateConferenceContactGroups();
            request.NewGroups = new List<ConferenceContactGroup>();
            request.NewGroups.Add(afterUpdate);
            request.DeletedGroupNames = new List<string>(); 
            request.DeletedGroupNames.Add(beforeUpdate.Name);

            ResUserUpdateConferenceContactGroups response = DAL.UpdateUserConfereneContactGroups(request);
            if (response == null)
                return ResponseCode.NoResponse;
            else
            {
                //request successful
                if (response.Code == ResponseCode.Ok)
                {
                    //update group.
                    ConferenceContactGroup group = confContactGroups.Find((x) => { return (x.Name.ToUpper()) == (beforeUpdate.Name.ToUpper()); });
                    // The old entry was found by comparing upper-cased names, so "Team" matches
                    // "TEAM". If nothing matches, afterUpdate is still added, so the cache can
                    // gain a group without losing one.
                    if (group != null)
                    {
                        confContactGroups.Remove(group);
                    }
                    confContactGroups.Add(Utility.GetConferenceContactGroupCopy(afterUpdate));
                }
                return response.Code;
            }
        }
        /// <summary>
        /// To delete a group from user contact group list.
        /// </summary>
        /// <param name="deleteGroup"></param>
        public ResponseCode DeleteUserContactGroup(ConferenceContactGroup deleteGroup)
        {
            // Only the group's name goes to the server. The local removal uses the same
            // upper-cased comparison as UpdateUserContactGroup and does nothing when no name
            // matches.
            ReqUserUpdateConferenceContactGroups request = new ReqUserUpdateConferenceContactGroups();
            request.DeletedGroupNames = new List<string>();
            request.DeletedGroupNames.Add(deleteGroup.Name);

            ResUserUpdateConferenceContactGroups response = DAL.UpdateUserConfereneContactGroups(request);
            if (response == null)
                return ResponseCode.NoResponse;
            else
            {
                //request successful
                if (response.Code == ResponseCode.Ok)
                {
                    //remove group.
                    ConferenceContactGroup group = confContactGroups.Find((x) => { return (x.Name.ToUpper()) == (deleteGroup.Name.ToUpper()); });
                    if (group != null)
                    {
                        confContactGroups.Remove(group);
                    }
                }
                return response.Code;
            }
        }
        /// <summary>
        /// Update user conference settings on the server.
        /// </summary>
        /// <param name="autoRecord"></param>
        /// <param name="closeOnModeratorExit"></param>
        /// <param name="dialout"></param>
        /// <param name="enterTone"></param>
        /// <param name="exitTone"></param>
        /// <param name="lectureMode"></param>
        /// <param name="rollCall"></param>
        /// <param name="waitForModerator"></param>
        /// <param name="syncContacts"></param>
        /// <param name="playParticipantCountMessage"></param>
        /// <param name="conferenceLockedReminder"></param>
        /// <param name="conferencePostCallReport"></param>
        /// <param name="conferenceRecordingReport"></param>
        /// <param name="conferenceStartNotification"></param>
        /// <param name="conferenceWaitForModeratorReminder"></param>
        /// <param name="reservedConferenceCancelled"></param>
        /// <param name="reservedConferenceScheduled"></param>
        /// <param name="reservedConferenceStartReminder"></param>
        /// <param name="reservedConfereneStartReminderMinutes"></param>
        public ResponseCode SetPreference(bool autoRecord, bool closeOnModeratorExit, bool dialout, bool enterTone, bool exitTone, bool lectureMode, bool rollCall, bool waitForModerator, bool syncContacts, bool playParticipantCountMessage, bool conferenceLockedReminder, bool conferencePostCallReport, bool conferenceRecordingReport, bool conferenceStartNotification, bool conferenceWaitForModeratorReminder, bool reservedConferenceCancelled, bool reservedConferenceScheduled, bool reservedConferenceStartReminder, int reservedConfereneStartReminderMinutes)
        {
            // syncContacts is not part of the request; it is stored only through the
            // SyncMobileContacts setter, after an Ok reply.
            ReqUserSetConferenceSettings request = new ReqUserSetConferenceSettings();
            request.AutoRecord = autoRecord;
            request.CloseOnModeratorExit = closeOnModeratorExit;
            request.Dialout = dialout;
            request.EnterTone = enterTone;
            request.ExitTone = exitTone;
            request.LectureMode = lectureMode;
            request.RollCall = rollCall;
            request.WaitForModerator = waitForModerator;
            // A single UserMailSettings instance is built from the mail flags and the reminder
            // minutes. That same instance is sent and, on success, becomes MailSettings.
            request.MailSettings = new UserMailSettings(){ConferenceLockedReminder = conferenceLockedReminder, ConferencePostCallReport = conferencePostCallReport, ConferenceRecordingReport = conferenceRecordingReport, ConferenceStartNotification = conferenceStartNotification, ConferenceWaitForModeratorReminder = conferenceWaitForModeratorReminder, ReservedConferenceCancelled = reservedConferenceCancelled, ReservedConferenceScheduled = reservedConferenceScheduled, ReservedConferenceStartReminder =reservedConferenceStartReminder, ReservedConfereneStartReminderMinutes=reservedConfereneStartReminderMinutes};
            request.PlayParticipantCountMessage = playParticipantCountMessage;
                    
            ResUserSetConferenceSettings response = DAL.UserSetPreferences(request);
            if (response == null)
                return ResponseCode.NoResponse;
            else
            {
                // On a non-Ok code nothing local changes. On Ok the values are written into
                // ConferenceConfiguration, so LoadConferenceSettings must have filled it before
                // this runs.
                if (response.Code != ResponseCode.Ok)
                    return response.Code;
                else
                {
                    ConferenceConfiguration.AutoRecord = autoRecord;
                    ConferenceConfiguration.CloseOnModeratorExit = closeOnModeratorExit;
                    ConferenceConfiguration.Dialout = dialout;
                    ConferenceConfiguration.EnterTone = enterTone;
                    ConferenceConfiguration.ExitTone = exitTone;
                    ConferenceConfiguration.LectureMode = lectureMode;
                    ConferenceConfiguration.RollCall = rollCall;
                    ConferenceConfiguration.WaitForModerator = waitForModerator;
                    MailSettings = request.MailSettings;
                    ConferenceConfiguration.PlayParticipantCount = playParticipantCountMessage;
                    // Set last. Through the property setter it writes to DAL only when the stored
                    // value differs.
                    SyncMobileContacts = syncContacts;
                    return response.Code;
                }
            }     
        }

       /// <summary>
        /// Returns the user's locally stored phone number.
        /// </summary>
        public string GetLocalPhoneNumber()
        {
            // Read straight from DAL on each call; this object keeps no copy.
            return DAL.GetUserLocalNumber();
        }
        public bool SetLocalPhoneNumber(string phone)
        {
            // Returns DAL's result for the update; nothing in this object changes.
            return DAL.UpdateUserLocalNumber(phone);
        }

        /// <summary>
        /// To change user's login password.
        /// </summary>
        /// <param name="NewPassword"></param>
        public ResponseCode ChangePassword(string NewPassword)
        {
            // NewPassword is put in the request as given. The result is only the server code, or
            // NoResponse for a null reply, and no field of this object is changed.
            ReqUserChangePassword request = new ReqUserChangePassword();
            request.Password = NewPassword;

            ResUserChangePassword response = DAL.ChangeUserPassword(request);
            if (response == null)
                return ResponseCode.NoResponse;
            else
                return response.Code;
        }
        /// <summary>
        /// Loads the Conference contacts and Group from the server.
        /// </summary>
        public bool LoadContactsGroups()
        {
            // lockObj is held for the whole fetch, so the ConfContacts and ConfContactGroups
            // getters wait until both lists are in place.
            lock (lockObj)
            {
                try
                {
                    bool successful = false;
                    ResUserGetConferenceContactGroups result = DAL.GetUserContactGroups(this.Id);
                    // Both lists are replaced only on an Ok reply; otherwise the previous lists
                    // stay.
                    if (result != null)
                        if (result.Code == ResponseCode.Ok)
                        {
                            confContactGroups = result.Groups;
                            confContacts = result.Contacts;
                            successful = true;
                        }
                    // This also runs after an Ok reply that carried null lists. Any null list
                    // becomes empty, so the Add, Find and Remove calls in other methods do not
                    // meet null; a failed first load still returns false but leaves two empty
                    // lists.
                    if (confContactGroups == null)
                        confContactGroups = new List<ConferenceContactGroup>();
                    if (confContacts == null)
                        confContacts = new List<ConferenceParticipant>();
                    return successful;
                }
                catch
                {
                    // Any exception is reported as false, and the lists keep whatever state they
                    // had reached by then.
                    return false;
                }
            }
        }
        /// <summary>
        /// Returns the conference log in between the supplied date range.
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        public List<ConferenceCdr> GetConferenceLog(DateTime startTime, DateTime endTime, out ResponseCode responseCode)
        {
            ReqUserGetConferenceCdrByDateRange request = new ReqUserGetConferenceCdrByDateRange();
            // The range is widened to whole local days: from 00:00:00 on startTime's day to
            // 23:59:59 on endTime's day. Each value is built with Unspecified kind, so
            // ToUniversalTime treats it as local. In a UTC+2 zone, a one-day query is sent as
            // 22:00:00 UTC on the day before through 21:59:59 UTC on that day.
            request.StartDate = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0).ToUniversalTime();
            request.EndDate = new DateTime(endTime.Year, endTime.Month, endTime.Day, 23, 59, 59).ToUniversalTime();
            ResUserGetConferenceCdrByDateRange response = DAL.GetConferenceCdrByDateRange(request);
            if (response == null)
            {
                responseCode = ResponseCode.NoResponse;
                return new List<ConferenceCdr>();
            }
            else
            {
                // responseCode carries the server code even when it is not Ok, and the list is
                // still built from whatever ConferencesCdrs the reply holds. A null reply gives
                // NoResponse and an empty list.
                responseCode = response.Code;
                if (response.ConferencesCdrs != null)
                {
                    foreach (var cdr in response.ConferencesCdrs)
                    {
                        // ToLocalTime treats Unspecified times as UTC and leaves times already
                        // marked Local unchanged.
                        cdr.StartTime = cdr.StartTime.ToLocalTime();
                        cdr.ClosingTime = cdr.ClosingTime.ToLocalTime();
                        if (cdr.Participants != null)
                        {
                            foreach (var ParticipantCdr in cdr.Participants)
                            {
                                ParticipantCdr.JoinTime = ParticipantCdr.JoinTime.ToLocalTime();
                                ParticipantCdr.DisconnectionTime = ParticipantCdr.DisconnectionTime.ToLocalTime();
                            }
                            // Participants within each conference are ordered by join time,
                            // earliest first.
                            cdr.Participants.Sort(delegate(ParticipantCdr x, ParticipantCdr y)
                                {
                                    return x.JoinTime.CompareTo(y.JoinTime);
                                });
                        }
                    }
                    // Conferences come out newest first, because y is compared with x. List.Sort
                    // is not stable, so records with equal start times may come back in any order.
                    response.ConferencesCdrs.Sort(delegate(ConferenceCdr x, ConferenceCdr y)
                    {
                        return y.StartTime.CompareTo(x.StartTime);
                    });
                    return response.ConferencesCdrs;
                }
                else
                {
                    return new List<ConferenceCdr>();
                }
            }
        }
        /// <summary>
        /// Returns the conference recording log in between the supplied date range.
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        public List<ConferenceRecordingCdr> GetConferenceRecordingLog(DateTime startTime, DateTime endTime, out ResponseCode responseCode)
        {
            ReqUserGetConferenceRecordingCdrByDateRange request = new ReqUserGetConferenceRecordingCdrByDateRange();
            // Uses the same whole-day range and UTC conversion as GetConferenceLog.
            request.StartDate = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0).ToUniversalTime();
            request.EndDate = new DateTime(endTime.Year, endTime.Month, endTime.Day, 23, 59, 59).ToUniversalTime();

            ResUserGetConferenceRecordingCdrByDateRange response = DAL.GetConferenceRecordingLog(request);
            if (response == null)
            {
                responseCode = ResponseCode.NoResponse;
                return new List<ConferenceRecordingCdr>();
            }
            else
            {
                // As in GetConferenceLog, responseCode is the server code, and start and end times
                // are turned local with ToLocalTime before sorting newest first.
                responseCode = response.Code;
                if (response.RecordingCdrs != null)
                {
                    foreach (var cdr in response.RecordingCdrs)
                    {
                        cdr.StartTime = cdr.StartTime.ToLocalTime();
                        cdr.EndTime = cdr.EndTime.ToLocalTime();
                    }
                    response.RecordingCdrs.Sort(delegate(ConferenceRecordingCdr x, ConferenceRecordingCdr y)
                    {
                        return y.StartTime.CompareTo(x.StartTime);
                    });
                    return response.RecordingCdrs;
                }
                else
                {
                    return new List<ConferenceRecordingCdr>();
                }
            }
        }
        /// <summary>
        /// Returns the pbx call log in between the supplied date range.
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        public List<EnPbxCallCdr> GetPbxCallLog(DateTime startTime, DateTime endTime, out ResponseCode responseCode)
        {
            // This one list object is returned on every path, so callers always get a list. It
            // stays empty on a null reply or when CallCdrs is missing.
            List<EnPbxCallCdr> adptedList = new List<EnPbxCallCdr>();
            ReqUserGetPbxCallCdrByDateRange request = new ReqUserGetPbxCallCdrByDateRange();
            request.StartDate = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0).ToUniversalTime();
            request.EndDate = new DateTime(endTime.Year, endTime.Month, endTime.Day, 23, 59, 59).ToUniversalTime();

            ResUserGetPbxCallCdrByDateRange response = DAL.GetPbxCallLog(request);
            if (response == null)
            {
                responseCode = ResponseCode.NoResponse;
                return adptedList;
            }
            else
            {
                responseCode = response.Code;
                if (response.CallCdrs != null)
                {
                    foreach (PbxCallCdr cdr in response.CallCdrs)
                    {
                        // Unlike the other log methods, times here go through
                        // Utility.GetLocalTime, and each record is wrapped in an EnPbxCallCdr
                        // before the sort, so the sort reads the wrapper's StartTime.
                        cdr.StartTime = Utility.GetLocalTime(cdr.StartTime);
                        cdr.EndTime = Utility.GetLocalTime(cdr.EndTime);
                        cdr.AnsweredTime = Utility.GetLocalTime(cdr.AnsweredTime);
                        adptedList.Add(new EnPbxCallCdr(cdr));
                    }
                    // Newest call first; records with equal start times have no fixed order.
                    adptedList.Sort(delegate(EnPbxCallCdr x, EnPbxCallCdr y)
                    {
                        return (y.StartTime.CompareTo(x.StartTime));
                    });
                    return adptedList;
                }
                else
                {
                    return adptedList;
                }
            }
        }
        /// <summary>
        /// Returns the pbx call recording cdr log in between the supplied date range.
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        public List<PbxCallRecordingCdr> GetPbxCallRecordingLog(DateTime startTime, DateTime endTime, out ResponseCode responseCode)
        {
            ReqUserGetPbxCallRecordingCdrByDateRange request = new ReqUserGetPbxCallRecordingCdrByDateRange();
            // Uses the same whole-day range as the other log queries; recording times are turned
            // local with ToLocalTime and sorted newest first.
            request.StartDate = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0).ToUniversalTime();
            request.EndDate = new DateTime(endTime.Year, endTime.Month, endTime.Day, 23, 59, 59).ToUniversalTime();

            ResUserGetPbxCallRecordingCdrByDateRange response = DAL.GetPbxCallRecordingLog(request);
            if (response == null)
            {
                responseCode = ResponseCode.NoResponse;
                return new List<PbxCallRecordingCdr>();
            }
            else
            {
                responseCode = response.Code;
                if (response.CallRecordingCdrs != null)
                {
                    foreach (var cdr in response.CallRecordingCdrs)
                    {
                        cdr.StartTime = cdr.StartTime.ToLocalTime();
                        cdr.EndTime = cdr.EndTime.ToLocalTime();
                    }
                    response.CallRecordingCdrs.Sort(delegate(PbxCallRecordingCdr x, PbxCallRecordingCdr y)
                    {
                        return y.StartTime.CompareTo(x.StartTime);
                    });
                    return response.CallRecordingCdrs;
                }
                else
                {
                    return new List<PbxCallRecordingCdr>();
                }
            }
        }
        /// <summary>
        /// Returns the copy of conference recording audio at the given location.
        /// </summary>
        /// <param name="recordingId"></param>
        /// <param name="filePath"></param>
        public void GetConferenceRecording(string recordingId, String filePath)
        {

            // Nothing is returned to the caller. DAL.DownloadConferenceRecording gets the target
            // path and a request that carries only the recording id.
            ReqConferenceRecordingGetMp3Raw request = new ReqConferenceRecordingGetMp3Raw();
            request.RecordingId = recordingId;
            DAL.DownloadConferenceRecording(filePath, request);
        }
        /// <summary>
        /// Returns the copy of pbx call recording audio at the given location.
        /// </summary>
        /// <param name="recordingId"></param>
        /// <param name="filePath"></param>
        public void GetPbxCallRecording(string recordingId, String filePath)
        {
            // Same pattern as GetConferenceRecording, with the id placed in CallRecordingId and
            // the download done by DAL.DownloadPbxCallRecording.
            ReqPbxCallRecordingGetMp3Raw request = new ReqPbxCallRecordingGetMp3Raw();
            request.CallRecordingId = recordingId;
            DAL.DownloadPbxCallRecording(filePath, request);
        }
        /// <summary>
        /// Returns the pbx voice mail cdr log in between the supplied date range.
        /// </summary>
        /// <param name="startTime"></param>
        /// <param name="endTime"></param>
        public List<PbxVoiceMailCdr> GetPbxVoiceMailLog(DateTime startTime, DateTime endTime, out ResponseCode responseCode)
        {
            ReqUserGetPbxVoiceMailCdrByDateRange request = new ReqUserGetPbxVoiceMailCdrByDateRange();
            // Same day-range handling as the other log queries. Voice mail records have only
            // StartTime converted, and that value drives the newest-first sort.
            request.StartDate = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0).ToUniversalTime();
            request.EndDate = new DateTime(endTime.Year, endTime.Month, endTime.Day, 23, 59, 59).ToUniversalTime();

            ResUserGetPbxVoiceMailCdrByDateRange response = DAL.GetPbxVoiceMailLog(request);
            if (response == null)
            {
                responseCode = ResponseCode.NoResponse;
                return new List<PbxVoiceMailCdr>();
            }
            else
            {
                responseCode = response.Code;
                if (response.VoiceMailCdrs != null)
                {
                    foreach (var cdr in response.VoiceMailCdrs)
                    {
                        cdr.StartTime = cdr.StartTime.ToLocalTime();
                    }
                    response.VoiceMailCdrs.Sort(delegate(PbxVoiceMailCdr x, PbxVoiceMailCdr y)
                    {
                        return y.StartTime.CompareTo(x.StartTime);
                    });
                    return response.VoiceMailCdrs;
                }
                else
                {
                    return new List<PbxVoiceMailCdr>();
                }
            }
        }
        /// <summary>
        /// Returns the copy of pbx voice mail audio at the given location.
        /// </summary>
        /// <param name="recordingId"></param>
        /// <param name="filePath"></param>
        public void GetPbxVoiceMail(string recordingId, String filePath)
        {
            // The id goes into VoiceMailId, and DAL.DownloadPbxVoiceMail writes to filePath; no
            // status comes back through this method.
            ReqPbxVoiceMailGetMp3Raw request = new ReqPbxVoiceMailGetMp3Raw();
            request.VoiceMailId = recordingId;
            DAL.DownloadPbxVoiceMail(filePath, request);
        }
        /// <summary>
        /// To get the sip detail of the user.
        /// </summary>
        /// <returns>UserSipDetail.</returns>
        public UserSipDetail GetSipDetail(out ResponseCode  responseCode)
        {
            // A null reply gives null with NoResponse. Otherwise the detail is returned with the
            // server code; it may itself be null, and when present its OnlineTime is turned local
            // in place.
            ReqUserGetSipDetail request = new ReqUserGetSipDetail();
            ResUserGetSipDetail response = DAL.GetUserSipDetail(request);
            if (response == null)
            {
                responseCode = ResponseCode.NoResponse;
                return null;
            }
            else
            {
                if(response.SipDetail!=null)
                    response.SipDetail.OnlineTime = response.SipDetail.OnlineTime.ToLocalTime();
                responseCode = response.Code;
                return response.SipDetail;
            }
        }

        /// <summary>
        /// Returns null only when DAL gives no reply. A reply without ACDs yields an empty list;
        /// otherwise each OnlineTime is turned local in place and the server's list is returned.
        /// </summary>
        public List<ACD> GetAcd(out ResponseCode responseCode)
        {
            ReqUserGetACD request = new ReqUserGetACD();
            ResUserGetACD response = DAL.GetUserACD(request);
            if (response == null)
            {
                responseCode = ResponseCode.NoResponse;
                return null;
            }
            else
            {
                responseCode = response.Code;
                if (response.ACDs == null)
                {
                    return new List<ACD>();
                }
                else
                {
                    if (response.ACDs != null)
                    {
                        foreach (var acd in response.ACDs)
                        {
                            acd.OnlineTime = acd.OnlineTime.ToLocalTime();
                        }
                    }

                    return response.ACDs;
                }
            }
        }

        /// <summary>
        /// A null reply gives null with NoResponse. Any other reply, non-Ok codes included, is
        /// wrapped whole in a new PbxSetting, so callers should check responseCode before relying
        /// on the values.
        /// </summary>
        public PbxSetting GetPbxSetting(out ResponseCode responseCode)
        {
            ReqUserGetPbxSettings request = new ReqUserGetPbxSettings();
            ResUserGetPbxSettings response = DAL.GetUserPbxSettings(request);
            if (response == null)
            {
                responseCode = ResponseCode.NoResponse;
                return null;
            }
            else
            {
                responseCode = response.Code;
            }
            return new PbxSetting(response);
        }

        public ResponseCode SetPbxSetting(PbxSetting newSettings)
        {
            // The editable fields are copied from newSettings. CustomVoiceMailMedia is sent as
            // null, so the custom message travels only as its file name and enabled flag, and
            // newSettings itself is not changed here.
            ReqUserSetPbxSettings request = new ReqUserSetPbxSettings();
            request.CallForwardingEnabled = newSettings.CallForwardingEnabled;
            request.CallForwardToExtension = newSettings.CallForwardToExtension;
            request.CallForwardToPhoneNumber = newSettings.CallForwardToPhoneNumber;
            request.CustomVoiceMailMedia = null;
            request.CustomVoiceMailMessageEnabled = newSettings.CustomVoiceMailMessageEnabled;
            request.CustomVoiceMailMessageFileName = newSettings.CustomVoiceMailMessageFileName;
            request.RecordAllExternalCalls = newSettings.RecordAllExternalCalls;
            request.RecordAllInternalCalls = newSettings.RecordAllInternalCalls;
            request.RecordingEmailEnabled = newSettings.RecordingEmailEnabled;
            request.VoiceMailEmailEnabled = newSettings.VoiceMailEmailEnabled;
            ResUserSetPbxSettings response = DAL.SetUserPbxSettings(request);
            if (response == null)
            {
                return ResponseCode.NoResponse;
            }
            else
            {
                return response.Code;
            }
        }
        /// <summary>
        /// To get the pbx directory. This method can also be used to search a specific pbx user.
        /// All it's parameters are keep default values , as defined in the backend.
        /// </summary>
        /// <param name="responseCode"></param>
        /// <param name="totalActualRecord"></param>
        /// <param name="filterType"></param>
        /// <param name="paginated"></param>
        /// <param name="startRecord"></param>
        /// <param name="endRecord"></param>
        /// <param name="searchText"></param>
        /// <returns></returns>
        public List<PbxExtension> GetDirectory(out ResponseCode responseCode, out int totalActualRecord
            , PbxExtensionFilter filterType = PbxExtensionFilter.None, bool paginated = false, int startRecord = 0, int endRecord = 99
            , String searchText = "")
        {
            // With the defaults, this asks for records 0 to 99, all extension types, unpaginated,
            // with empty search text. The search always covers name and extension, and results are
            // sorted by name ascending.
            ReqUserGetPbxExtension request = new ReqUserGetPbxExtension();
            request.StartRecord = startRecord;
            request.EndRecord = endRecord;
            request.ExtensionTypeFilter = filterType;
            request.Paginate = paginated;
            request.SearchField = PbxAccountExtensionSearchField.NameAndExtension;
            request.SearchText = searchText;
            request.SortAsc = true;
            request.SortField = PbxAccountExtensionSortField.Name;

            ResUserGetPbxExtension response = DAL.GetUserPbxExtension(request);
            if (response == null)
            {
                responseCode = ResponseCode.NoResponse;
                totalActualRecord = 0;
                return new List<PbxExtension>();
            }
            else
            {
                // totalActualRecord comes from the server's ActualRecords. Extensions is returned
                // as received, so callers should expect null from a reply that has none, while a
                // null reply gives an empty list and a count of 0.
                responseCode = response.Code;
                totalActualRecord = response.ActualRecords;
                if (response.Extensions != null)
                {
                    foreach (var ext in response.Extensions)
                    {
                        ext.OnlineTime = Utility.GetLocalTime(ext.OnlineTime);
                    }
                }
                return response.Extensions;
            }
        }

        /// <summary>
        /// Returns the password the server sends back, along with its code; a null reply gives
        /// String.Empty with NoResponse.
        /// </summary>
        public String ResetPbxPassword(out ResponseCode responseCode)
        {
            ReqUserResetPbxPassword request = new ReqUserResetPbxPassword();
            ResUserResetPbxPassword response = DAL.ResetUserPbxPassword(request);
            if (response == null)
            {
                responseCode = ResponseCode.NoResponse;
                return String.Empty;
            }
            else
            {
                responseCode = response.Code;
                return response.Password;
            }
        }

        /// <summary>
        /// Returns the available number list to dialout the conference, it takes conference PIN as parameter.
        /// </summary>
        /// <param name="pin"></param>
        /// <param name="responseCode"></param>
        /// <returns></returns>
        public ConferenceNumberList GetConferenceNumberListByPin(string pin, out ResponseCode responseCode)
        {
            // The number list is looked up by the pin alone, without the user's Id or stored
            // credential. A null reply gives null with NoResponse.
            ResConferenceGetNumberListByPinAnonymous response = DAL.RequestGetConferenceNumberListByPin(pin);
            if (response == null)
            {
                responseCode = ResponseCode.NoResponse;
                return null;
            }
            else
            {
                responseCode = response.Code;
                return response.NumberList;
            }
        }
        public ResponseCode GetConferenceDtmfProfile(string pin, out ConferenceDtmfProfile participantDtmfProfile)
        {
            ResConferenceGetDtmfProfileByPinAnonymous response = DAL.RequestGetDtmfProfile(pin);
            // Set to null before the check so that every return path assigns the out parameter. It
            // then takes the reply's ParticipantProfile, whatever the code is.
            participantDtmfProfile = null;
            if (response == null)
            {
                return ResponseCode.NoResponse;
            }
            else
            {
                participantDtmfProfile = response.ParticipantProfile;
                return response.Code;
            }
        }
    }
}
