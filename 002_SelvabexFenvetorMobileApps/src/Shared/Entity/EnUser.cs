/*
 * Keeps the signed-in user's profile, credential, conference list, contact book and conference
 * settings in memory, and turns each user action into a request-and-response call through DAL.
 * Login or LoadUser fills the profile through CopyUser. After that, the Email and the stored
 * password are passed with the settings, conference and sync calls. Each call that changes
 * something updates the local lists only after the response code is success, so the in-memory
 * state follows what the server accepted. The Conferences list keeps express rooms first and then
 * the others by start time; SortedPosition keeps this order on insert. The log queries turn whole
 * local days into UTC ranges and give results back in local time, newest first.
 */
using System;
using System.Collections.Generic;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Request;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Response;
using Selvabex.Fenvetor.Mobile.Apps.Shared.DataAcessLayer;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.Entity
{
    public class EnUser : User
    {
        /// <summary>
        /// Holds whatever Login, LoadUser or Logout last stored: the MD5 hash made in Login, the
        /// value that DAL.IsAuthenticated writes out, or an empty string after Logout. It is sent
        /// with Email on the sync, conference and settings calls.
        /// </summary>
        private string password;
        /// <summary>
        /// Read and replaced under lockObj in LoadContactsGroups. The group edit methods change it
        /// in place, so it must be non-null before they run; LoadContactsGroups makes sure of that.
        /// </summary>
        private List<ConferenceContactGroup> confContactGroups;
        /// <summary>
        /// Same lifecycle as confContactGroups. AddUserContact and UpdateUserContacts add to it
        /// directly, so it must have been set by LoadContactsGroups or SetContectsAndGroups first.
        /// </summary>
        private List<ConferenceParticipant> confContacts;
        /// <summary>
        /// Null until LoadConferenceSettings succeeds. SetPreference writes into it without a null
        /// check, so settings must be loaded before preferences are saved.
        /// </summary>
        public ConferenceSettings ConferenceConfiguration;
        public UserMailSettings MailSettings;
        private bool isAnonymous;
        /// <summary>
        /// Set only by LoadConferenceSettings from the server response; the public property has no
        /// setter.
        /// </summary>
        private bool manageConferenceAutoRecordAllowed;
        public int ConfRoomSize;
        /// <summary>
        /// Locks the contact and group getters and the whole of LoadContactsGroups, so a reader
        /// never sees the two fields while a reload is swapping them.
        /// </summary>
        private object lockObj = new object();

        /// <summary>
        /// Express rooms are kept at the front and the rest follow by ascending local start time.
        /// LoadUpCommingConference rebuilds it in server order, and ScheduleConference and
        /// EditSchedule insert through SortedPosition.
        /// </summary>
        public List<EnConference> Conferences { get; set; }

        public EnUser()
        {
            Conferences = new List<EnConference>();
        }

        public string Password
        {
            get
            { return password; }
        }

        public bool ManageConferenceAutoRecordAllowed
        {
            get
            {
                return manageConferenceAutoRecordAllowed;
            }
        }

        public bool IsAnonymous
        {
            get
            {
                return isAnonymous;
            }
            // Setting true also calls DAL.LoadAnonymousUserDb. Setting false only clears the flag,
            // and setting true again makes the call again.
            set
            {
                isAnonymous = value;
                if (value)
                {
                    DAL.LoadAnonymousUserDb();
                }
            }
        }

        public List<ConferenceParticipant> ConfContacts
        {
            get
            {
                lock (lockObj)
                {
                    return confContacts;
                }
            }
            set
            {
                confContacts = value;
            }
        }

        public List<ConferenceContactGroup> ConfContactGroups
        {
            get
            {
                lock (lockObj)
                {
                    return confContactGroups;
                }
            }
            set
            {
                confContactGroups = value;
            }
        }

        /// <summary>
        /// Not cached: every read asks DAL with the current Email and password. If those change,
        /// for example after Logout, reads get a different stored value.
        /// </summary>
        public bool SyncMobileContacts
        {
            get
            {
                return DAL.GetUserSyncMobileContacts(this.Email, password);
            }
            // Reads the current value first and writes only when it differs, so repeating the same
            // value does not trigger an update.
            set
            {
                var localValue = DAL.GetUserSyncMobileContacts(this.Email, password);
                if (localValue != value)
                {
                    DAL.UpdateUserSyncMobileContacts(this.Email, password, value);
                }
            }
        }

        /// <summary>
        /// Tries to restore a session from what DAL.IsAuthenticated gives back. Because password is
        /// passed as an out argument, the field is overwritten even when the call returns null and
        /// false is returned.
        /// </summary>
        public bool LoadUser()
        {
            User usrInfo = DAL.IsAuthenticated(out password, this);
            if (usrInfo != null)
            {
                CopyUser(usrInfo, password);
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// The parameter is replaced by its MD5 hash, so every later use in this method, and the
        /// value kept in the field, is the hash, never the clear text.
        /// </summary>
        public ResponseCode Login(string userId, string password)
        {
            password = Common.Utility.GetMd5Hash(password);
            ResUserAuthenticate userAuthResp = DAL.RequestAuthenticate(userId, password, this);
            // A null response counts as a connection problem, and the object is left as it was.
            if (userAuthResp == null)
            {
                return ResponseCode.common_conn_problem;
            }
            if (userAuthResp.Code != ResponseCode.success)
            {
                // With a password-changed-relogin code, only the new hash is kept and the profile
                // is not copied. The caller gets that code back and can act on it.
                if (userAuthResp.Code == ResponseCode.auth_pwd_changed_relogin)
                    this.password = password;
                return userAuthResp.Code;
            }
            // On success, the server's user record and the hashed password replace the current
            // profile together.
            CopyUser(userAuthResp.User, password);
            return userAuthResp.Code;
        }

        /// <summary>
        /// Clears the stored credentials through DAL, then copies a blank User over the profile and
        /// empties the password. Conferences, contact lists and settings are not cleared here.
        /// </summary>
        public void Logout()
        {
            DAL.DeleteLoginCredentials();
            CopyUser(new User(), string.Empty);
        }

        /// <summary>
        /// Copies each profile field one by one from userInfo and stores the given password with
        /// it. The fields listed here are the only ones that Login, LoadUser and Logout change. A
        /// new field on User needs a line here too, or it will keep its old value.
        /// </summary>
        private void CopyUser(User userInfo, string password)
        {
            this.AccountId = userInfo.AccountId;
            this.Address = userInfo.Address;
            this.ConferencingAllowed = userInfo.ConferencingAllowed;
            this.ConferencingRecordingDisallowed = userInfo.ConferencingRecordingDisallowed;
            this.CostCenter = userInfo.CostCenter;
            this.Country = userInfo.Country;
            this.CountryCode = userInfo.CountryCode;
            this.Custom1 = userInfo.Custom1;
            this.Custom2 = userInfo.Custom2;
            this.Custom3 = userInfo.Custom3;
            this.Email = userInfo.Email;
            this.EmployeeId = userInfo.EmployeeId;
            this.Fax = userInfo.Fax;
            this.Id = userInfo.Id;
            this.Language = userInfo.Language;
            this.Name = userInfo.Name;
            this.PbxAllowed = userInfo.PbxAllowed;
            this.Phone = userInfo.Phone;
            this.PhoneExtn = userInfo.PhoneExtn;
            this.ReservationLessConferencingAllowed = userInfo.ReservationLessConferencingAllowed;
            this.ReservedConferencingAllowed = userInfo.ReservedConferencingAllowed;
            this.Role = userInfo.Role;
            this.TimeZone = userInfo.TimeZone;
            this.TimeZoneOffset = userInfo.TimeZoneOffset;
            this.password = password;
            // A null, empty or blank extension is stored as an empty string, so readers of
            // PbxPhoneExtension never see null after a copy.
            this.PbxPhoneExtension =  string.IsNullOrWhiteSpace(userInfo.PbxPhoneExtension) ? string.Empty : userInfo.PbxPhoneExtension;
        }

        /// <summary>
        /// On success, the list is cleared and rebuilt in the order the server sent it, with each
        /// start time turned to local before wrapping in EnConference. It is not re-sorted here.
        /// Any failure, including a non-success code from the server, returns common_conn_problem
        /// and leaves the old list in place.
        /// </summary>
        public ResponseCode LoadUpCommingConference()
        {
            ResUserGetUpcomingConferences userConfsResp = null;

            userConfsResp = DAL.RequestGetAllUserUpComingConference(Id, Email, password);
            if (userConfsResp != null && userConfsResp.Code == ResponseCode.success)
            {
                Conferences.Clear();
                foreach (Conference conf in userConfsResp.Conferences)
                {      
                    conf.StartTime = Common.Utility.GetLocalTime(conf.StartTime);
                    Conferences.Add(new EnConference(conf));
                }
                return userConfsResp.Code;
            }
            return ResponseCode.common_conn_problem;
        }

        public ResponseCode LoadConferenceSettings()
        {
            var getConfSettingsReq = DAL.RequestGetUserConferenceSettings(Email, password);
            // A response without Settings is handled as a connection failure, even if its code is
            // success.
            if (getConfSettingsReq == null || getConfSettingsReq.Settings == null)
                return ResponseCode.common_conn_problem;

            // With a non-success code, nothing is changed locally and the server code is passed
            // back.
            if (getConfSettingsReq.Code == ResponseCode.success)
            {
                this.ConferenceConfiguration = getConfSettingsReq.Settings;
                this.ConfRoomSize = getConfSettingsReq.ConferenceRoomSize;
                this.manageConferenceAutoRecordAllowed = getConfSettingsReq.ManageConferenceAutoRecordAllowed;
                this.MailSettings = getConfSettingsReq.MailSettings;
                // A missing MailSettings becomes a default instance, so code after a successful
                // load can use it without checking for null.
                if (this.MailSettings == null)
                    MailSettings = new UserMailSettings();

                if (this.ConferenceConfiguration == null)
                    this.ConferenceConfiguration = new ConferenceSettings();
            }

            return getConfSettingsReq.Code;
        }

        /// <summary>
        /// Finds the index that keeps Conferences ordered. An express conference always goes to
        /// index 0. Otherwise, express entries are skipped over and counted, and the method returns
        /// the index of the first non-express entry whose start time is later than the new one, or
        /// the list length. Example: with [ExpressA, ExpressB, 10:00, 12:00], a conference at 11:00
        /// counts 1 and 2 for the express rooms and 3 after 10:00, then stops at 12:00 and returns
        /// 3. A conference at an equal time goes after the existing one.
        /// </summary>
        private int SortedPosition(EnConference conference)
        {
            if (conference.RoomType == ConferenceRoomType.Express)
                return 0;

            int res = 0;
            foreach (var cnf in Conferences)
            {
                if (cnf.RoomType == ConferenceRoomType.Express)
                {
                    ++res;
                    continue;
                }
                if (conference.StartTime < cnf.StartTime)
                {
                    return res;
                }
                ++res;
            }
            return res;
        }

        /// <summary>
        /// Both pins start as empty strings, so on any failure the caller gets empty pins and not
        /// unset values.
        /// </summary>
        public ResponseCode ScheduleConference(EnConference conference, bool smsInvite, bool emailInvite, out string mpin, out string ppin)
        {
            mpin = string.Empty;
            ppin = string.Empty;

            // The local start time is turned to UTC for the request. Schedules is always null and
            // IsOutlookConference always false for conferences made here.
            ResConferenceCreate response = DAL.RequestScheduleConference(new ReqConferenceCreate
            {
                AutoDialoutSettings = conference.AutoDialoutSettings,
                ConferenceUsers = conference.Participants,
                Duration = conference.Duration,
                EntryType = conference.EntryType,
                IsOutlookConference = false,
                Name = conference.Name,
                RecurrenceInfo = conference.RecurrenceInfo,
                RecurrenceString = conference.RecurrenceString,
                Recurring = conference.Recurring,
                RoomSize = conference.RoomSize,
                Schedules = null,
                SendInviteMail = emailInvite,
                SendInviteSms = smsInvite,
                Settings = conference.Settings,
                StarTTime = conference.StartTime.ToUniversalTime(),
                MailSettings = conference.AutoMailSettings
            });

            if (response == null)
            {
                return ResponseCode.common_conn_problem;
            }

            // Only the server's own copy of the new conference is added locally, with its start
            // time turned back to local. It goes through SortedPosition so the list order holds.
            if (response.Code == ResponseCode.success)
            {
                response.Conference.StartTime = Utility.GetLocalTime(response.Conference.StartTime);
                EnConference conf = new EnConference(response.Conference);
                Conferences.Insert(SortedPosition(conf), conf);
                mpin = response.ModeratorPin;
                ppin = response.ParticipantPin;
            }

            return response.Code;
        }

        /// <summary>
        /// The edit is sent first, and the local list changes only after a success code.
        /// </summary>
        public ResponseCode EditSchedule(EnConference conference, bool sendSmsInvite, bool sendMailInvite)
        {
            ResConferenceEdit response = DAL.EditSchedule(conference, sendSmsInvite, sendMailInvite);
            if (response == null)
            {
                return ResponseCode.common_conn_problem;
            }

            if (response.Code != ResponseCode.success)
            {
                return response.Code;
            }

            // The local entry is found by Id and compared with the edited one on start time. Only
            // a change in time can move it in the list.
            EnConference conf = Conferences.Find(c => c.Id == conference.Id);
            if (conf.StartTime == conference.StartTime)
            {
                conf.copy(conference);
            }
            else
            {
                // The entry is removed before SortedPosition runs, so the index is worked out
                // without the conference counting itself. It is then put back at its new place.
                Conferences.Remove(conf);
                conf.copy(conference);
                Conferences.Insert(SortedPosition(conf), conf);
            }
            
            return response.Code;
        }

        /// <summary>
        /// Removes the local entry by Id only after the server confirms the delete. Any other code
        /// leaves the list as it was.
        /// </summary>
        public ResponseCode DeleteConference(string conferenceId)
        {
            ResConferenceDelete response = DAL.DeleteSchedule(conferenceId);
            if (response == null)
            {
                return ResponseCode.common_conn_problem;
            }
            if (response.Code != ResponseCode.success)
            {
                return response.Code;
            }
            EnConference conf = Conferences.Find(c => c.Id == conferenceId);
            Conferences.Remove(conf);
            return response.Code;
        }

        public ResponseCode SetContectsAndGroups(List<ConferenceParticipant> userContacts, List<ConferenceContactGroup> userGroups)
        {
            var setUsrGrpsResp = DAL.SetUserConfereneContactGroups(Id, userContacts, userGroups);
            if (setUsrGrpsResp == null)
                return ResponseCode.common_conn_problem;

            if (setUsrGrpsResp.Code == ResponseCode.success)
            {
                // Stores new lists built from the ones given, so later adds or removes on the
                // caller's lists don't change the stored ones. The elements themselves are shared.
                this.ConfContacts = new List<ConferenceParticipant>(userContacts);
                this.ConfContactGroups = new List<ConferenceContactGroup>(userGroups);
            }

            return setUsrGrpsResp.Code;
        }

        public ResponseCode AddUserContact(ConferenceParticipant contact)
        {
            // Sends a single-contact update. On success the local list gets a copy made by
            // GetCopyConferenceParticipant, not the caller's object.
            var req = new ReqUserUpdateConferenceContactGroups
            {
                NewContacts = new List<ConferenceParticipant>()
            };
            req.NewContacts.Add(contact);

            var updateRes = DAL.UpdateUserConfereneContactGroups(req);
            if (updateRes == null)
                return ResponseCode.common_conn_problem;

            if (updateRes.Code == ResponseCode.success)
            {
                confContacts.Add(Common.Utility.GetCopyConferenceParticipant(contact));
            }

            return updateRes.Code;
        }

        /// <summary>
        /// One request carries added contacts, removed contacts and changed groups. Each changed
        /// group is sent twice, once by name in DeletedGroupNames and once in NewGroups, so the
        /// server swaps the old group for the new one.
        /// </summary>
        public ResponseCode UpdateUserContacts(List<ConferenceParticipant> newContacts, List<ConferenceParticipant> deleteContacts, List<ConferenceContactGroup> updatedGroup)
        {
            var req = new ReqUserUpdateConferenceContactGroups
            {
                NewContacts = newContacts
            };
            // With a null updatedGroup, no group names or groups are sent, and only the contact
            // changes apply.
            if (updatedGroup != null)
            {
                req.DeletedGroupNames = new List<string>();
                foreach (ConferenceContactGroup grp in updatedGroup)
                {
                    req.DeletedGroupNames.Add(grp.Name);
                }
                req.NewGroups = updatedGroup;
            }
            req.DeletedContacts = deleteContacts;

            var updateRes = DAL.UpdateUserConfereneContactGroups(req);
            if (updateRes == null)
                return ResponseCode.common_conn_problem;

            if (updateRes.Code == ResponseCode.success)
            {
                if (updatedGroup != null)
                {
                    if (updatedGroup.Count > 0)
                    {
                        // Local group replace: the first group with the same exact name is removed
                        // and a copy of the new one is added. The group moves to the end of the
                        // list, and a name that did not exist before is just added.
                        foreach (ConferenceContactGroup ugrp in updatedGroup)
                        {
                            ConferenceContactGroup oldGrp = confContactGroups.Find(g => (g.Name == ugrp.Name));
                            if (oldGrp != null)
                            {
                                confContactGroups.Remove(oldGrp);
                            }
                            confContactGroups.Add(Common.Utility.GetConferenceContactGroupCopy(ugrp));
                        }
                    }
                }
                if (req.DeletedContacts != null)
                {
                    if (req.DeletedContacts.Count > 0)
                    {
                        foreach (ConferenceParticipant cp in req.DeletedContacts)
                        {
                            // Removed contacts are matched by the id from Utility.GetContactId,
                            // not by reference. Only the first match is removed for each entry,
                            // and a missing match is ignored.
                            ConferenceParticipant cpTobeRemoved = confContacts.Find(c => (Common.Utility.GetContactId(c) == Common.Utility.GetContactId(cp)));
                            if (cpTobeRemoved != null)
                            {
                                confContacts.Remove(cpTobeRemoved);
                            }
                        }
                    }
                }
                if (newContacts != null)
                {
                    if (newContacts.Count > 0)
                    {
                        foreach (ConferenceParticipant newContact in newContacts)
                        {
                            // Copies of the new contacts are added without a duplicate check, so a
                            // contact that is already there will appear twice locally.
                            confContacts.Add(Common.Utility.GetCopyConferenceParticipant(newContact));
                        }
                    }
                }
            }

            return updateRes.Code;
        }

        /// <summary>
        /// The request carries the new group and any new contacts, but on success only a copy of
        /// the group is added locally. The contacts sent are not added to confContacts here.
        /// </summary>
        public ResponseCode AddUserContactGroup(ConferenceContactGroup newGroup, List<ConferenceParticipant> newContacts)
        {
            var req = new ReqUserUpdateConferenceContactGroups
            {
                NewGroups = new List<ConferenceContactGroup>()
            };
            req.NewGroups.Add(newGroup);
            req.NewContacts = newContacts;

            var updateRes = DAL.UpdateUserConfereneContactGroups(req);
            if (updateRes == null)
                return ResponseCode.common_conn_problem;

            if (updateRes.Code == ResponseCode.success)
            {
                confContactGroups.Add(Common.Utility.GetConferenceContactGroupCopy(newGroup));
            }

            return updateRes.Code;
        }

        /// <summary>
        /// Sends the old group's name for deletion and the updated group as new, so renaming a
        /// group works the same way as editing it.
        /// </summary>
        public ResponseCode UpdateUserContactGroup(ConferenceContactGroup beforeUpdate, ConferenceContactGroup afterUpdate, List<ConferenceParticipant> newContacts)
        {
            var req = new ReqUserUpdateConferenceContactGroups{
                NewGroups = new List<ConferenceContactGroup>(),
                DeletedGroupNames = new List<string>()
            };
            req.NewGroups.Add(afterUpdate);
            req.DeletedGroupNames.Add(beforeUpdate.Name);
            req.NewContacts = newContacts;

            var updateRes = DAL.UpdateUserConfereneContactGroups(req);
            if (updateRes == null)
                return ResponseCode.common_conn_problem;

            if (updateRes.Code == ResponseCode.success)
            {
                // The local match on the old name ignores case, unlike the exact match in
                // UpdateUserContacts. Only the first match is removed, and the updated copy is
                // then added at the end.
                var rmvThisGrp = confContactGroups.Find(x => x.Name.ToUpper() == beforeUpdate.Name.ToUpper());
                if (rmvThisGrp != null)
                {
                    confContactGroups.Remove(rmvThisGrp);
                }
                confContactGroups.Add(Common.Utility.GetConferenceContactGroupCopy(afterUpdate));
            }

            return updateRes.Code;
        }

        /// <summary>
        /// Deletes by group name. On success, the first local group whose name matches without
        /// regard to case is removed, and nothing happens if there is none.
        /// </summary>
        public ResponseCode DeleteUserContactGroup(ConferenceContactGroup deleteGroup)
        {
            var req = new ReqUserUpdateConferenceContactGroups
            {
                DeletedGroupNames = new List<string>()
            };
            req.DeletedGroupNames.Add(deleteGroup.Name);

            var updateRes = DAL.UpdateUserConfereneContactGroups(req);
            if (updateRes == null)
                return ResponseCode.common_conn_problem;

            if (updateRes.Code == ResponseCode.success)
            {
                var rmvThisGrp = confContactGroups.Find(x => x.Name.ToUpper() == deleteGroup.Name.ToUpper());
                if (rmvThisGrp != null)
                {
                    confContactGroups.Remove(rmvThisGrp);
                }
            }

            return updateRes.Code;
        }

        /// <summary>
        /// Sends the conference options and mail options in one request. On success, the same
        /// values are mirrored into ConferenceConfiguration and MailSettings, so the local view
        /// matches without a reload.
        /// </summary>
        public ResponseCode SetPreference(bool autoRecord, bool closeOnModeratorExit,
            bool dialout, bool enterTone, bool exitTone, bool lectureMode,
            bool rollCall, bool rollCallNameOnEntry, bool rollCallNameOnExit,
            bool waitForModerator, bool syncContacts, bool playParticipantCountMessage,
            bool conferenceLockedReminder, bool conferencePostCallReport, bool conferenceRecordingReport,
            bool conferenceStartNotification, bool conferenceWaitForModeratorReminder, bool reservedConferenceCancelled,
            bool reservedConferenceScheduled, bool reservedConferenceStartReminder, int reservedConfereneStartReminderMinutes)
        {
            ReqUserSetConferenceSettings params2 = new ReqUserSetConferenceSettings();
            params2.AutoRecord = autoRecord;
            params2.CloseOnModeratorExit = closeOnModeratorExit;
            params2.Dialout = dialout;
            params2.EnterTone = enterTone;
            params2.ExitTone = exitTone;
            params2.LectureMode = lectureMode;
            params2.RollCall = rollCall;
            params2.RollCallNameOnEntry = rollCallNameOnEntry;
            params2.RollCallNameOnExit = rollCallNameOnExit;
            params2.WaitForModerator = waitForModerator;
            params2.MailSettings = new UserMailSettings
            {
                ConferenceLockedReminder = conferenceLockedReminder,
                ConferencePostCallReport = conferencePostCallReport,
                ConferenceRecordingReport = conferenceRecordingReport,
                ConferenceStartNotification = conferenceStartNotification,
                ConferenceWaitForModeratorReminder = conferenceWaitForModeratorReminder,
                ReservedConferenceCancelled = reservedConferenceCancelled,
                ReservedConferenceScheduled = reservedConferenceScheduled,
                ReservedConferenceStartReminder= reservedConferenceStartReminder,
                ReservedConfereneStartReminderMinutes = reservedConfereneStartReminderMinutes
            };
            // syncContacts is not part of this request. It is applied separately at the end
            // through the SyncMobileContacts property.
            params2.PlayParticipantCountMessage = playParticipantCountMessage;

            ResUserSetConferenceSettings setConfSettingsRes = DAL.UserSetPreferences(params2);
            if (setConfSettingsRes == null)
                return ResponseCode.common_conn_problem;

            // On any non-success code, the method returns before touching local state, so
            // ConferenceConfiguration keeps its earlier values.
            if (setConfSettingsRes.Code != ResponseCode.success)
            {
                return setConfSettingsRes.Code;
            }

            // ConferenceConfiguration must already exist here, from a successful
            // LoadConferenceSettings, or these writes fail.
            this.ConferenceConfiguration.AutoRecord = autoRecord;
            this.ConferenceConfiguration.RollCallNameOnEntry = rollCallNameOnEntry;
            this.ConferenceConfiguration.RollCallNameOnExit = rollCallNameOnExit;
            this.ConferenceConfiguration.CloseOnModeratorExit = closeOnModeratorExit;
            this.ConferenceConfiguration.Dialout = dialout;
            this.ConferenceConfiguration.EnterTone = enterTone;
            this.ConferenceConfiguration.ExitTone = exitTone;
            this.ConferenceConfiguration.LectureMode = lectureMode;
            this.ConferenceConfiguration.RollCall = rollCall;
            this.ConferenceConfiguration.WaitForModerator = waitForModerator;
            // The request's own UserMailSettings object becomes the stored MailSettings, so the
            // local copy holds exactly what was sent.
            this.MailSettings = params2.MailSettings;
            this.ConferenceConfiguration.PlayParticipantCount = playParticipantCountMessage;
            // This runs after the server accepted the settings and goes through the property
            // setter, which writes only when the value changes.
            this.SyncMobileContacts = syncContacts;
            return setConfSettingsRes.Code;
        }

        public string GetLocalPhoneNumber()
        {
            return DAL.GetUserLocalNumber();
        }

        public bool SetLocalPhoneNumber(string phone)
        {
            return DAL.UpdateUserLocalNumber(phone);
        }

        /// <summary>
        /// The new password is sent as given, and the stored password field is not changed by this
        /// method.
        /// </summary>
        public ResponseCode ChangePassword(string NewPassword)
        {
            ResUserChangePassword resPassChange = DAL.ChangeUserPassword(new ReqUserChangePassword { Password = NewPassword });
            if (resPassChange == null)
                return ResponseCode.common_conn_problem;
            return resPassChange.Code;
        }

        /// <summary>
        /// Runs entirely under lockObj, so the getters of ConfContacts and ConfContactGroups wait
        /// for it. On failure, the previous lists are kept. Any list left null is replaced by an
        /// empty one, so the edit methods can add and remove afterwards. An exception gives false
        /// but still leaves the lists as they were at that point.
        /// </summary>
        public bool LoadContactsGroups()
        {
            lock (lockObj)
            {
                try
                {
                    bool isLoaded = false;
                    var userGroupsResp = DAL.GetUserContactGroups(this.Id);
                    if (userGroupsResp != null && userGroupsResp.Code == ResponseCode.success)
                    {
                        confContactGroups = userGroupsResp.Groups;
                        confContacts = userGroupsResp.Contacts;
                        isLoaded = true;
                    }
                    if (confContactGroups == null)
                        confContactGroups = new List<ConferenceContactGroup>();

                    if (confContacts == null)
                        confContacts = new List<ConferenceParticipant>();

                    return isLoaded;
                }
                catch 
                {
                    return false;
                }
            }
        }

        public List<ConferenceCdr> GetConferenceLog(DateTime startTime, DateTime endTime, out ResponseCode responseCode)
        {
            // The local dates become a whole-day range: from 00:00:00 on the start day to 23:59:59
            // on the end day. These DateTimes have Unspecified kind, which ToUniversalTime treats
            // as local before it converts. The other log queries below build their ranges the same
            // way.
            var log = DAL.GetConferenceCdrByDateRange(
               new ReqUserGetConferenceCdrByDateRange { 
                    StartDate = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0).ToUniversalTime(), 
                    EndDate =   new DateTime(endTime.Year, endTime.Month, endTime.Day, 23, 59, 59).ToUniversalTime()
               });

            // A missing response gives an empty list and common_conn_problem, so callers never
            // need to check the list for null.
            if (log == null)
            {
                responseCode = ResponseCode.common_conn_problem;
                return new List<ConferenceCdr>();
            }

            responseCode = log.Code;

            if (log.ConferencesCdrs != null)
            {
                foreach (ConferenceCdr cdr in log.ConferencesCdrs)
                {
                    // Times are changed in place on the response objects, so the returned list
                    // holds local times.
                    cdr.StartTime = cdr.StartTime.ToLocalTime();
                    cdr.ClosingTime = cdr.ClosingTime.ToLocalTime();
                    
                    if (cdr.Participants != null)
                    {
                        foreach (ParticipantCdr partCdr in cdr.Participants)
                        {
                            partCdr.JoinTime = partCdr.JoinTime.ToLocalTime();
                            partCdr.DisconnectionTime = partCdr.DisconnectionTime.ToLocalTime();
                        }
                        // Participants of each conference are sorted by join time, earliest first.
                        cdr.Participants.Sort(
                            delegate(ParticipantCdr x, ParticipantCdr y)
                            {
                                return x.JoinTime.CompareTo(y.JoinTime);
                            });
                    }
                }
                // Conferences are sorted by start time, newest first, because the comparison is
                // reversed. The response's own list is returned.
                log.ConferencesCdrs.Sort((x, y) => y.StartTime.CompareTo(x.StartTime));
                return log.ConferencesCdrs;
            }
            return new List<ConferenceCdr>();
        }

        /// <summary>
        /// Works like GetConferenceLog for recordings: whole-day UTC range, local times on return,
        /// newest first, and an empty list when there is no response or no data.
        /// </summary>
        public List<ConferenceRecordingCdr> GetConferenceRecordingLog(DateTime startTime, DateTime endTime, out ResponseCode responseCode)
        {
            var log = DAL.GetConferenceRecordingLog(
                new ReqUserGetConferenceRecordingCdrByDateRange
                { 
                    StartDate = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0).ToUniversalTime(), 
                    EndDate = new DateTime(endTime.Year, endTime.Month, endTime.Day, 23, 59, 59).ToUniversalTime()
                });

            if (log == null)
            {
                responseCode = ResponseCode.common_conn_problem;
                return new List<ConferenceRecordingCdr>();
            }

            responseCode = log.Code;

            if (log.RecordingCdrs != null)
            {
                foreach (ConferenceRecordingCdr cdr in log.RecordingCdrs)
                {
                    cdr.StartTime = cdr.StartTime.ToLocalTime();
                    cdr.EndTime = cdr.EndTime.ToLocalTime();
                }
                log.RecordingCdrs.Sort((x, y) => y.StartTime.CompareTo(x.StartTime));
                return log.RecordingCdrs;
            }
            return new List<ConferenceRecordingCdr>();
        }


        /// <summary>
        /// Unlike the other logs, each call record has its times changed with Utility.GetLocalTime
        /// and is wrapped in EnPbxCallCdr. The wrapped list is what gets sorted newest first and
        /// returned.
        /// </summary>
        public List<EnPbxCallCdr> GetPbxCallLog(DateTime startTime, DateTime endTime, out ResponseCode responseCode)
        {
            var ret = new List<EnPbxCallCdr>();
            var callCdr = DAL.GetPbxCallLog(
                new ReqUserGetPbxCallCdrByDateRange{ 
                    StartDate = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0).ToUniversalTime(), 
                    EndDate = new DateTime(endTime.Year, endTime.Month, endTime.Day, 23, 59, 59).ToUniversalTime()
                });
            if (callCdr == null)
            {
                responseCode = ResponseCode.common_conn_problem;
                return ret;
            }

            responseCode = callCdr.Code;

            if (callCdr.CallCdrs != null)
            {
                foreach (PbxCallCdr cdr in callCdr.CallCdrs)
                {
                    cdr.StartTime = Utility.GetLocalTime(cdr.StartTime);
                    cdr.EndTime = Utility.GetLocalTime(cdr.EndTime);
                    cdr.AnsweredTime = Utility.GetLocalTime(cdr.AnsweredTime);
                    ret.Add(new EnPbxCallCdr(cdr));
                }
                ret.Sort((x, y) => y.StartTime.CompareTo(x.StartTime));
                return ret;
            }
            return ret;
        }

        /// <summary>
        /// Same pattern for call recordings: whole-day UTC range, start and end turned to local,
        /// newest first, and an empty list if anything is missing.
        /// </summary>
        public List<PbxCallRecordingCdr> GetPbxCallRecordingLog(DateTime startTime, DateTime endTime, out ResponseCode responseCode)
        {
            var log = DAL.GetPbxCallRecordingLog(
                new ReqUserGetPbxCallRecordingCdrByDateRange
                { 
                    StartDate = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0).ToUniversalTime(), 
                    EndDate = new DateTime(endTime.Year, endTime.Month, endTime.Day, 23, 59, 59).ToUniversalTime()
                });
           
            if (log == null)
            {
                responseCode = ResponseCode.common_conn_problem;
                return new List<PbxCallRecordingCdr>();
            }

            responseCode = log.Code;

            if (log.CallRecordingCdrs != null)
            {
                foreach (PbxCallRecordingCdr cdr in log.CallRecordingCdrs)
                {
                    cdr.StartTime = cdr.StartTime.ToLocalTime();
                    cdr.EndTime = cdr.EndTime.ToLocalTime();
                }
                log.CallRecordingCdrs.Sort((x, y) => y.StartTime.CompareTo(x.StartTime));
                return log.CallRecordingCdrs;
            }
            return new List<PbxCallRecordingCdr>();
        }

        /// <summary>
        /// Passes the target file path and recording id on to DAL. Nothing comes back, so the
        /// caller gets no result for the download from this method.
        /// </summary>
        public void GetConferenceRecording(string recordingId, string filePath)
        {
            DAL.DownloadConferenceRecording(filePath, new ReqConferenceRecordingGetMp3Raw { RecordingId = recordingId });
        }

        public void GetPbxCallRecording(string recordingId, string filePath)
        {
            DAL.DownloadPbxCallRecording(filePath, new ReqPbxCallRecordingGetMp3Raw { CallRecordingId = recordingId });
        }

        /// <summary>
        /// Voice mail records have only their start time turned to local before they are sorted
        /// newest first.
        /// </summary>
        public List<PbxVoiceMailCdr> GetPbxVoiceMailLog(DateTime startTime, DateTime endTime, out ResponseCode responseCode)
        {
            var log = DAL.GetPbxVoiceMailLog(
               new ReqUserGetPbxVoiceMailCdrByDateRange
               { 
                   StartDate = new DateTime(startTime.Year, startTime.Month, startTime.Day, 0, 0, 0).ToUniversalTime(),
                   EndDate = new DateTime(endTime.Year, endTime.Month, endTime.Day, 23, 59, 59).ToUniversalTime()
               });
            
            if (log == null)
            {
                responseCode = ResponseCode.common_conn_problem;
                return new List<PbxVoiceMailCdr>();
            }

            responseCode = log.Code;

            if (log.VoiceMailCdrs != null)
            {
                foreach (PbxVoiceMailCdr cdr in log.VoiceMailCdrs)
                {
                    cdr.StartTime = cdr.StartTime.ToLocalTime();
                }
                log.VoiceMailCdrs.Sort((x, y) => y.StartTime.CompareTo(x.StartTime));
                return log.VoiceMailCdrs;
            }
            return new List<PbxVoiceMailCdr>();
        }

        public void GetPbxVoiceMail(string recordingId, string filePath)
        {
            DAL.DownloadPbxVoiceMail(filePath, new ReqPbxVoiceMailGetMp3Raw { VoiceMailId = recordingId });
        }

        /// <summary>
        /// With no response, this returns null and common_conn_problem. Otherwise the detail, which
        /// may be null, comes back with its online time turned to local, along with the server
        /// code.
        /// </summary>
        public UserSipDetail GetSipDetail(out ResponseCode responseCode)
        {
            var log = DAL.GetUserSipDetail(new ReqUserGetSipDetail());
            if (log == null)
            {
                responseCode = ResponseCode.common_conn_problem;
                return null;
            }

            if (log.SipDetail != null)
            {
                log.SipDetail.OnlineTime = log.SipDetail.OnlineTime.ToLocalTime();
            }

            responseCode = log.Code;

            return log.SipDetail;
        }

        /// <summary>
        /// With no response, this returns null. A response without a list returns an empty list
        /// with the server code, and otherwise each ACD's online time is turned to local in place.
        /// </summary>
        public List<ACD> GetAcd(out ResponseCode responseCode)
        {
            var log = DAL.GetUserACD(new ReqUserGetACD());
            if (log == null)
            {
                responseCode = ResponseCode.common_conn_problem;
                return null;
            }

            responseCode = log.Code;

            if (log.ACDs == null)
                return new List<ACD>();
            
            if (log.ACDs != null)
            {
                foreach (ACD acd in log.ACDs)
                {
                    acd.OnlineTime = acd.OnlineTime.ToLocalTime();
                }
            }
            return log.ACDs;
        }

        /// <summary>
        /// With no response, this returns null. Any response, whatever its code, is wrapped in a
        /// new PbxSetting.
        /// </summary>
        public PbxSetting GetPbxSetting(out ResponseCode responseCode)
        {
            var log = DAL.GetUserPbxSettings(new ReqUserGetPbxSettings());
            if (log == null)
            {
                responseCode = ResponseCode.common_conn_problem;
                return null;
            }

            responseCode = log.Code;
            return new PbxSetting(log);
        }

        public ResponseCode SetPbxSetting(PbxSetting newSettings)
        {
            // CustomVoiceMailMedia is always sent as null, so this call sends no media itself.
            var response = DAL.SetUserPbxSettings(new ReqUserSetPbxSettings
            {
                CallForwardingEnabled = newSettings.CallForwardingEnabled,
                CallForwardToExtension = newSettings.CallForwardToExtension,
                CallForwardToPhoneNumber = newSettings.CallForwardToPhoneNumber,
                CustomVoiceMailMedia = null,
                CustomVoiceMailMessageEnabled = newSettings.CustomVoiceMailMessageEnabled,
                CustomVoiceMailMessageFileName = newSettings.CustomVoiceMailMessageFileName,
                RecordAllExternalCalls = newSettings.RecordAllExternalCalls,
                RecordAllInternalCalls = newSettings.RecordAllInternalCalls,
                RecordingEmailEnabled = newSettings.RecordingEmailEnabled,
                VoiceMailEmailEnabled = newSettings.VoiceMailEmailEnabled
            });

            if (response == null)
                return ResponseCode.common_conn_problem;
            return response.Code;
        }

        /// <summary>
        /// By default this asks for records 0 to 99 of all extension types, without paging,
        /// searching by name and sorted by extension name A to Z. totalActualRecord is the count
        /// the server reports, which can be larger than the page returned.
        /// </summary>
        public List<PbxExtension> GetDirectory(out ResponseCode responseCode, 
            out int totalActualRecord, PbxExtensionFilter filterType = PbxExtensionFilter.All, bool paginated = false,
            int startRecord = 0, int endRecord = 99, string searchText = "")
        {
            var resDir = DAL.GetUserPbxExtension(new ReqUserGetPbxExtension
            {
                StartRecord = startRecord,
                EndRecord = endRecord,
                ExtensionTypeFilter = filterType,
                Paginate = paginated,
                SearchField = PbxAccountExtensionSearchField.Name,
                SearchText = searchText,
                SortAsc = true,
                SortField = PbxAccountExtensionSortField.ExtensionName
            });

            // A missing response gives an empty list and a total of 0.
            if (resDir == null)
            {
                responseCode = ResponseCode.common_conn_problem;
                totalActualRecord = 0;
                return new List<PbxExtension>();
            }
            responseCode = resDir.Code;
            totalActualRecord = resDir.ActualRecords;

            if (resDir.Extensions != null)
            {
                foreach (var ext in resDir.Extensions)
                {
                    ext.OnlineTime = Utility.GetLocalTime(ext.OnlineTime);
                }
            }

            // The response's list is returned as it is, so it can be null when the server sent no
            // extensions.
            return resDir.Extensions;
        }

        /// <summary>
        /// With no response, this returns an empty string. Otherwise it returns the password from
        /// the response and the server's code.
        /// </summary>
        public string ResetPbxPassword(out ResponseCode responseCode)
        {
            var res = DAL.ResetUserPbxPassword(new ReqUserResetPbxPassword());
            if (res == null)
            {
                responseCode = ResponseCode.common_conn_problem;
                return string.Empty;
            }

            responseCode = res.Code;
            return res.Password;
        }

        /// <summary>
        /// With no response, this returns null and common_conn_problem. Otherwise it returns the
        /// server's number list for the given pin with the response code.
        /// </summary>
        public ConferenceNumberList GetConferenceNumberListByPin(string pin, out ResponseCode responseCode)
        {
            var resNumberList = DAL.RequestGetConferenceNumberListByPin(pin);
            if (resNumberList == null)
            {
                responseCode = ResponseCode.common_conn_problem;
                return null;
            }
            responseCode = resNumberList.Code;
            return resNumberList.NumberList;
        }

        public bool AddCalendarEventExtraInfo(CalendarEventExtraInfo extraInfo)
        {
            return DAL.AddCalendarEventExtraInfo(extraInfo);
        }

        public CalendarEventExtraInfo GetCalendarEventExtraInfo(string calendarEventId)
        {
            return DAL.GetCalendarEventExtraInfo(calendarEventId);
        }

        /// <summary>
        /// The profile is set to null before the call, so it is null on a connection failure. When
        /// a response exists, it holds whatever participant profile the response carries, whatever
        /// the code.
        /// </summary>
        public ResponseCode GetConferenceDtmfProfile(string pin, out ConferenceDtmfProfile participantDtmfProfile)
        {
            var resDtmfProfile = DAL.RequestGetDtmfProfile(pin);
            participantDtmfProfile = null;
            if (resDtmfProfile == null)
                return ResponseCode.common_conn_problem;

            participantDtmfProfile = resDtmfProfile.ParticipantProfile;
            return resDtmfProfile.Code;
        }
    }
}
