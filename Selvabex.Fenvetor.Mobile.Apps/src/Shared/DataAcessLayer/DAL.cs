/*
 * Talks to the conferencing server for the mobile app and keeps small local stores on disk. Most
 * server calls fill a v11 request with the login held in the static userData, post it through
 * WebRequestHelper to ServerAddress plus an operation path, and return the typed response; an
 * exact WebException is rethrown and other failures become null or an error string.
 * IsAuthenticated has to run first: it reads the stored credentials and creates userDB and the
 * download queue. On success it, like RequestAuthenticate, sets the server clock offset that
 * SetDiagnosisInfo uses and starts a background merge of server and phone contacts under
 * allContactsLock. Recording and voice-mail downloads are queued and drained by a worker thread,
 * and the queue is mirrored to a file so leftovers of an interrupted run are deleted at the next
 * IsAuthenticated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Selvabex.Fenvetor.PublicApi.Contracts;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using System.IO;
using System.Runtime.Serialization;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Response;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Request;

namespace Selvabex.Fenvetor.Mobile.Apps.Shared.DataAcessLayer
{
    /// <summary>
    /// All state is static, so one login, one settings store, one contact list and one download
    /// queue are shared by every caller and thread in the process. Only the contact lists and the
    /// download queue are guarded by locks; userData, userDB and the timing fields are read and
    /// written directly from whichever thread calls in.
    /// </summary>
    public class DAL
    {
        #region Variables
        /// <summary>
        /// Stored credentials, written by WriteData and read back by ReadData under the base name
        /// in fileName. Because the class is [Serializable], DataContractSerializer writes its
        /// auto-property backing fields, so renaming a property changes the element names in the
        /// stored file.
        /// </summary>
        [Serializable]
        private class UserData
        {
            public string LoginId { get; set; }

            /// <summary>
            /// Holds whatever value was sent as PasswordMD5 at login; the same value is copied into
            /// every later request and compared in GetUserSyncMobileContacts.
            /// </summary>
            public string Password { get; set; }
        }

        /// <summary>
        /// Per-login settings kept in one file per login id, at the path
        /// OsSpecific.GetEnviromentPath builds from that id; the anonymous user has the file named
        /// by AnonymousLoginId. It is serialized the same way as UserData, so the backing-field
        /// naming rule applies here too.
        /// </summary>
        [Serializable]
        private class UserDataBase
        {
            public string LoginId { get; set; }

            public string Phone { get; set; }

            public bool SyncMobileContacts { get; set; }

            /// <summary>
            /// Kept non-null by both constructors and by LoadDB. GetAudioProfileList hands out this
            /// very list, so a caller that changes it changes what the next UpdateDB writes.
            /// </summary>
            public List<EnAudioProfile> AudioProfile { get; set; }

            /// <summary>
            /// Blank state that IsAuthenticated installs before any login is known. An UpdateDB on
            /// this instance goes to the anonymous file, because LoginId is empty.
            /// </summary>
            public UserDataBase()
            {
                LoginId = string.Empty;
                Phone = string.Empty;
                SyncMobileContacts = false;
                AudioProfile = new List<EnAudioProfile>();
            }

            /// <summary>
            /// Loads at once and discards the bool result of LoadDB. A missing file leaves defaults
            /// with LoginId set to the argument.
            /// </summary>
            public UserDataBase(string loginId)
            {
                LoadDB(loginId);
            }

            /// <summary>
            /// Returns true only when the file exists and deserializes. Example: LoadDB("user1")
            /// with no file sets LoginId to "user1", clears the other fields and returns false, so
            /// a following UpdateDB creates that file. On an exception it returns false and keeps
            /// whatever fields had been set before the throw.
            /// </summary>
            public bool LoadDB(string loginId)
            {
                try
                {
                    string fileName = OsSpecific.GetEnviromentPath(loginId);

                    if (File.Exists(fileName))
                    {
                        Stream openFileStream = File.Open(fileName, FileMode.Open);
                        DataContractSerializer deserializer = new DataContractSerializer(typeof(UserDataBase));
                        // The file is read into a separate instance and the four fields are copied
                        // over, because an object cannot replace itself with a deserialized one.
                        // The LoginId stored in the file takes precedence over the argument.
                        UserDataBase data = (UserDataBase)deserializer.ReadObject(openFileStream);
                        openFileStream.Close();

                        LoginId = data.LoginId;
                        Phone = data.Phone;
                        SyncMobileContacts = data.SyncMobileContacts;
                        AudioProfile = data.AudioProfile;
						// A file written with no audio list deserializes with null here; replacing
						// it keeps the non-null rule set by the constructors.
						if (AudioProfile == null)
						{
							AudioProfile = new List<EnAudioProfile>();
						}
                        data = null;
                        deserializer = null;
                        openFileStream = null;
                        return true;
                    }

                    // No file yet: reset to a fresh state for this login, so an earlier user's
                    // phone, sync flag or audio list do not carry over.
                    LoginId = loginId;
                    Phone = string.Empty;
                    SyncMobileContacts = false;
                    AudioProfile = new List<EnAudioProfile>();

                    return false;
                }
                catch
                {
                    return false;
                }
            }

            /// <summary>
            /// Writes this object to the file for its LoginId, or to the AnonymousLoginId file when
            /// LoginId is null, empty or whitespace. Returns false on any exception instead of
            /// throwing. Example: once DeleteLoginCredentials has blanked LoginId, UpdateDB writes
            /// to the anonymous file, not the old user's.
            /// </summary>
            public bool UpdateDB()
            {
                try
                {
                    string userId = (string.IsNullOrWhiteSpace(LoginId)) ? DAL.AnonymousLoginId : LoginId;
                    string fileName = OsSpecific.GetEnviromentPath(userId);

                    // The old file is removed first, so a write that fails after this point leaves
                    // no settings file, and the next LoadDB falls back to defaults.
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }

                    // FileMode.Create makes a new file; the serializer writes the whole object,
                    // and the stream is closed before true is returned.
                    Stream saveFileStream = File.Open(fileName, FileMode.Create);
                    DataContractSerializer serializer = new DataContractSerializer(typeof(UserDataBase));
                    serializer.WriteObject(saveFileStream, this);
                    saveFileStream.Close();

                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Seconds to add to local time to get the server's time, set on each Ok authentication and
        /// used by both diagnosis helpers. It stays zero until then, so early requests carry plain
        /// local-clock times.
        /// </summary>
        private static double ServerClientTimeDiff = 0; // in seconds
        /// <summary>
        /// Current credentials. Null until ReadData finds a file or RequestAuthenticate succeeds.
        /// The request methods read it; where that read sits inside the try, a null gives a null
        /// result, and where it sits before the try, the exception reaches the caller.
        /// </summary>
        private static UserData userData = null;
        /// <summary>
        /// Settings of the current user. IsAuthenticated creates it blank and Ok logins reload it
        /// for the user. RequestAuthenticate, LoadAnonymousUserDb and DeleteLoginCredentials use it
        /// without a null check, so IsAuthenticated has to run before them.
        /// </summary>
        private static UserDataBase userDB = null;
        /// <summary>
        /// Guards allContacts and phoneContacts while the background merge builds them. The two
        /// getters take it too, so they wait for a merge in progress.
        /// </summary>
        private static object allContactsLock = new object();
        /// <summary>
        /// Server contacts plus phone-only contacts, sorted by name. It is null until the first
        /// merge assigns it and is replaced by a new list on each merge.
        /// </summary>
        private static List<ConferenceParticipant> allContacts = null;
        private static List<ConferenceParticipant> phoneContacts = null;

        /// <summary>
        /// Id of the last request that passed through SetLastRequestDiagnosisDetail;
        /// SetDiagnosisInfo sends it with the next request. It is empty before the first such
        /// request.
        /// </summary>
        private static string lastReqId = string.Empty;
        /// <summary>
        /// Round-trip seconds of that same last request, sent as LastRequestRoundTripTime. It is
        /// zero before the first one.
        /// </summary>
        private static double lastReqRecievTime = 0;

        /// <summary>
        /// Read through OsSpecific on every access, so each request uses the value configured at
        /// that moment. Operation paths are appended to it, for example ServerAddress +
        /// "/v11/Request/UserAuthenticate".
        /// </summary>
        private static string ServerAddress
        {
            get
            { return OsSpecific.GetString("APP_SERVER_URL"); }
        }

        /// <summary>
        /// Fixed token that the by-PIN anonymous requests send in place of a login.
        /// </summary>
        private static string AnonymousAuthToken
        {
            get { return "ANONYMOUS_AUTH_TOKEN"; }
        }

        /// <summary>
        /// Login id whose settings file holds the anonymous user's data; UpdateDB also falls back
        /// to it when LoginId is blank.
        /// </summary>
        private static string AnonymousLoginId = "Anonymous";
        /// <summary>
        /// Base name of the credentials file that WriteData and ReadData pass to
        /// OsSpecific.GetEnviromentPath. The local variables named fileName in those methods shadow
        /// it, so they reach it as DAL.fileName.
        /// </summary>
        private static string fileName = "UserData";
        #endregion

        #region Events

        #endregion

        #region User CallBacks
        /// <summary>
        /// Silent login from the stored credentials. Before it checks them, it resets userDB to a
        /// blank instance and restores the download queue, so these side effects happen even when
        /// it returns null for absent or empty credentials. With credentials present it
        /// re-authenticates; on ResponseCode.Ok it sets the clock offset, loads the user's
        /// settings, sets currentUser.Id and returns response.User, and any other code gives null.
        /// The out password holds the stored value whenever credentials exist, even if the server
        /// rejects them.
        /// </summary>
        public static User IsAuthenticated(out string password, EnUser currentUser)
        {
            password = string.Empty;

            try
            {
                password = string.Empty;
                // ReadData returns null for a missing or unreadable file. The cast to UserData is
                // inside the try, so a wrong type also ends in the catch and gives null.
                userData = (UserData)DAL.ReadData();
                userDB = new UserDataBase();
                LoadDownloadingRecords();

                if (userData == null || string.IsNullOrEmpty(userData.LoginId) || string.IsNullOrEmpty(userData.Password))
                {
                    return null;
                }

                password = userData.Password;

                ReqUserAuthenticate request = new ReqUserAuthenticate()
                {
                    LoginCode = userData.LoginId,
                    PasswordMD5 = userData.Password,
                    Client = OsSpecific.OsType(),
                };

                ResUserAuthenticate response = null;
                DateTime st = DateTime.Now;
                // Uses the Zip variant of the helper. A null response makes the Code check throw;
                // that is not a WebException, so the catch returns null.
                response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserAuthenticate", request, typeof(ResUserAuthenticate)) as ResUserAuthenticate;

                if (response.Code == ResponseCode.Ok)
                {
                    DateTime rt = DateTime.Now;
                    TimeSpan Td = rt.Subtract(st);
                    // The offset assumes the server stamped its time halfway through the round
                    // trip. Example: sent at 10:00:00 and answered at 10:00:02 local, with a
                    // server time of 10:00:30 after conversion to local time; adding half of the 2
                    // s gives 10:00:31, so ServerClientTimeDiff = 31 - 2 = 29 seconds.
                    response.ServerTimeUtc = response.ServerTimeUtc.ToLocalTime();
                    response.ServerTimeUtc = response.ServerTimeUtc.AddSeconds(Td.TotalSeconds / 2);
                    ServerClientTimeDiff = ((response.ServerTimeUtc).Subtract(rt)).TotalSeconds;

                    // Switches userDB from the blank instance to this login's file. Its
                    // SyncMobileContacts flag decides below whether the merged list is pushed to
                    // the server.
                    userDB.LoadDB(userData.LoginId);
                    currentUser.Id = response.User.Id;

                    //load contact and contact group
                    if (response.User.ConferencingAllowed)
                    {
                        // The merge runs on its own thread so that the login returns without
                        // waiting for phone contacts or groups. currentUser is shared with that
                        // thread and is changed by it after this method has returned.
                        Thread thr = new Thread(delegate()
                        {
                            try
                            {
                                //All work related to synced mobile contact should complete before other api call.
                                lock (allContactsLock)
                                {
                                    // Groups load on a second thread while this one reads the
                                    // phone contacts. The Join makes sure ConfContacts has been
                                    // filled before it is copied below.
                                    Thread readContactGroupThread = new Thread(delegate()
                                    {
                                        currentUser.LoadContactsGroups();
                                    });
                                    readContactGroupThread.Start();

                                    phoneContacts = OsSpecific.GetUserByContacts(response.User);

                                    readContactGroupThread.Join();

                                    // Starts from a copy of the server contacts, appends each
                                    // phone contact that Utility.IsContactIdEqual does not match
                                    // to one already present, then sorts by upper-cased name.
                                    // Example: the server list [beta, Alpha] and the phone list
                                    // [alpha, with the same id as Alpha, gamma] give [Alpha, beta,
                                    // gamma].
                                    allContacts = new List<ConferenceParticipant>(currentUser.ConfContacts);

                                    foreach (ConferenceParticipant contact in phoneContacts)
                                    {
                                        ConferenceParticipant findConfContact = allContacts.Find(cont => Utility.IsContactIdEqual(cont, contact));
                                        if (findConfContact == null)
                                        {
                                            allContacts.Add(contact);
                                        }
                                    }
                                    // A contact whose Name is null makes ToUpper throw, and the
                                    // empty catch then ends the thread's work with no server sync.
                                    allContacts.Sort(delegate(ConferenceParticipant x, ConferenceParticipant y) { return x.Name.ToUpper().CompareTo(y.Name.ToUpper()); });
                                }

                                // This sync runs after the lock is released, so GetAllContacts can
                                // already return the merged list while the upload is still
                                // running. In RequestAuthenticate the same steps stay inside the
                                // lock.
                                ResUserSetConferenceContactGroups resUserSyncContact = null;
                                if (userDB.SyncMobileContacts)
                                {
                                    resUserSyncContact = DAL.SetUserConfereneContactGroups(response.User.Id, allContacts, currentUser.ConfContactGroups);
                                }

                                // currentUser.ConfContacts is replaced by a copy of the merged
                                // list only when an upload was made and the server answered Ok;
                                // otherwise it is left as it was.
                                if (resUserSyncContact != null && resUserSyncContact.Code == ResponseCode.Ok)
                                {
                                    currentUser.ConfContacts = new List<ConferenceParticipant>(allContacts);
                                }
                            }
                            catch
                            {
                            }
                        });
                        thr.Start();
                    }

                    // Writes back the same login and password that the request was built from.
                    // Nothing is saved to disk here, because these values were read from that
                    // file.
                    userData.Password = request.PasswordMD5;
                    userData.LoginId = request.LoginCode;

                    return response.User;
                }

                return null;
            }
            catch (Exception ex)
            {
                // Only an exact WebException is rethrown, so the caller can tell a network failure
                // from any other failure. Subclasses of WebException and every other exception
                // give null. The request methods below follow the same rule.
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Interactive login with a typed login id and password value. Unlike IsAuthenticated, it
        /// returns the whole response whatever its code, so the caller can react to codes such as
        /// LoginPasswordExpired. It does not reset userDB or the download queue; it relies on
        /// IsAuthenticated having created them.
        /// </summary>
        public static ResUserAuthenticate RequestAuthenticate(string userid, string password, EnUser currentUser)
        {
            try
            {
                ReqUserAuthenticate request = new ReqUserAuthenticate() 
                {
                    LoginCode = userid,
                    PasswordMD5 = password,
                    Client = OsSpecific.OsType(),
                };

                ResUserAuthenticate response = null;
                DateTime st = DateTime.Now;
                // Uses MakeWebRequest, not the Zip variant, and sends no diagnosis fields.
                response = WebRequestHelper.MakeWebRequest(ServerAddress + "/v11/Request/UserAuthenticate", request, typeof(ResUserAuthenticate)) as ResUserAuthenticate;
                if (response.Code == ResponseCode.Ok)
                {
                    DateTime rt = DateTime.Now;
                    TimeSpan Td = rt.Subtract(st);
                    response.ServerTimeUtc = response.ServerTimeUtc.ToLocalTime();
                    response.ServerTimeUtc = response.ServerTimeUtc.AddSeconds(Td.TotalSeconds / 2);
                    ServerClientTimeDiff = ((response.ServerTimeUtc).Subtract(rt)).TotalSeconds;

                    // userData is still null here when no credentials file existed when
                    // IsAuthenticated ran.
                    if (userData == null)
                    {
                        userData = new UserData();
                    }

                    userData.LoginId = userid;
                    userData.Password = request.PasswordMD5;
                    // Credentials are saved only after the server accepts them, or reports
                    // LoginPasswordExpired, so a mistyped password never overwrites the stored
                    // login.
                    WriteData(userData);

                    // Loads the settings of the login just accepted. A login with no file gets
                    // defaults with that LoginId, which the next UpdateDB stores.
                    userDB.LoadDB(userid);
                    currentUser.Id = response.User.Id;

                    //load contact and contact group
                    if (response.User.ConferencingAllowed)
                    {
                        Thread thr = new Thread(delegate()
                        {
                            try
                            {
                            // Here the merge and the server sync both run inside the lock, so
                            // GetAllContacts and GetPhoneContacts wait until the upload has
                            // finished or failed.
                            lock (allContactsLock)
                            {
                                Thread readContactGroupThread = new Thread(delegate()
                                {
                                    currentUser.LoadContactsGroups();
                                });
                                readContactGroupThread.Start();

                                phoneContacts = OsSpecific.GetUserByContacts(response.User);

                                readContactGroupThread.Join();

                                allContacts = new List<ConferenceParticipant>(currentUser.ConfContacts);
                                // This inner try covers the merge and sync. An exception while
                                // reading phone contacts is caught by the outer try, as in
                                // IsAuthenticated; LoadContactsGroups catches its own.
                                try
                                {
                                    foreach (ConferenceParticipant contact in phoneContacts)
                                    {
                                        ConferenceParticipant findConfContact = allContacts.Find(cont => Utility.IsContactIdEqual(cont, contact));
                                        if (findConfContact == null)
                                        {
                                            allContacts.Add(contact);
                                        }
                                    }

                                    allContacts.Sort(delegate(ConferenceParticipant x, ConferenceParticipant y) { return x.Name.ToUpper().CompareTo(y.Name.ToUpper()); });

                                    ResUserSetConferenceContactGroups resUserSyncContact = null;
                                    if (userDB.SyncMobileContacts)
                                    {
                                        resUserSyncContact = DAL.SetUserConfereneContactGroups(response.User.Id, allContacts, currentUser.ConfContactGroups);
                                    }

                                    if (resUserSyncContact != null && resUserSyncContact.Code == ResponseCode.Ok)
                                    {
                                        currentUser.ConfContacts = new List<ConferenceParticipant>(allContacts);
                                    }
                                }
                                catch
                                {
                                }
                            }
                            }
                            catch
                            {
                            }
                        });
                        thr.Start();
                    }
                }
                else if (response.Code == ResponseCode.LoginPasswordExpired)
                {
                    // An expired password still has its credentials saved and its settings loaded.
                    // It gets no clock offset, no currentUser.Id and no contact merge.
                    if (userData == null)
                    {
                        userData = new UserData();
                    }

                    userData.LoginId = userid;
                    userData.Password = request.PasswordMD5;
                    WriteData(userData);
                    userDB.LoadDB(userid);
                }

                // Any other code is returned as it is, with nothing saved and userData unchanged.
                return response;
            }
            catch (Exception ex)
            {
                // Same rethrow rule as in IsAuthenticated. A null response also ends here, through
                // the Code check, and gives null.
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Stamps a request with the estimated server time in UTC, a new id, and the previous
        /// request's id and round trip. The id is LoginCode followed by the local tick count: for
        /// LoginCode "user1" it is "user1" followed by digits, and for a null LoginCode, as in the
        /// anonymous by-PIN request, it is the digits alone. Call it before sending and
        /// SetLastRequestDiagnosisDetail after, because that method reads RequestTime and RequestId
        /// back from the same request.
        /// </summary>
        public static void SetDiagnosisInfo(ReqBaseV11 reqBase)
        {
            reqBase.RequestTime = (DateTime.Now.AddSeconds(ServerClientTimeDiff)).ToUniversalTime();
            reqBase.RequestId = reqBase.LoginCode + DateTime.Now.Ticks;
            reqBase.LastRequestId = DAL.lastReqId;
            reqBase.LastRequestRoundTripTime = DAL.lastReqRecievTime;
        }

        /// <summary>
        /// Measures the round trip against RequestTime on the same estimated server clock, so the
        /// offset cancels out. Example: with a 29 s offset, a request stamped 10:00:29 server time
        /// and answered at local 10:00:01.5 gives 10:00:30.5 - 10:00:29 = 1.5 s, which is sent with
        /// the next request. It is skipped when the send throws, so a failed request leaves the
        /// previous values in place.
        /// </summary>
        private static void SetLastRequestDiagnosisDetail(ReqBaseV11 reqBase)
        {
            DateTime recievTime = DateTime.Now;
            recievTime = recievTime.AddSeconds(ServerClientTimeDiff);
            recievTime = recievTime.ToUniversalTime();
            DAL.lastReqRecievTime = (recievTime.Subtract(reqBase.RequestTime)).TotalSeconds;
            DAL.lastReqId = reqBase.RequestId;
        }

        /// <summary>
        /// Takes credentials as arguments instead of reading userData, so it works before userData
        /// is set. The sequence below of SetDiagnosisInfo, send, then SetLastRequestDiagnosisDetail
        /// is the pattern most request methods repeat.
        /// </summary>
        public static ResUserGetConferenceSettings RequestGetUserConferenceSettings(string loginId, string password)  
        { 
            ReqUserGetConferenceSettings request = new ReqUserGetConferenceSettings()
            {
                LoginCode = loginId,
                PasswordMD5 = password,
            };

            try
            {
                SetDiagnosisInfo(request);
                ResUserGetConferenceSettings response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetConferenceSettings", request, typeof(ResUserGetConferenceSettings)) as ResUserGetConferenceSettings;
                SetLastRequestDiagnosisDetail(request);
                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Also uses the passed login and password rather than userData.
        /// </summary>
        public static ResUserGetUpcomingConferences RequestGetAllUserUpComingConference(string userId, string loginId, string password)
        {
            ReqUserGetUpcomingConferences request = new ReqUserGetUpcomingConferences()
            {
                LoginCode = loginId,
                PasswordMD5 = password
            };

            try
            {
                SetDiagnosisInfo(request);
                ResUserGetUpcomingConferences response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetUpcomingConferences", request, typeof(ResUserGetUpcomingConferences)) as ResUserGetUpcomingConferences;
                SetLastRequestDiagnosisDetail(request);
                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Whatever LoginCode and PasswordMD5 the caller put on the request are replaced by the
        /// stored credentials, as in the other methods that read userData.
        /// </summary>
        public static ResConferenceCreate RequestScheduleConference(ReqConferenceCreate request)
        {
            try
            {
                request.LoginCode = DAL.userData.LoginId;
                request.PasswordMD5 = DAL.userData.Password;
                SetDiagnosisInfo(request);
                ResConferenceCreate response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceCreate", request, typeof(ResConferenceCreate)) as ResConferenceCreate;
                SetLastRequestDiagnosisDetail(request);
                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// The reads of userData sit inside the try here, so before any login this returns null
        /// instead of throwing.
        /// </summary>
        public static ResConferenceGetDetails RequestGetConference(string conferenceId)
        {
            try
            {
                ReqConferenceGetDetails request = new ReqConferenceGetDetails() 
                {
                    ConferenceId = conferenceId,
                    LoginCode = DAL.userData.LoginId,
                    PasswordMD5 = DAL.userData.Password
                };
                SetDiagnosisInfo(request);
                ResConferenceGetDetails response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceGetDetails", request, typeof(ResConferenceGetDetails)) as ResConferenceGetDetails;
                SetLastRequestDiagnosisDetail(request);
                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Same shape as RequestGetConference, but for the conference's number list.
        /// </summary>
        public static ResConferenceGetNumberList RequestGetConferenceNumberList(string conferenceId)
        {
            try
            {
                ReqConferenceGetNumberList request = new ReqConferenceGetNumberList()
                {
                    ConferenceId = conferenceId,
                    LoginCode = DAL.userData.LoginId,
                    PasswordMD5 = DAL.userData.Password
                };
                SetDiagnosisInfo(request);
                ResConferenceGetNumberList response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceGetNumberList", request, typeof(ResConferenceGetNumberList)) as ResConferenceGetNumberList;
                SetLastRequestDiagnosisDetail(request);

                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Anonymous lookup by PIN. It reads no userData, so it works before any login, and it
        /// still goes through the diagnosis pair.
        /// </summary>
        public static ResConferenceGetNumberListByPinAnonymous RequestGetConferenceNumberListByPin(string conferencePin)
        {
            try
            {
                ReqConferenceGetNumberListByPinAnonymous request = new ReqConferenceGetNumberListByPinAnonymous()
                {
                    AnonymousAuthToken = DAL.AnonymousAuthToken,
                    ConferencePin = conferencePin
                };
                SetDiagnosisInfo(request);
                ResConferenceGetNumberListByPinAnonymous response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceGetNumberListByPinAnonymous", request, typeof(ResConferenceGetNumberListByPinAnonymous)) as ResConferenceGetNumberListByPinAnonymous;
                SetLastRequestDiagnosisDetail(request);

                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Copies the edited Conference into the request field by field, converting StartTime with
        /// Utility.GetUniversalTime. The initializer runs before the try and reads userData, so
        /// with no login the exception reaches the caller instead of a null result.
        /// </summary>
        public static ResConferenceEdit EditSchedule(Conference conference, bool sendSmsInvite, bool sendMailInvite)
        {
            ReqConferenceEdit request = new ReqConferenceEdit()
            {
                AutoDialoutSettings = conference.AutoDialoutSettings,
                ConferenceId = conference.Id,
                ConferenceUsers = conference.Participants,
                Duration = conference.Duration,
                LoginCode = DAL.userData.LoginId,
                Name = conference.Name,
                PasswordMD5 = DAL.userData.Password,
                RecurrenceInfo = conference.RecurrenceInfo,
                RecurrenceString = conference.RecurrenceString,
                Recurring = conference.Recurring,
                RoomSize = conference.RoomSize,
                Settings = conference.Settings,
                StartTime = Selvabex.Fenvetor.Mobile.Apps.Shared.Common.Utility.GetUniversalTime(conference.StartTime),
                MailSettings = conference.AutoMailSettings,
                SendInviteSms = sendSmsInvite,
                SendInviteMail = sendMailInvite
            };

            try
            {
                request.LoginCode = userData.LoginId;
                request.PasswordMD5 = userData.Password;
                SetDiagnosisInfo(request);
                ResConferenceEdit response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceEdit", request, typeof(ResConferenceEdit)) as ResConferenceEdit;
                SetLastRequestDiagnosisDetail(request);
                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// As in EditSchedule, the request is built before the try from userData.
        /// </summary>
        public static ResConferenceDelete DeleteSchedule(string conferenceId)
        {
            ReqConferenceDelete request = new ReqConferenceDelete()
            {
                ConferenceId = conferenceId,
                LoginCode = DAL.userData.LoginId,
                PasswordMD5 = DAL.userData.Password,
            };

            try
            {
                request.LoginCode = userData.LoginId;
                request.PasswordMD5 = userData.Password;
                SetDiagnosisInfo(request);
                ResConferenceDelete response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceDelete", request, typeof(ResConferenceDelete)) as ResConferenceDelete;
                SetLastRequestDiagnosisDetail(request);
                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Overwrites the caller's credentials before the try, so a null userData throws out of
        /// this method.
        /// </summary>
        public static ResConferenceScheduleEdit EditRecurringSchedule(ReqConferenceScheduleEdit request)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;

            try
            {
                request.LoginCode = userData.LoginId;
                request.PasswordMD5 = userData.Password;
                SetDiagnosisInfo(request);
                ResConferenceScheduleEdit response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceScheduleEdit", request, typeof(ResConferenceScheduleEdit)) as ResConferenceScheduleEdit;
                SetLastRequestDiagnosisDetail(request);
                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Same credential handling as EditRecurringSchedule, but for deleting a recurring
        /// schedule.
        /// </summary>
        public static ResConferenceScheduleDelete DeleteRecurringSchedule(ReqConferenceScheduleDelete request)
        {
             request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;

			try
			{
                request.LoginCode = userData.LoginId;
                request.PasswordMD5 = userData.Password;
                SetDiagnosisInfo(request);
                ResConferenceScheduleDelete response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceScheduleDelete", request, typeof(ResConferenceScheduleDelete)) as ResConferenceScheduleDelete;
                SetLastRequestDiagnosisDetail(request);
                return response;
			}
			catch (Exception ex)
			{
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
			}
        }

        /// <summary>
        /// Sends the whole contact and group lists as given. The background merge passes
        /// allContacts and currentUser.ConfContactGroups here; in the RequestAuthenticate path,
        /// that thread still holds allContactsLock during the call.
        /// </summary>
        public static ResUserSetConferenceContactGroups SetUserConfereneContactGroups(string userId, List<ConferenceParticipant> userContacts, List<ConferenceContactGroup> userGroup)
        {
            ReqUserSetConferenceContactGroups request = new ReqUserSetConferenceContactGroups()
            {
                LoginCode = DAL.userData.LoginId,
                PasswordMD5 = DAL.userData.Password,
                Groups = userGroup,
                Contacts = userContacts
            };
           
            try
            {
                request.LoginCode = userData.LoginId;
                request.PasswordMD5 = userData.Password;
                SetDiagnosisInfo(request);
                ResUserSetConferenceContactGroups response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserSetConferenceContactGroups", request, typeof(ResUserSetConferenceContactGroups)) as ResUserSetConferenceContactGroups;
                SetLastRequestDiagnosisDetail(request);
                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Credentials are set inside the try, so a null userData gives null here.
        /// </summary>
        public static ResUserUpdateConferenceContactGroups UpdateUserConfereneContactGroups(ReqUserUpdateConferenceContactGroups request)
        {
            try
            {
                request.LoginCode = DAL.userData.LoginId;
                request.PasswordMD5 = DAL.userData.Password;
                SetDiagnosisInfo(request);
                ResUserUpdateConferenceContactGroups response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserUpdateConferenceContactGroups", request, typeof(ResUserUpdateConferenceContactGroups)) as ResUserUpdateConferenceContactGroups;
                SetLastRequestDiagnosisDetail(request);
                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Sends the given participants for the conference. The request is built before the try.
        /// </summary>
        public static ResConferenceDialout ConferenceDailout(string conferenceId, List<ConferenceParticipant> userList)
        {
            ReqConferenceDialout request = new ReqConferenceDialout()
            {
                LoginCode = DAL.userData.LoginId,
                PasswordMD5 = DAL.userData.Password,
                ConferenceId = conferenceId,
                Contacts = userList
            };

            try
            {
                SetDiagnosisInfo(request);
                ResConferenceDialout response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceDialout", request, typeof(ResConferenceDialout)) as ResConferenceDialout;
                SetLastRequestDiagnosisDetail(request);
                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// The caller's settings request gets the stored credentials before the try and is stamped
        /// with the diagnosis fields.
        /// </summary>
        public static ResUserSetConferenceSettings UserSetPreferences(ReqUserSetConferenceSettings request)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;

            try
            {
                SetDiagnosisInfo(request);
                ResUserSetConferenceSettings response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserSetConferenceSettings", request, typeof(ResUserSetConferenceSettings)) as ResUserSetConferenceSettings;
                SetLastRequestDiagnosisDetail(request);
                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Sends the stored password as the current one. Nothing here updates userData or the
        /// credentials file after success, so the stored password stays the old value until a later
        /// RequestAuthenticate saves a new one.
        /// </summary>
        public static ResUserChangePassword ChangeUserPassword(ReqUserChangePassword request)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;

            try
            {
                SetDiagnosisInfo(request);
                ResUserChangePassword response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserChangePassword", request, typeof(ResUserChangePassword)) as ResUserChangePassword;
                SetLastRequestDiagnosisDetail(request);
                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Unlike its neighbours, it catches every exception, WebException included, and returns
        /// null, so a network failure cannot be told apart here. The request is built from userData
        /// before the try.
        /// </summary>
        public static ResUserGetConferenceContactGroups GetUserContactGroups(string userId)
        {
            ReqUserGetConferenceContactGroups request = new ReqUserGetConferenceContactGroups()
            {
                LoginCode = DAL.userData.LoginId,
                PasswordMD5 = DAL.userData.Password                
            };
            
            try
            {
                SetDiagnosisInfo(request);
                ResUserGetConferenceContactGroups response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetConferenceContactGroups", request, typeof(ResUserGetConferenceContactGroups)) as ResUserGetConferenceContactGroups;
                SetLastRequestDiagnosisDetail(request);
                return response;
            }
            catch (Exception ex)
            {
                ex = null;
                return null;
            }
        }

        /// <summary>
        /// The caller's pin request gets the stored credentials before the try, then follows the
        /// usual diagnosis and send steps.
        /// </summary>
        public static ResConferenceGenerateNewPins ChangeConferencePin(ReqConferenceGenerateNewPins request)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;

            try
            {
                SetDiagnosisInfo(request);
                ResConferenceGenerateNewPins response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceGenerateNewPins", request, typeof(ResConferenceGenerateNewPins)) as ResConferenceGenerateNewPins;
                SetLastRequestDiagnosisDetail(request);
                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        #endregion

        #region CDR CallBacks
        #region CDR - VerBap
        /// <summary>
        /// Date-range query using the stored credentials; the range itself comes from the caller's
        /// request.
        /// </summary>
        public static ResUserGetConferenceCdrByDateRange GetConferenceCdrByDateRange(ReqUserGetConferenceCdrByDateRange request)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;
            try
            {
                SetDiagnosisInfo(request);
                ResUserGetConferenceCdrByDateRange response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetConferenceCdrByDateRange", request, typeof(ResUserGetConferenceCdrByDateRange)) as ResUserGetConferenceCdrByDateRange;
                SetLastRequestDiagnosisDetail(request);
                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Same flow as GetConferenceCdrByDateRange, for recording entries.
        /// </summary>
        public static ResUserGetConferenceRecordingCdrByDateRange GetConferenceRecordingLog(ReqUserGetConferenceRecordingCdrByDateRange request)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;
            try
            {
                SetDiagnosisInfo(request);
                ResUserGetConferenceRecordingCdrByDateRange response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetConferenceRecordingCdrByDateRange", request, typeof(ResUserGetConferenceRecordingCdrByDateRange)) as ResUserGetConferenceRecordingCdrByDateRange;
                SetLastRequestDiagnosisDetail(request);
                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Streams the file to filePath instead of returning a response object. It returns an empty
        /// string on success and the exception text on failures other than a network failure;
        /// Downloading treats any text as failure. A WebException still propagates.
        /// </summary>
        public static string GetConferenceRecording(ReqConferenceRecordingGetMp3Raw request, string filePath)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;
            try
            {
                SetDiagnosisInfo(request);
                WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceRecordingGetMp3Raw", request, filePath);
                SetLastRequestDiagnosisDetail(request);
                return string.Empty;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return ex.ToString();
            }
        }

        /// <summary>
        /// The PBX and user-page calls from here on skip SetDiagnosisInfo and
        /// SetLastRequestDiagnosisDetail, so this class does not stamp them and they do not change
        /// lastReqId or the round-trip time.
        /// </summary>
        public static ResUserGetPbxCallCdrByDateRange GetPbxCallLog(ReqUserGetPbxCallCdrByDateRange request)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;

            try
            {
                return WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetPbxCallCdrByDateRange", request, typeof(ResUserGetPbxCallCdrByDateRange)) as ResUserGetPbxCallCdrByDateRange;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        public static ResUserGetPbxCallRecordingCdrByDateRange GetPbxCallRecordingLog(ReqUserGetPbxCallRecordingCdrByDateRange request)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;

            try
            {
                return WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetPbxCallRecordingCdrByDateRange", request, typeof(ResUserGetPbxCallRecordingCdrByDateRange)) as ResUserGetPbxCallRecordingCdrByDateRange;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Same empty-string success rule as GetConferenceRecording, without the diagnosis
        /// bookkeeping.
        /// </summary>
        public static string GetPbxCallRecording(ReqPbxCallRecordingGetMp3Raw request, string filePath)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;

            try
            {
                WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/PbxCallRecordingGetMp3Raw", request, filePath);
                return string.Empty;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return ex.ToString();
            }
        }

        public static ResUserGetPbxVoiceMailCdrByDateRange GetPbxVoiceMailLog(ReqUserGetPbxVoiceMailCdrByDateRange request)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;

            try
            {
                return WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetPbxVoiceMailCdrByDateRange", request, typeof(ResUserGetPbxVoiceMailCdrByDateRange)) as ResUserGetPbxVoiceMailCdrByDateRange;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Same rule again, for voice mail. Downloading calls it for items queued through
        /// DownloadPbxVoiceMail.
        /// </summary>
        public static string GetPbxVoiceMail(ReqPbxVoiceMailGetMp3Raw request, string filePath)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;

            try
            {
                WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/PbxVoiceMailGetMp3Raw", request, filePath);
                return string.Empty;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return ex.ToString();
            }
        }
        #endregion
        #endregion

        #region UserPage CallBacks

        /// <summary>
        /// Credentials are overwritten before the try, and the response comes straight from the
        /// helper.
        /// </summary>
        public static ResUserGetPbxSettings GetUserPbxSettings(ReqUserGetPbxSettings request)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;
            try
            {
                return WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetPbxSettings", request, typeof(ResUserGetPbxSettings)) as ResUserGetPbxSettings;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Same pattern as GetUserPbxSettings.
        /// </summary>
        public static ResUserGetACD GetUserACD(ReqUserGetACD request)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;

            try
            {
                return WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetACD", request, typeof(ResUserGetACD)) as ResUserGetACD;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        public static ResUserGetSipDetail GetUserSipDetail(ReqUserGetSipDetail request)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;

            try
            {
                return WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetSipDetail", request, typeof(ResUserGetSipDetail)) as ResUserGetSipDetail;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Same pattern; no diagnosis fields are set.
        /// </summary>
        public static ResUserGetPbxExtension GetUserPbxExtension(ReqUserGetPbxExtension request)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;

            try
            {
                return WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetPbxExtension", request, typeof(ResUserGetPbxExtension)) as ResUserGetPbxExtension;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Sends the caller's settings with the stored credentials. Nothing is cached locally.
        /// </summary>
        public static ResUserSetPbxSettings SetUserPbxSettings(ReqUserSetPbxSettings request)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;

            try
            {
                return WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserSetPbxSettings", request, typeof(ResUserSetPbxSettings)) as ResUserSetPbxSettings;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Same pattern. The reset is asked for with the stored login only.
        /// </summary>
        public static ResUserResetPbxPassword ResetUserPbxPassword(ReqUserResetPbxPassword request)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;

            try
            {
                return WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserResetPbxPassword", request, typeof(ResUserResetPbxPassword)) as ResUserResetPbxPassword;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }
        #endregion

        #region Data Operation and Utility APIS
        /// <summary>
        /// Unlike the other utility calls, this one goes through the diagnosis pair.
        /// </summary>
        public static ResCreateShortUrl RequestGetShortUrl(ReqCreateShortUrl request)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;
            try
            {
                SetDiagnosisInfo(request);
                ResCreateShortUrl response = WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/CreateShortUrl", request, typeof(ResCreateShortUrl)) as ResCreateShortUrl;
                SetLastRequestDiagnosisDetail(request);
                return response;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Logged-in overload, picked when the caller passes a request object.
        /// </summary>
        public static ResConferenceGetDtmfProfile RequestGetDtmfProfile(ReqConferenceGetDtmfProfile request)
        {
            request.LoginCode = DAL.userData.LoginId;
            request.PasswordMD5 = DAL.userData.Password;
            try
            {
                return WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceGetDtmfProfile", request, typeof(ResConferenceGetDtmfProfile)) as ResConferenceGetDtmfProfile;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Anonymous overload, picked by the string argument: it sends empty credentials plus
        /// AnonymousAuthToken and no diagnosis fields.
        /// </summary>
        public static ResConferenceGetDtmfProfileByPinAnonymous RequestGetDtmfProfile(string conferencePin)
        {

            ReqConferenceGetDtmfProfileByPinAnonymous request = new ReqConferenceGetDtmfProfileByPinAnonymous();
            request.ConferencePin = conferencePin;
            request.LoginCode = string.Empty;
            request.PasswordMD5 = string.Empty;
            request.AnonymousAuthToken = DAL.AnonymousAuthToken;
            try
            {
                return WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceGetDtmfProfileByPinAnonymous", request, typeof(ResConferenceGetDtmfProfileByPinAnonymous)) as ResConferenceGetDtmfProfileByPinAnonymous;
            }
            catch (Exception ex)
            {
                if (ex.GetType() == typeof(WebException))
                {
                    throw ex;
                }
                return null;
            }
        }

        /// <summary>
        /// Stores the caller's list reference itself in userDB and rewrites the whole settings
        /// file. It returns false when IsAuthenticated has not created userDB yet or when the write
        /// fails.
        /// </summary>
        public static bool SaveAudioProfile(List<EnAudioProfile> audioProfile)
        {
            if (userDB != null)
            {
                userDB.AudioProfile = audioProfile;
                return userDB.UpdateDB();
            }
            return false;
        }

        /// <summary>
        /// Returns the live list, not a copy. It is null only before IsAuthenticated.
        /// </summary>
        public static List<EnAudioProfile> GetAudioProfileList()
        {
            if (userDB != null)
            {
                return userDB.AudioProfile;
            }
            return null;
        }

        /// <summary>
        /// Phone number from the current settings. It is empty before IsAuthenticated.
        /// </summary>
        public static string GetUserLocalNumber()
        {
            if (userDB != null)
            {
                return userDB.Phone;
            }
            return string.Empty;
        }

        /// <summary>
        /// Switches userDB to the anonymous user's file. When LoadDB returns false, UpdateDB writes
        /// the current fields; for a missing file those are the defaults with LoginId "Anonymous",
        /// so the file exists from then on.
        /// </summary>
        public static void LoadAnonymousUserDb()
        {
            if (!userDB.LoadDB(AnonymousLoginId)) 
            {
                userDB.UpdateDB();
            }
        }

        /// <summary>
        /// Refused while LoginId is empty, which is the state before any login and after
        /// DeleteLoginCredentials. Otherwise the phone is saved in the same file as the rest of the
        /// user's settings.
        /// </summary>
        public static bool UpdateUserLocalNumber(string phone)
        {
            if (userDB != null && userDB.LoginId.Length > 0)
            {
                userDB.Phone = phone;
                return userDB.UpdateDB();
            }
            return false;
        }

        /// <summary>
        /// Answers only for the current user: the login id must match userDB ignoring case, and the
        /// password must equal the stored value exactly. Example: with stored "User1" and password
        /// p, a call with "user1" and p returns the flag, while a call with any other password
        /// returns false.
        /// </summary>
        public static bool GetUserSyncMobileContacts(string loginId, string password)
        {
            if (userDB == null || userData == null || userDB.LoginId.ToLower() != loginId.ToLower() || userData.Password != password)
            {
                return false;
            }
            return userDB.SyncMobileContacts;
        }

        /// <summary>
        /// Makes the same checks, plus a non-empty LoginId, before changing the flag and rewriting
        /// the settings file. Merges read the flag from userDB when they reach the sync step.
        /// </summary>
        public static bool UpdateUserSyncMobileContacts(string loginId, string password, bool syncValue)
        {
            if (userDB == null || userData == null || userDB.LoginId.ToLower() != loginId.ToLower() || userData.Password != password || userDB.LoginId.Length < 1)
            {
                return false;
            }

			userDB.SyncMobileContacts = syncValue;
            return userDB.UpdateDB();
        }

        /// <summary>
        /// Returns the shared list itself, not a copy. The lock only makes the caller wait for a
        /// running merge; after that the caller uses the list without the lock.
        /// </summary>
        public static List<ConferenceParticipant> GetAllContacts()
        {
            lock(allContactsLock)
            {
                return allContacts;
            }
        }

        /// <summary>
        /// Phone contacts from the last merge. It is null before a merge has read them.
        /// </summary>
        public static List<ConferenceParticipant> GetPhoneContacts()
        {
            lock (allContactsLock)
            {
                return phoneContacts;
            }
        }

        /// <summary>
        /// Serializes any object under its runtime type to the credentials file. ReadData always
        /// deserializes as UserData, so anything else written here makes the next ReadData fail and
        /// return null, which IsAuthenticated treats as no stored login. A null argument ends in
        /// the catch and gives false.
        /// </summary>
        public static bool WriteData(object data)
        {
            try
            {
                string fileName = OsSpecific.GetEnviromentPath(DAL.fileName);
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                Stream saveFileStream = File.Open(fileName, FileMode.Create);
                DataContractSerializer serializer = new DataContractSerializer(data.GetType());
                serializer.WriteObject(saveFileStream, data);
                saveFileStream.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Returns null both for a missing file and for any read or deserialization error, so
        /// callers cannot tell the two apart.
        /// </summary>
        public static object ReadData()
        {
            try
            {
                string fileName = OsSpecific.GetEnviromentPath(DAL.fileName);
                if (File.Exists(fileName))
                {
                    Stream openFileStream = File.Open(fileName, FileMode.Open);
                    DataContractSerializer deserializer = new DataContractSerializer(typeof(UserData));
                    object data = deserializer.ReadObject(openFileStream);
                    openFileStream.Close();
                    return data;
                }
                else
                {
                    return null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Logs out by blanking the credentials in memory and on disk and resetting userDB in
        /// memory only. The user's settings file stays, so a later login with that id gets its
        /// phone, sync flag and audio list back through LoadDB. It needs userDB from
        /// IsAuthenticated and leaves the contact lists and the download queue as they are.
        /// </summary>
        public static void DeleteLoginCredentials()
        {
            if (userData == null)
            {
                userData = new UserData();
            }

            userData.LoginId = string.Empty;
            userData.Password = string.Empty;

            userDB.LoginId = string.Empty;
            userDB.Phone = string.Empty;
            userDB.SyncMobileContacts = false;
            userDB.AudioProfile = new List<EnAudioProfile>();

            WriteData(userData);
        }

        /// <summary>
        /// Signature of the completion callback. It receives the id of the recording or voice mail
        /// that finished.
        /// </summary>
        public delegate void OnDownloadCompleteDlg(string id);
        /// <summary>
        /// Multicast chain fired from the download worker thread. It is changed only under
        /// downloadingLock.
        /// </summary>
        private static OnDownloadCompleteDlg onDownloadComplite = null;

        /// <summary>
        /// Base name of the file that mirrors DownloadItems, so that an interrupted run can be
        /// cleaned up.
        /// </summary>
        private static string RecordingDbFileName = "Recordings";
        private static object downloadingLock = new object();
        /// <summary>
        /// Pending downloads in arrival order; index 0 is the one in progress. It is null until
        /// LoadDownloadingRecords runs inside IsAuthenticated, so registering a callback and
        /// queueing a download need that call first.
        /// </summary>
        private static List<DownloadItem> DownloadItems = null;

        /// <summary>
        /// Adds the callback and, under the same lock, lists the ids still queued. The list
        /// includes the item being downloaded, because an item leaves the queue only after its
        /// callback. Each item gives one id, taken from whichever request it carries.
        /// </summary>
        public static List<string> RegisterDownloadComplitionCallBack(OnDownloadCompleteDlg onDownloadCompliteCalBack)
        {
            List<string> ids = new List<string>();

            lock (downloadingLock)
            {
                onDownloadComplite += onDownloadCompliteCalBack;
                foreach (DownloadItem item in DownloadItems)
                {
                    if (item.ReqConferenceRecording != null)
                    {
                        ids.Add(item.ReqConferenceRecording.RecordingId);
                    }
                    else if (item.ReqPbxCallRecording != null)
                    {
                        ids.Add(item.ReqPbxCallRecording.CallRecordingId);
                    }
                    else if (item.ReqVoiceMail != null)
                    {
                        ids.Add(item.ReqVoiceMail.VoiceMailId);
                    }
                }
            }

            return ids;
        }

        /// <summary>
        /// Removing a delegate that was never added leaves the chain unchanged.
        /// </summary>
        public static void UnRegisterDownloadComplitionCallBack(OnDownloadCompleteDlg onDownloadCompliteCalBack)
        {
            try
            {
                lock (downloadingLock)
                {
                    onDownloadComplite -= onDownloadCompliteCalBack;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Each of the three Download* methods sets exactly one request on the item; Downloading
        /// uses it to pick both the id and the call to make.
        /// </summary>
        public static void DownloadPbxVoiceMail(string filePath, ReqPbxVoiceMailGetMp3Raw reqVoiceMail)
        {
            DownloadItem item = new DownloadItem() { FilePath = filePath, ReqVoiceMail = reqVoiceMail };
            StartDownload(item);
        }

        public static void DownloadPbxCallRecording(string filePath, ReqPbxCallRecordingGetMp3Raw reqpbxCallRecording)
        {
            DownloadItem item = new DownloadItem() { FilePath = filePath, ReqPbxCallRecording = reqpbxCallRecording };
            StartDownload(item);
        }

        public static void DownloadConferenceRecording(string filePath, ReqConferenceRecordingGetMp3Raw reqConferenceRecording)
        {
            DownloadItem item = new DownloadItem() { FilePath = filePath, ReqConferenceRecording = reqConferenceRecording };
            StartDownload(item);
        }

        /// <summary>
        /// Starts a worker only when the queue was empty before this add. The check and the add
        /// share downloadingLock with the worker's remove-and-test, so either the running worker
        /// will still see this item or it has already left its loop and a new worker is started.
        /// </summary>
        private static void StartDownload(DownloadItem item)
        {
            bool downloadingStarted = false;
            lock (downloadingLock)
            {
                if (DownloadItems.Count == 0)
                {
                    downloadingStarted = true;
                }
                DownloadItems.Add(item);
            }

            if (downloadingStarted)
            {
                Thread thr = new Thread(delegate()
                {
                    Downloading();
                });
                thr.Start();
            }
        }

        /// <summary>
        /// Queue entry saved in the recordings file. It is serialized field by field like the other
        /// [Serializable] types, so its request objects are stored along with it.
        /// </summary>
        [Serializable]
        private class DownloadItem
        {
            public string FilePath { get; set; }
            public ReqPbxVoiceMailGetMp3Raw ReqVoiceMail { get; set; }
            public ReqPbxCallRecordingGetMp3Raw ReqPbxCallRecording { get; set; }
            public ReqConferenceRecordingGetMp3Raw ReqConferenceRecording { get; set; }

            public DownloadItem()
            {
                FilePath = string.Empty;
                ReqVoiceMail = null;
                ReqPbxCallRecording = null;
                ReqConferenceRecording = null;
            }
        }

        /// <summary>
        /// Worker loop. It reads the head of the queue under the lock, downloads outside the lock
        /// so new items can be queued meanwhile, then removes the item, rewrites the queue file and
        /// stops once the queue is empty. Items are processed one at a time in arrival order.
        /// </summary>
        private static void Downloading()
        {
            while (true)
            {
                DownloadItem item;
                lock (downloadingLock)
                {
                    // The item is read but not removed, which keeps it visible to
                    // RegisterDownloadComplitionCallBack while it downloads.
                    if (DownloadItems.Count > 0) 
                    {
                        item = DownloadItems[0];
                    }
                    else
                    {
                        break;
                    }
                }

                string retVal = string.Empty;
                string id = string.Empty;

                try
                {
                // Credentials come from userData at download time, not from when the item was
                // queued, so a logout in between sends the blanked login.
                if (item.ReqConferenceRecording != null)
                {
                    id = item.ReqConferenceRecording.RecordingId;
                    retVal = GetConferenceRecording(item.ReqConferenceRecording, item.FilePath);
                }

                if (item.ReqPbxCallRecording != null)
                {
                    id = item.ReqPbxCallRecording.CallRecordingId;
                    retVal = GetPbxCallRecording(item.ReqPbxCallRecording, item.FilePath);
                }

                if (item.ReqVoiceMail != null)
                {
                    id = item.ReqVoiceMail.VoiceMailId;
                    retVal = GetPbxVoiceMail(item.ReqVoiceMail, item.FilePath);
                }
                }
                catch (Exception ex)
                {
                    retVal = ex.ToString();
                }

                try
                {
                    // Any non-empty text from the Get* download methods is an exception message,
                    // so the partial file is deleted and no completion callback fires. A
                    // WebException is turned into its text above and handled the same way.
                    if (!string.IsNullOrWhiteSpace(retVal))  // Some issue while downloading
                    {
                        // A partial or failed file is removed so that no incomplete recording
                        // stays at the caller's path.
                        if (File.Exists(item.FilePath))
                        {
                            File.Delete(item.FilePath);
                        }
                    }
                    else
                    {
                        // The callback runs on this worker thread, outside downloadingLock. An
                        // exception from it is swallowed by the empty catch, and the queue moves
                        // on.
                        if (onDownloadComplite != null)
                        {
                            onDownloadComplite(id);
                        }
                    }
                }
                catch
                {
                }

                lock (downloadingLock)
                {
                    // Removed only after the callback. The queue file is rewritten after each
                    // removal, while StartDownload itself does not write it.
                    DownloadItems.Remove(item);
                    item = null;
                    UpadateRecordingDB();
                    if (DownloadItems.Count == 0)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Any item still in the recordings file did not finish in an earlier run: its partial file
        /// is deleted and the list emptied, so nothing resumes on its own. A missing or unreadable
        /// file gives an empty list, and in every case the queue is then written back.
        /// </summary>
        private static void LoadDownloadingRecords()
        {
            string fileName = OsSpecific.GetEnviromentPath(DAL.RecordingDbFileName);
            if (File.Exists(fileName))
            {
                try
                {
                    Stream openFileStream = File.Open(fileName, FileMode.Open);
                    DataContractSerializer deserializer = new DataContractSerializer(typeof(List<DownloadItem>));
                    DownloadItems = (List<DownloadItem>)deserializer.ReadObject(openFileStream);
                    openFileStream.Close();

                    // Guards against a file that deserializes to null; both branches end with an
                    // empty list.
                    if (DownloadItems != null)
                    {
                        foreach (DownloadItem item in DownloadItems)
                        {
                            try
                            {
                                if (File.Exists(item.FilePath)) 
                                {
                                     File.Delete(item.FilePath);
                                }
                            }
                            catch
                            {
                            }
                        }

                        DownloadItems.Clear();
                    }
                    else
                    {
                        DownloadItems = new List<DownloadItem>();
                    }
                }
                catch
                {
                    DownloadItems = new List<DownloadItem>();
                }
            }
            else
            {
                DownloadItems = new List<DownloadItem>();
            }

            // incase problem has occure and app has stoped or die.
            UpadateRecordingDB();
        }

        /// <summary>
        /// Rewrites the whole queue file from DownloadItems and ignores errors, so the file can lag
        /// behind memory. It is called at load and by the worker while the worker holds
        /// downloadingLock.
        /// </summary>
        private static void UpadateRecordingDB() 
        {
            try
            {
                string fileName = OsSpecific.GetEnviromentPath(DAL.RecordingDbFileName);
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }

                Stream saveFileStream = File.Open(fileName, FileMode.Create);
                DataContractSerializer serializer = new DataContractSerializer(typeof(List<DownloadItem>));
                serializer.WriteObject(saveFileStream, DownloadItems);
                saveFileStream.Close();
            }
            catch
            {
            }
        }

        #endregion
    }
}
