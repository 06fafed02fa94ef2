/*
 * Static client-side data layer for a conferencing and PBX service. It signs in against a server
 * and keeps the signed-in user's stored credentials and a per-login local database in static
 * fields. It wraps each public API endpoint as a method that fills credentials, posts through
 * WebRequestHelper and returns the typed response. Authentication must run first: it creates
 * userDB, restores the recording queue and computes the server/device clock offset that later
 * requests use for their diagnosis stamps. Most wrappers rethrow System.Net.WebException and turn
 * any other exception into a null result. One background thread drains a persisted queue of
 * recording downloads, and after Register a poll thread passes live-view conference notifications
 * to handlers chosen by notification type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Common;
using Selvabex.Fenvetor.PublicApi.Contracts;
using Selvabex.Fenvetor.PublicApi.Contracts.v11;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Request;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.Response;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Request;
using Selvabex.Fenvetor.PublicApi.Contracts.v11.LiveView.Response;
using Selvabex.Fenvetor.Mobile.Apps.Shared.Entity;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;


namespace Selvabex.Fenvetor.Mobile.Apps.Shared.DataAcessLayer
{
    /// <summary>
    /// All state is held in static fields, so every caller in the process shares one signed-in
    /// user, one local database, one download queue and one live-view registration.
    /// </summary>
    public class DAL
    {
        /// <summary>
        /// Server time - device time
        /// </summary>

        private  static double ServerClientTimeDiff = 0; // seconds

        /// <summary>
        /// Id of the most recent request that went through SetDiagnosisInfo and completed;
        /// SetLastRequestDiagnosisDetail stores it after each response, and the next stamped
        /// request sends it back as LastRequestId. Empty until the first such request finishes.
        /// </summary>
        private static string lastReqId = string.Empty;
        /// <summary>
        /// Seconds from that request's RequestTime to the moment its response was handled, measured
        /// on the server-adjusted clock; the following stamped request sends it as
        /// LastRequestRoundTripTime.
        /// </summary>
        private static double lastReqRecievTime = 0;

        /// <summary>
        /// Login id used as the database file name when no user is signed in, both by
        /// LoadAnonymousUserDb and by UpdateDB when LoginId is null or white space.
        /// </summary>
        private static string AnonymousLoginId = "Anonymous";

        /// <summary>
        /// Credentials saved by WriteData to the default data file; Password holds the value that
        /// was sent as PasswordMD5 in the authenticate request.
        /// </summary>
        [Serializable]
        private class UserData
        {
            public string LoginId { get; set; }
            public string Password { get; set; }
        }

        /// <summary>
        /// Per-login local settings, stored as one binary-serialized file whose path
        /// OsSpecific.GetEnviromentPath derives from the login id. The static userDB instance is
        /// the copy the rest of DAL reads and changes, and changes reach disk only through
        /// UpdateDB.
        /// </summary>
        [Serializable]
        private class UserDataBase
        {
            public string LoginId { get; set; }
            public string Phone { get; set; }
            public bool SyncMobileContacts { get; set; }
            public List<EnAudioProfile> AudioProfile { get; set; }
            /// <summary>
            /// Keyed by CalenderEventId; AddCalendarEventExtraInfo always uses the value's own
            /// CalenderEventId as key, which LoadDB relies on when it removes expired entries by
            /// that id.
            /// </summary>
            public Dictionary<string, CalendarEventExtraInfo> CalendarExtraInfoList { get; set; }

            /// <summary>
            /// Gives an empty database whose collections are non-null, so callers can read
            /// AudioProfile and CalendarExtraInfoList before any LoadDB.
            /// </summary>
            public UserDataBase()
            {
                LoginId = string.Empty;
                Phone = string.Empty;
                SyncMobileContacts = false;
                AudioProfile = new List<EnAudioProfile>();
                CalendarExtraInfoList = new Dictionary<string, CalendarEventExtraInfo>();
            }

            public UserDataBase(string loginId)
            {
                // The true/false result of LoadDB is discarded here, so the caller cannot tell a
                // loaded file from a reset database.
                LoadDB(loginId);
            }

            /// <summary>
            /// Replaces this instance's fields with those of the saved file for loginId and returns
            /// true only when that file existed and deserialized. With no file, the fields become
            /// an empty database carrying loginId and false is returned, which LoadAnonymousUserDb
            /// uses to decide whether to write a fresh file. A read or cast failure also returns
            /// false after resetting login, phone, sync flag and audio profile.
            /// </summary>
            public bool LoadDB(string loginId)
            {
                try
                {
                    string filePath = OsSpecific.GetEnviromentPath(loginId);

                    if (System.IO.File.Exists(filePath))
                    {
                        // The file is opened only after the existence check, so a missing file
                        // takes the else branch instead of reaching the catch.
                        Stream openFileStream = System.IO.File.Open(filePath, FileMode.Open);

                        IFormatter formatter = new BinaryFormatter();
                        var data = (UserDataBase)formatter.Deserialize(openFileStream);

                        openFileStream.Close();

                        // Fields are copied one by one because a deserialized object cannot
                        // replace this; the static userDB reference held elsewhere keeps pointing
                        // at the same instance.
                        this.LoginId = data.LoginId;
                        this.Phone = data.Phone;
                        this.SyncMobileContacts = data.SyncMobileContacts;
                        this.AudioProfile = data.AudioProfile;
                        this.CalendarExtraInfoList = data.CalendarExtraInfoList;

                        // A saved null collection is replaced by an empty one, so the accessors
                        // below can index and enumerate without null checks.
                        if (this.AudioProfile == null)
                        {
                            this.AudioProfile = new List<EnAudioProfile>();
                        }
                        if (this.CalendarExtraInfoList == null)
                        {
                            this.CalendarExtraInfoList = new Dictionary<string, CalendarEventExtraInfo>();
                        }

                        data = null;
                        openFileStream = null;

                        //delete past calendar event extra info records
                        List<string> deleteList = new List<string>();
                        if (CalendarExtraInfoList != null)
                        {
                            foreach (string key in CalendarExtraInfoList.Keys)
                            {
                                // An entry counts as past once its EndDateTime is earlier than the
                                // device's local time now; an event that ended at 09:00 is dropped
                                // by a load at 09:01 and kept by one at 08:59.
                                if (CalendarExtraInfoList[key].EndDateTime < DateTime.Now)
                                {
                                    deleteList.Add(CalendarExtraInfoList[key].CalenderEventId);
                                }
                            }

                            // Expired ids are gathered first and removed afterwards, because
                            // removing from a Dictionary while enumerating its Keys throws
                            // InvalidOperationException.
                            if (deleteList.Count > 0)
                            {
                                foreach (string deleteId in deleteList)
                                {
                                    CalendarExtraInfoList.Remove(deleteId);
                                }
                            }

                        }

                        // The pruning changes memory only; the file keeps the expired entries
                        // until the next UpdateDB writes this instance back.
                        return true;
                    }
                    else
                    {
                        // No saved file: the database becomes empty but carries loginId, so a
                        // later UpdateDB creates the file under that login.
                        this.LoginId = loginId;
                        this.Phone = string.Empty;
                        this.SyncMobileContacts = false;
                        this.AudioProfile = new List<EnAudioProfile>();
                        this.CalendarExtraInfoList = new Dictionary<string, CalendarEventExtraInfo>();
                    }

                    return false;
                }
                catch (Exception)
                {
                    // Only login, phone, sync flag and audio profile are reset here;
                    // CalendarExtraInfoList keeps whatever value it had before the call.
                    this.LoginId = loginId;
                    this.Phone = string.Empty;
                    this.SyncMobileContacts = false;
                    this.AudioProfile = new List<EnAudioProfile>();

                    return false;
                }
            }

            /// <summary>
            /// Writes this whole instance to the file for its LoginId, or for AnonymousLoginId when
            /// LoginId is null or white space, and returns false on any I/O or serialization
            /// failure instead of throwing.
            /// </summary>
            public bool UpdateDB()
            {
                try
                {
                    string filePath = OsSpecific.GetEnviromentPath(string.IsNullOrWhiteSpace(this.LoginId) ? AnonymousLoginId : this.LoginId);

                    // The old file is deleted before FileMode.Create; if writing then fails, no
                    // file remains, and the next LoadDB for this login starts from an empty
                    // database.
                    if (System.IO.File.Exists(filePath))
                    {
                        System.IO.File.Delete(filePath);
                    }

                    Stream SaveFileStream = System.IO.File.Open(filePath, FileMode.Create);

                    IFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(SaveFileStream, this);

                    SaveFileStream.Close();

                    return true;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Credentials of the signed-in user, read from disk by IsAuthenticated or set by
        /// RequestAuthenticate; most request wrappers copy LoginId and Password from here, so it
        /// must be non-null before they run.
        /// </summary>
        private static UserData userData = null;
        /// <summary>
        /// Created only in IsAuthenticated and then reloaded in place for the signed-in or
        /// anonymous login; RequestAuthenticate, LoadAnonymousUserDb and DeleteLoginCredentials use
        /// it without a null check.
        /// </summary>
        private static UserDataBase userDB = null;

        /// <summary>
        /// Name passed to OsSpecific.GetEnviromentPath when WriteData or ReadData get no explicit
        /// path, so stored credentials live in that one file.
        /// </summary>
        private static string fileName = "UserData";


        /// <summary>
        /// Merged list of server-side conference contacts and phone contacts, rebuilt by the
        /// background thread started on successful authentication; null until that thread completes
        /// its first merge.
        /// </summary>
        private static List<ConferenceParticipant> allContacts = null;
        /// <summary>
        /// Phone contacts read by OsSpecific.GetUserByContacts during the same merge.
        /// </summary>
        private static List<ConferenceParticipant> phoneContacts = null;
        /// <summary>
        /// Guards both contact lists; the merge holds it while building, so GetAllContacts and
        /// GetPhoneContacts wait until a running merge has assigned and sorted its list.
        /// </summary>
        private static object allContactsLock = new object();

        /// <summary>
        /// Read from OsSpecific.GetString on every access, so each request uses the currently
        /// configured server URL and appends its endpoint path to it.
        /// </summary>
        private static string ServerAddress
        {
            get
            {
                return OsSpecific.GetString("APP_SERVER_URL");
            }
        }

        /// <summary>
        /// Fixed token sent in place of user credentials by the anonymous by-PIN requests.
        /// </summary>
        private static string AnonymousAuthToken
        {
            get
            {
                return "YOUR_ANONYMOUS_AUTH_TOKEN";
            }
        }
      

        #region Authentication

        /// <summary>
        /// Authentication using current login id and password 
        /// </summary>
        /// <param name="password">Output password</param>
        /// <returns></returns>
        public static User IsAuthenticated(out string password, EnUser currentUser)
        {
            // Assigned before the try so the out parameter is set on every return path, including
            // the catch that returns null.
            password = string.Empty;

            try
            {
                password = string.Empty;
                // Saved credentials come from the default data file; a missing or unreadable file
                // gives null, and a file holding another type makes the cast throw, which the
                // catch turns into a null result.
                userData = (UserData)ReadData();
                // A fresh empty database replaces any earlier one before the server call, so even
                // a failed sign-in leaves userDB non-null for the local-data methods.
                userDB = new UserDataBase();

                // Restores the download queue: files of items left from an earlier run are deleted
                // and DownloadItems becomes an empty list, which StartDownload and
                // RegisterDownloadComplitionCallBack need.
                LoadDownloadingRecords();

                // Without both a stored login id and password, no request is sent and the method
                // returns null.
                if (userData != null && !string.IsNullOrEmpty(userData.LoginId) && !string.IsNullOrEmpty(userData.Password))
                {
                    // The stored password reaches the caller before the server answers, so it is
                    // set even when the server then rejects it.
                    password = userData.Password;

                    ReqUserAuthenticate request = new ReqUserAuthenticate()
                    {
                        LoginCode = userData.LoginId,
                        PasswordMD5 = userData.Password,
                        Client = OsSpecific.OsType()
                    };
      
                    ResUserAuthenticate res = null;

                    // Both timestamps come from DateTime.Now, device local time, matching the
                    // ToLocalTime conversion of the server time below.
                    DateTime StartTimeUtc = DateTime.Now;

                    // Unlike RequestAuthenticate, this goes through MakeWebRequestZip; a null
                    // response makes the Code access throw, and the catch returns null.
                    res = (ResUserAuthenticate)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserAuthenticate", request, typeof(ResUserAuthenticate));
              
                    if (res.Code == ResponseCode.None)
                    {
                        DateTime EndTimeUtc = DateTime.Now;

                        // Clock offset: the server time is converted to local time and moved
                        // forward by half the round trip. Example: sent at 10:00:00, answered at
                        // 10:00:02, server time 10:00:05 local; adding 1 s gives 10:00:06, and
                        // 10:00:06 minus 10:00:02 makes ServerClientTimeDiff 4 seconds.
                        TimeSpan reqTime = EndTimeUtc.Subtract(StartTimeUtc);
                        res.ServerTimeUtc = res.ServerTimeUtc.ToLocalTime();
                        res.ServerTimeUtc = res.ServerTimeUtc.AddSeconds(reqTime.TotalSeconds / 2);
                        ServerClientTimeDiff = (res.ServerTimeUtc.Subtract(EndTimeUtc)).TotalSeconds;

                        // Loads this login's database in place over the empty one created above,
                        // so later local-data calls see the signed-in user's settings.
                        userDB.LoadDB(userData.LoginId);
                        currentUser.Id = res.User.Id;
                        // Contact merging runs on its own thread, so this method returns the user
                        // without waiting for contact loading or the optional server upload.
                        if (res.User.ConferencingAllowed)
                        {
                            Thread thread = new Thread(() =>
                            {
                                try
                                {
                                    lock (allContactsLock)
                                    {
                                        // Group loading runs on a second thread while this one
                                        // reads phone contacts; Join makes sure LoadContactsGroups
                                        // has returned before ConfContacts is copied.
                                        Thread gThread = new Thread(() =>
                                        {
                                            currentUser.LoadContactsGroups();
                                        });

                                        gThread.Start();

                                        phoneContacts = OsSpecific.GetUserByContacts(res.User);

                                        gThread.Join();

                                        // Server-side contacts are copied first, so when a phone
                                        // contact matches one of them the server entry is kept and
                                        // the phone entry is skipped.
                                        allContacts = new List<ConferenceParticipant>(currentUser.ConfContacts);

                                        foreach (ConferenceParticipant contact in phoneContacts)
                                        {

                                            // A phone contact is added only when
                                            // Utility.IsContactIdEqual matches none already in the
                                            // list; with 50 server contacts and 10 phone contacts
                                            // of which 3 match, the merged list has 57 entries.
                                            if (allContacts.Find(cont => (Utility.IsContactIdEqual(cont, contact))) == null)
                                            {
                                                allContacts.Add(contact);
                                            }
                                        }

                                        // Sorted by upper-cased Name, so "alice" and "Bob" order
                                        // as ALICE before BOB regardless of their case.
                                        allContacts.Sort((x, y) =>
                                        {
                                            return x.Name.ToUpper().CompareTo(y.Name.ToUpper());
                                        });
                                    }

                                    // The upload step runs after the lock is released, so readers
                                    // of allContacts are not held up by the server call.
                                    ResUserSetConferenceContactGroups groups = null;

                                    // The merged list is uploaded only when the user has enabled
                                    // mobile contact sync; otherwise groups stays null and
                                    // currentUser.ConfContacts is left unchanged.
                                    if (userDB.SyncMobileContacts)
                                    {
                                        groups = DAL.SetUserConfereneContactGroups(res.User.Id, allContacts, currentUser.ConfContactGroups);
                                    }

                                    // currentUser.ConfContacts takes a copy of the merged list
                                    // only after the server accepted it with Code None.
                                    if (groups != null && groups.Code == ResponseCode.None)
                                    {
                                        currentUser.ConfContacts = new List<ConferenceParticipant>(allContacts);
                                    }


                                }
                                catch
                                {
                                }
                            });

                            thread.Start();
                        }

                        userData.Password = request.PasswordMD5;
                        userData.LoginId = request.LoginCode;
                        return res.User;
                    }
                    else
                    {
                        return null;
                    }
                }

                return null;
            }
            catch (Exception e)
            {
                // Only an exception whose exact runtime type is System.Net.WebException is
                // rethrown; derived types and every other failure, such as a null response, return
                // null.
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }



        /// <summary>
        /// Signs in with credentials the user entered. On success it sets the clock offset, saves
        /// the credentials to the default data file, loads that login's database and starts the
        /// same contact merge as IsAuthenticated. The response is returned whatever its Code, so
        /// the caller reads the failure reason from it; null means a non-network exception. userDB
        /// must already exist, which IsAuthenticated ensures.
        /// </summary>
        public static ResUserAuthenticate RequestAuthenticate(string userid, string password, EnUser currentUser)
        {
            try
            {
                ReqUserAuthenticate request = new ReqUserAuthenticate()
                {
                    LoginCode = userid,
                    PasswordMD5 = password,
                    Client = OsSpecific.OsType()
                };

                ResUserAuthenticate res = null;

                DateTime StartTimeUtc = DateTime.Now;

                // This call uses MakeWebRequest, not the zip variant used by the other endpoints
                // in this class.
                res = (ResUserAuthenticate)WebRequestHelper.MakeWebRequest(ServerAddress + "/v11/Request/UserAuthenticate", request, typeof(ResUserAuthenticate));

                if (res.Code == ResponseCode.None)
                {
                    // Same half-round-trip offset calculation as in IsAuthenticated: with 2 s
                    // round trip and server time 3 s ahead of the send time, the offset becomes 2
                    // seconds.
                    DateTime EndTimeUtc = DateTime.Now;

                    TimeSpan reqTime = EndTimeUtc.Subtract(StartTimeUtc);
                    res.ServerTimeUtc = res.ServerTimeUtc.ToLocalTime();
                    res.ServerTimeUtc = res.ServerTimeUtc.AddSeconds(reqTime.TotalSeconds / 2);
                    ServerClientTimeDiff = (res.ServerTimeUtc.Subtract(EndTimeUtc)).TotalSeconds;

                    // userData is still null here when no credentials file existed when
                    // IsAuthenticated ran.
                    if (userData == null)
                    {
                        userData = new UserData();
                    }

                    userData.LoginId = userid;
                    userData.Password = request.PasswordMD5;
                    // Credentials are written to disk before the database is loaded, so they are
                    // kept even if a later step throws.
                    WriteData(userData);

                    userDB.LoadDB(userid);
                    currentUser.Id = res.User.Id;
                    if (res.User.ConferencingAllowed)
                    {

                        Thread thread = new Thread(() =>
                        {
                            try
                            {
                            // Unlike IsAuthenticated, the merge and the server upload both run
                            // inside the lock here, so GetAllContacts and GetPhoneContacts also
                            // wait for the upload to finish.
                            lock (allContactsLock)
                            {
                                Thread gThread = new Thread(() =>
                                {
                                    currentUser.LoadContactsGroups();
                                });

                                gThread.Start();

                                phoneContacts = OsSpecific.GetUserByContacts(res.User);

                                gThread.Join();

                                allContacts = new List<ConferenceParticipant>(currentUser.ConfContacts);

                                try
                                {
                                    foreach (ConferenceParticipant contact in phoneContacts)
                                    {
                                        if (allContacts.Find(cont => (Utility.IsContactIdEqual(cont, contact))) == null)
                                        {
                                            allContacts.Add(contact);
                                        }
                                    }

                                    allContacts.Sort((x, y) =>
                                    {
                                        return x.Name.ToUpper().CompareTo(y.Name.ToUpper());
                                    });

                                    ResUserSetConferenceContactGroups groups = null;

                                    if (userDB.SyncMobileContacts)
                                    {
                                        groups = DAL.SetUserConfereneContactGroups(res.User.Id, allContacts, currentUser.ConfContactGroups);
                                    }

                                    if (groups != null && groups.Code == ResponseCode.None)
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

                        thread.Start();
                    }
                }
                else if (res.Code == ResponseCode.InsufficientIntiationKeyLevel)
                {

                    if (userData == null)
                    {
                        userData = new UserData();
                    }

                    userData.LoginId = userid;
                    userData.Password = request.PasswordMD5;
                    WriteData(userData);

                    userDB.LoadDB(userid);
                }

                return res;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Set diaginosis info
        /// </summary>
        /// <param name="reqBase"></param>
        public static void SetDiagnosisInfo(ReqBaseV11 reqBase)
        {
            // RequestTime is the device clock shifted by ServerClientTimeDiff and converted to
            // UTC, so it follows the server's clock; with a 4 s offset, a request made at 10:00:00
            // local is stamped as 10:00:04 local, expressed in UTC.
            reqBase.RequestTime = DateTime.Now.AddSeconds(ServerClientTimeDiff).ToUniversalTime();
            // Joins the login code with the current tick count; login code "u1" at 5000 ticks
            // gives "u15000".
            reqBase.RequestId = reqBase.LoginCode + DateTime.Now.Ticks;
            // The previous request's id and timing ride along with this one, so each stamped
            // request reports on the one before it.
            reqBase.LastRequestId = lastReqId;
            reqBase.LastRequestRoundTripTime = lastReqRecievTime;
        }
        /// <summary>
        /// Set the request id and reccieve time
        /// </summary>
        /// <param name="reqBase">Requet base object</param>
        private static void SetLastRequestDiagnosisDetail(ReqBaseV11 reqBase)
        {
            // Measured on the same shifted UTC clock as RequestTime, so the offset cancels out; a
            // response handled 1.5 s after stamping stores 1.5. Must run after the web call on a
            // request that SetDiagnosisInfo already stamped.
            lastReqRecievTime = DateTime.Now.AddSeconds(ServerClientTimeDiff).ToUniversalTime().Subtract(reqBase.RequestTime).TotalSeconds;
            lastReqId = reqBase.RequestId;
        }

        #endregion //Authentication

        #region User APIs

        /// <summary>
        /// Takes credentials as arguments rather than from userData, so it can run before userData
        /// is set.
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
                // Stamp, send, then record timing: every wrapper that takes part in request
                // diagnosis keeps this order, and skipping the last step leaves the previous
                // request's details in place for the next one.
                SetDiagnosisInfo(request);
                ResUserGetConferenceSettings responce = (ResUserGetConferenceSettings)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetConferenceSettings", request, typeof(ResUserGetConferenceSettings));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Credentials come from the arguments, as in RequestGetUserConferenceSettings; the result
        /// lists the user's upcoming conferences as the server returns them.
        /// </summary>
        public static ResUserGetUpcomingConferences RequestGetAllUserUpComingConference(string userId, string loginId, string password)
        {
            ReqUserGetUpcomingConferences request = new ReqUserGetUpcomingConferences()
            {
                LoginCode = loginId,
                PasswordMD5 = password,
            };

            try
            {
                SetDiagnosisInfo(request);

                ResUserGetUpcomingConferences responce = (ResUserGetUpcomingConferences)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetUpcomingConferences", request, typeof(ResUserGetUpcomingConferences));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        #endregion //User APIs

        #region Conference APIs

        /// <summary>
        /// Fills the caller's request with the stored credentials inside the try, so a null
        /// userData yields null rather than an exception.
        /// </summary>
        public static ResConferenceCreate RequestScheduleConference(ReqConferenceCreate request)
        {
            try
            {
                request.LoginCode = userData.LoginId;
                request.PasswordMD5 = userData.Password;

                SetDiagnosisInfo(request);

                ResConferenceCreate responce = (ResConferenceCreate)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceCreate", request, typeof(ResConferenceCreate));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// The request is built inside the try, so a missing userData gives null rather than an
        /// exception.
        /// </summary>
        public static ResConferenceGetDetails RequestGetConference(string conferenceId)
        {
            try
            {
                ReqConferenceGetDetails request = new ReqConferenceGetDetails()
                {
                    ConferenceId = conferenceId,
                    LoginCode = userData.LoginId,
                    PasswordMD5 = userData.Password
                };

                SetDiagnosisInfo(request);

                ResConferenceGetDetails responce = (ResConferenceGetDetails)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceGetDetails", request, typeof(ResConferenceGetDetails));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Same pattern as RequestGetConference, asking for the dial-in number list of one
        /// conference.
        /// </summary>
        public static ResConferenceGetNumberList RequestGetConferenceNumberList(string conferenceId)
        {
            try
            {
                ReqConferenceGetNumberList request = new ReqConferenceGetNumberList()
                {
                    ConferenceId = conferenceId,
                    LoginCode = userData.LoginId,
                    PasswordMD5 = userData.Password
                };

                SetDiagnosisInfo(request);

                ResConferenceGetNumberList responce = (ResConferenceGetNumberList)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceGetNumberList", request, typeof(ResConferenceGetNumberList));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Lookup by conference PIN: no user credentials are sent, only AnonymousAuthToken, so this
        /// call does not depend on userData.
        /// </summary>
        public static ResConferenceGetNumberListByPinAnonymous RequestGetConferenceNumberListByPin(string conferencePin)
        {
            try
            {
                ReqConferenceGetNumberListByPinAnonymous request = new ReqConferenceGetNumberListByPinAnonymous()
                {
                    AnonymousAuthToken = AnonymousAuthToken,  //Anonymous authentication token
                    ConferencePin = conferencePin
                };

                SetDiagnosisInfo(request);

                ResConferenceGetNumberListByPinAnonymous responce = (ResConferenceGetNumberListByPinAnonymous)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceGetNumberListByPinAnonymous", request, typeof(ResConferenceGetNumberListByPinAnonymous));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Maps a Conference onto the edit request field by field, converting StartTime with
        /// Utility.GetUniversalTime. The request is built before the try, so a null conference or
        /// userData throws to the caller instead of returning null.
        /// </summary>
        public static ResConferenceEdit EditSchedule(Conference conference, bool sendSmsInvite, bool sendMailInvite)
        {
            ReqConferenceEdit request = new ReqConferenceEdit()
            {
                AutoDialoutSettings = conference.AutoDialoutSettings,
                ConferenceId = conference.Id,
                ConferenceUsers = conference.Participants,
                Duration = conference.Duration,
                LoginCode = userData.LoginId,  //Email If Or Login code required to authenticate 
                Name = conference.Name,
                PasswordMD5 = userData.Password,
                RecurrenceInfo = conference.RecurrenceInfo,
                RecurrenceString = conference.RecurrenceString,
                Recurring = conference.Recurring,
                RoomSize = conference.RoomSize,
                Settings = conference.Settings,
                StartTime = Utility.GetUniversalTime(conference.StartTime),
                MailSettings = conference.AutoMailSettings,
                SendInviteSms = sendSmsInvite,
                SendInviteMail = sendMailInvite
            };

            try
            {
                request.LoginCode = userData.LoginId;
                request.PasswordMD5 = userData.Password;

                SetDiagnosisInfo(request);

                ResConferenceEdit responce = (ResConferenceEdit)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceEdit", request, typeof(ResConferenceEdit));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Also built before the try, so a null userData throws to the caller; only ConferenceId
        /// and credentials are sent.
        /// </summary>
        public static ResConferenceDelete DeleteSchedule(string conferenceId)
        {
            ReqConferenceDelete request = new ReqConferenceDelete()
            {
                ConferenceId = conferenceId,
                LoginCode = userData.LoginId,
                PasswordMD5 = userData.Password
            };

            try
            {
                request.LoginCode = userData.LoginId;
                request.PasswordMD5 = userData.Password;

                SetDiagnosisInfo(request);

                ResConferenceDelete responce = (ResConferenceDelete)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceDelete", request, typeof(ResConferenceDelete));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        #endregion //Conference APIs

        #region Conference Schedule APIs

        /// <summary>
        /// Credentials are copied before the try, so here a null userData throws to the caller
        /// rather than returning null.
        /// </summary>
        public static ResConferenceScheduleEdit EditRecurringSchedule(ReqConferenceScheduleEdit request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                request.LoginCode = userData.LoginId;
                request.PasswordMD5 = userData.Password;

                SetDiagnosisInfo(request);

                ResConferenceScheduleEdit responce = (ResConferenceScheduleEdit)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceScheduleEdit", request, typeof(ResConferenceScheduleEdit));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Same as EditRecurringSchedule: credentials filled before the try, diagnosis stamps
        /// around the call.
        /// </summary>
        public static ResConferenceScheduleDelete DeleteRecurringSchedule(ReqConferenceScheduleDelete request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {

                request.LoginCode = userData.LoginId;
                request.PasswordMD5 = userData.Password;

                SetDiagnosisInfo(request);

                ResConferenceScheduleDelete responce = (ResConferenceScheduleDelete)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceScheduleDelete", request, typeof(ResConferenceScheduleDelete));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        #endregion Conference Schedule APIs

        #region User Conference Group Contact APIs

        /// <summary>
        /// Sends the full contact and group lists; the merge thread calls it with the merged
        /// contacts and adopts them only when the returned Code is None. Built before the try, so a
        /// null userData throws to the caller.
        /// </summary>
        public static ResUserSetConferenceContactGroups SetUserConfereneContactGroups(string userId, List<ConferenceParticipant> userContacts, List<ConferenceContactGroup> userGroup)
        {
            ReqUserSetConferenceContactGroups request = new ReqUserSetConferenceContactGroups()
            {
                LoginCode = userData.LoginId,
                PasswordMD5 = userData.Password,
                Groups = userGroup,
                Contacts = userContacts
            };

            try
            {
                request.LoginCode = userData.LoginId;
                request.PasswordMD5 = userData.Password;

                SetDiagnosisInfo(request);

                ResUserSetConferenceContactGroups responce = (ResUserSetConferenceContactGroups)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserSetConferenceContactGroups", request, typeof(ResUserSetConferenceContactGroups));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Takes a caller-built request; only the credentials are overwritten, inside the try.
        /// </summary>
        public static ResUserUpdateConferenceContactGroups UpdateUserConfereneContactGroups(ReqUserUpdateConferenceContactGroups request)
        {
            try
            {
                request.LoginCode = userData.LoginId;
                request.PasswordMD5 = userData.Password;

                SetDiagnosisInfo(request);

                ResUserUpdateConferenceContactGroups responce = (ResUserUpdateConferenceContactGroups)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserUpdateConferenceContactGroups", request, typeof(ResUserUpdateConferenceContactGroups));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Dials the given participants into a conference through the Request API with user
        /// credentials, unlike RequestConferenceDailoutOut, which uses the live-view registration.
        /// </summary>
        public static ResConferenceDialout ConferenceDailout(string conferenceId, List<ConferenceParticipant> userList)
        {
            ReqConferenceDialout request = new ReqConferenceDialout()
            {
                LoginCode = userData.LoginId,
                PasswordMD5 = userData.Password,
                ConferenceId = conferenceId,
                Contacts = userList
            };

            try
            {
                SetDiagnosisInfo(request);

                ResConferenceDialout responce = (ResConferenceDialout)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceDialout", request, typeof(ResConferenceDialout));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        #endregion //User Conference Group Contact APIs

        #region User Setting change APIs

        /// <summary>
        /// Caller-built settings request; credentials are filled before the try, so a null userData
        /// throws to the caller.
        /// </summary>
        public static ResUserSetConferenceSettings UserSetPreferences(ReqUserSetConferenceSettings request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                SetDiagnosisInfo(request);

                ResUserSetConferenceSettings responce = (ResUserSetConferenceSettings)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserSetConferenceSettings", request, typeof(ResUserSetConferenceSettings));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// The request is authenticated with the currently stored password; userData.Password is
        /// not changed by this method, whatever the response.
        /// </summary>
        public static ResUserChangePassword ChangeUserPassword(ReqUserChangePassword request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                SetDiagnosisInfo(request);
                ResUserChangePassword responce = (ResUserChangePassword)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserChangePassword", request, typeof(ResUserChangePassword));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        #endregion //User Setting change APIs

        /// <summary>
        /// Unlike the other wrappers, every exception here, WebException included, gives null.
        /// </summary>
        public static ResUserGetConferenceContactGroups GetUserContactGroups(string userId)
        {
            ReqUserGetConferenceContactGroups request = new ReqUserGetConferenceContactGroups()
            {
                LoginCode = userData.LoginId,
                PasswordMD5 = userData.Password
            };

            try
            {
                SetDiagnosisInfo(request);

                ResUserGetConferenceContactGroups responce = (ResUserGetConferenceContactGroups)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetConferenceContactGroups", request, typeof(ResUserGetConferenceContactGroups));
                SetLastRequestDiagnosisDetail(request);
                return responce;
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Asks the server to generate new PINs for the conference named in the caller's request.
        /// </summary>
        public static ResConferenceGenerateNewPins ChangeConferencePin(ReqConferenceGenerateNewPins request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                SetDiagnosisInfo(request);

                ResConferenceGenerateNewPins responce = (ResConferenceGenerateNewPins)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceGenerateNewPins", request, typeof(ResConferenceGenerateNewPins));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        #region CDR APIs

        /// <summary>
        /// Date-range query for conference call records; the caller fills the range, and this
        /// method adds credentials and diagnosis stamps.
        /// </summary>
        public static ResUserGetConferenceCdrByDateRange GetConferenceCdrByDateRange(ReqUserGetConferenceCdrByDateRange request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                SetDiagnosisInfo(request);

                ResUserGetConferenceCdrByDateRange responce = (ResUserGetConferenceCdrByDateRange)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetConferenceCdrByDateRange", request, typeof(ResUserGetConferenceCdrByDateRange));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Same as GetConferenceRecordingCdrByDateRange pattern, returning recording records for
        /// the caller's date range.
        /// </summary>
        public static ResUserGetConferenceRecordingCdrByDateRange GetConferenceRecordingLog(ReqUserGetConferenceRecordingCdrByDateRange request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                SetDiagnosisInfo(request);

                ResUserGetConferenceRecordingCdrByDateRange responce = (ResUserGetConferenceRecordingCdrByDateRange)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetConferenceRecordingCdrByDateRange", request, typeof(ResUserGetConferenceRecordingCdrByDateRange));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Streams the recording into filePath through the MakeWebRequestZip overload that takes a
        /// path. Returns string.Empty on success or the exception text for non-network failures;
        /// Downloading relies on this contract to choose between firing the completion callback and
        /// deleting the file.
        /// </summary>
        public static string GetConferenceRecording(ReqConferenceRecordingGetMp3Raw request, string filePath)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                SetDiagnosisInfo(request);

                WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceRecordingGetMp3Raw", request, filePath);
                SetLastRequestDiagnosisDetail(request);

                return string.Empty;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return e.ToString();
            }
        }

        /// <summary>
        /// The PBX wrappers skip SetDiagnosisInfo and SetLastRequestDiagnosisDetail, so they
        /// neither carry nor update the last-request details.
        /// </summary>
        public static ResUserGetPbxCallCdrByDateRange GetPbxCallLog(ReqUserGetPbxCallCdrByDateRange request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                ResUserGetPbxCallCdrByDateRange responce = (ResUserGetPbxCallCdrByDateRange)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetPbxCallCdrByDateRange", request, typeof(ResUserGetPbxCallCdrByDateRange));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Same as GetPbxCallLog, listing call recordings for the caller's date range.
        /// </summary>
        public static ResUserGetPbxCallRecordingCdrByDateRange GetPbxCallRecordingLog(ReqUserGetPbxCallRecordingCdrByDateRange request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                ResUserGetPbxCallRecordingCdrByDateRange responce = (ResUserGetPbxCallRecordingCdrByDateRange)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetPbxCallRecordingCdrByDateRange", request, typeof(ResUserGetPbxCallRecordingCdrByDateRange));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Same empty-string-or-error-text contract as GetConferenceRecording, without diagnosis
        /// stamps.
        /// </summary>
        public static string GetPbxCallRecording(ReqPbxCallRecordingGetMp3Raw request, string filePath)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/PbxCallRecordingGetMp3Raw", request, filePath);

                return string.Empty;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return e.ToString();
            }
        }

        /// <summary>
        /// Same as GetPbxCallLog, listing voice mails for the caller's date range.
        /// </summary>
        public static ResUserGetPbxVoiceMailCdrByDateRange GetPbxVoiceMailLog(ReqUserGetPbxVoiceMailCdrByDateRange request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                ResUserGetPbxVoiceMailCdrByDateRange responce = (ResUserGetPbxVoiceMailCdrByDateRange)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetPbxVoiceMailCdrByDateRange", request, typeof(ResUserGetPbxVoiceMailCdrByDateRange));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Same empty-string-or-error-text contract as GetConferenceRecording; the file at filePath
        /// receives the voice mail.
        /// </summary>
        public static string GetPbxVoiceMail(ReqPbxVoiceMailGetMp3Raw request,string filePath)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;
            try
            {
                WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/PbxVoiceMailGetMp3Raw", request, filePath);

                return string.Empty;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return e.ToString();
            }
        }

        #endregion  //CDR APIs

        #region PBX APIs

        /// <summary>
        /// Reads the user's PBX settings; credentials are filled before the try, so a null userData
        /// throws to the caller.
        /// </summary>
        public static ResUserGetPbxSettings GetUserPbxSettings(ReqUserGetPbxSettings request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                ResUserGetPbxSettings responce = (ResUserGetPbxSettings)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetPbxSettings", request, typeof(ResUserGetPbxSettings));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Same PBX pattern: credentials from userData, no diagnosis stamps, WebException rethrown.
        /// </summary>
        public static ResUserGetACD GetUserACD(ReqUserGetACD request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                ResUserGetACD responce = (ResUserGetACD)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetACD", request, typeof(ResUserGetACD));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Same PBX pattern, returning the user's SIP details.
        /// </summary>
        public static ResUserGetSipDetail GetUserSipDetail(ReqUserGetSipDetail request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                ResUserGetSipDetail responce = (ResUserGetSipDetail)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetSipDetail", request, typeof(ResUserGetSipDetail));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Same PBX pattern, returning the user's PBX extension.
        /// </summary>
        public static ResUserGetPbxExtension GetUserPbxExtension(ReqUserGetPbxExtension request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                ResUserGetPbxExtension responce = (ResUserGetPbxExtension)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserGetPbxExtension", request, typeof(ResUserGetPbxExtension));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Same PBX pattern, sending the caller's settings to the server.
        /// </summary>
        public static ResUserSetPbxSettings SetUserPbxSettings(ReqUserSetPbxSettings request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                ResUserSetPbxSettings responce = (ResUserSetPbxSettings)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserSetPbxSettings", request, typeof(ResUserSetPbxSettings));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Same PBX pattern, asking the server to reset the PBX password.
        /// </summary>
        public static ResUserResetPbxPassword ResetUserPbxPassword(ReqUserResetPbxPassword request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                ResUserResetPbxPassword responce = (ResUserResetPbxPassword)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/UserResetPbxPassword", request, typeof(ResUserResetPbxPassword));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        #endregion //PBX APIs

        #region TinyUrl APIs

        /// <summary>
        /// Asks the server to create a short URL from the caller's request, with credentials and
        /// diagnosis stamps.
        /// </summary>
        public static ResCreateShortUrl RequestGetShortUrl(ReqCreateShortUrl request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                SetDiagnosisInfo(request);

                ResCreateShortUrl responce = (ResCreateShortUrl)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/CreateShortUrl", request, typeof(ResCreateShortUrl));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        #endregion // TinyUrl APIs

        #region DTMF Key PAD APIs

        /// <summary>
        /// Signed-in variant: DTMF profile for a conference the user owns, with stored credentials
        /// and diagnosis stamps.
        /// </summary>
        public static ResConferenceGetDtmfProfile RequestGetDtmfProfile(ReqConferenceGetDtmfProfile request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                SetDiagnosisInfo(request);

                ResConferenceGetDtmfProfile responce = (ResConferenceGetDtmfProfile)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceGetDtmfProfile", request, typeof(ResConferenceGetDtmfProfile));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Request conference email invite, just to send email
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public static ResConferenceEmailInvite RequestConferenceEmailInvite(ReqConferenceEmailInvite request)
        {
            request.LoginCode = userData.LoginId;
            request.PasswordMD5 = userData.Password;

            try
            {
                SetDiagnosisInfo(request);

                ResConferenceEmailInvite responce = (ResConferenceEmailInvite)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceEmailInvite", request, typeof(ResConferenceEmailInvite));
                SetLastRequestDiagnosisDetail(request);

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Overload by PIN: credentials are set to empty strings and AnonymousAuthToken is sent,
        /// without diagnosis stamps, so it does not depend on userData.
        /// </summary>
        public static ResConferenceGetDtmfProfileByPinAnonymous RequestGetDtmfProfile(string conferencePin)
        {
            ReqConferenceGetDtmfProfileByPinAnonymous request = new ReqConferenceGetDtmfProfileByPinAnonymous()
            {
                ConferencePin = conferencePin,
                LoginCode = string.Empty,
                PasswordMD5 = string.Empty,
                AnonymousAuthToken = AnonymousAuthToken
            };

            try
            {
                ResConferenceGetDtmfProfileByPinAnonymous responce = (ResConferenceGetDtmfProfileByPinAnonymous)WebRequestHelper.MakeWebRequestZip(ServerAddress + "/v11/Request/ConferenceGetDtmfProfileByPinAnonymous", request, typeof(ResConferenceGetDtmfProfileByPinAnonymous));


                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        #endregion //DTMF Key PAD APIs
       
       
        /// <summary>
        /// Replaces the list reference held by userDB and writes the database; returns false when
        /// no database exists yet or the write fails.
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
        /// Get audio profile categories
        /// </summary>
        /// <returns></returns>
        public static List<EnAudioProfile> GetAudioProfileList()
        {
            // Returns the list userDB holds, so changes made by the caller show in userDB at once
            // but reach disk only on the next UpdateDB.
            if (userDB != null)
            {
                return userDB.AudioProfile;
            }
            return null;
        }

        /// <summary>
        /// Get user local number
        /// </summary>
        /// <returns></returns>
        public static string GetUserLocalNumber()
        {
            // Empty string when no database exists; otherwise whatever UpdateUserLocalNumber last
            // stored.
            if (userDB != null)
            {
                return userDB.Phone;
            }

            return string.Empty;
        }

        /// <summary>
        /// Inserts or replaces by CalenderEventId and saves at once, returning UpdateDB's result;
        /// keying by that id keeps the rule LoadDB's expiry pruning depends on.
        /// </summary>
        public static bool AddCalendarEventExtraInfo(CalendarEventExtraInfo calEventExtraInfo)
        {
            if (userDB != null && calEventExtraInfo != null)
            {
                if (userDB.CalendarExtraInfoList.ContainsKey(calEventExtraInfo.CalenderEventId))
                {
                    userDB.CalendarExtraInfoList[calEventExtraInfo.CalenderEventId] = calEventExtraInfo;
                }
                else
                {
                    userDB.CalendarExtraInfoList.Add(calEventExtraInfo.CalenderEventId, calEventExtraInfo);
                }

                return userDB.UpdateDB();
            }
            return false;
        }
        /// <summary>
        /// Null when no database exists, the id is null or unknown; entries whose EndDateTime had
        /// passed at the last LoadDB are already gone.
        /// </summary>
        public static CalendarEventExtraInfo GetCalendarEventExtraInfo(String calenderId)
        {
            if (userDB != null && calenderId != null && userDB.CalendarExtraInfoList.ContainsKey(calenderId))
            {
                return userDB.CalendarExtraInfoList[calenderId];
            }

            return null;
        }

        /// <summary>
        /// Load anonymous user db
        /// </summary>
        public static void LoadAnonymousUserDb()
        {
            // LoadDB returns false both for a missing file and for a read failure; in either case
            // the reset fields, carrying AnonymousLoginId, are written back, so a missing
            // anonymous file is created with defaults. userDB must already exist.
            if (!userDB.LoadDB(AnonymousLoginId))
            {
                userDB.UpdateDB();
            }
        }

        /// <summary>
        /// Change the user local number
        /// </summary>
        /// <param name="phone">The phone number</param>
        /// <returns>true / false</returns>
        public static bool UpdateUserLocalNumber(string phone)
        {
            // A blank LoginId blocks the change, so the number is saved only for a database that
            // has a login id, such as one reset by LoadDB, which always carries the requested id.
            if (userDB != null && userDB.LoginId.Length > 0)
            {
                userDB.Phone = phone;
                return userDB.UpdateDB();
            }

            return false;
        }

        /// <summary>
        /// Get the user sync mobile contacts state
        /// </summary>
        /// <param name="loginId">The Login id</param>
        /// <param name="password">The Login password</param>
        /// <returns>true / false</returns>
        public static bool GetUserSyncMobileContacts(string loginId, string password)
        {
            // Answers only for the signed-in user: login id compared case-insensitively, password
            // compared exactly against the stored value. loginId must not be null, since it is
            // lower-cased.
            if (userDB == null || userData == null ||
                userDB.LoginId.ToLower() != loginId.ToLower() ||
                userData.Password != password)
            {
                return false;
            }

            return userDB.SyncMobileContacts;
        }

        /// <summary>
        /// Update the user sync mobile contacts
        /// </summary>
        /// <param name="loginId">The Login id</param>
        /// <param name="password">The Login password</param>
        /// <param name="syncValue">The value</param>
        /// <returns>true / false</returns>
        public static bool UpdateUserSyncMobileContacts(string loginId, string password, bool syncValue)
        {
            // Same identity check as GetUserSyncMobileContacts plus a non-empty LoginId; the new
            // flag is kept and saved, and UpdateDB's result is returned.
            if (userDB == null || userData == null ||
                userDB.LoginId.ToLower() != loginId.ToLower() ||
                userData.Password != password ||
                userDB.LoginId.Length < 1)
            {
                return false;
            }

            userDB.SyncMobileContacts = syncValue;
            return userDB.UpdateDB();
        }

        /// <summary>
        /// Returns the shared list itself; the lock only makes the caller wait for a merge in
        /// progress, not guard later use of the list.
        /// </summary>
        public static List<ConferenceParticipant> GetAllContacts()
        {
            lock (allContactsLock)
            {
                return allContacts;
            }
        }

        public static List<ConferenceParticipant> GetPhoneContacts()
        {
            lock (allContactsLock)
            {
                return phoneContacts;
            }
        }
        #region Write reading data

        /// <summary>
        /// Serializes any object to filePath, or to the default credentials file when filePath is
        /// null or white space; an existing file is deleted first, and failure returns false
        /// instead of throwing.
        /// </summary>
        public static bool WriteData(object data, string filePath = "")
        {
            try
            {
                if (string.IsNullOrWhiteSpace(filePath))
                {
                    filePath = OsSpecific.GetEnviromentPath(fileName);
                }
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                Stream SaveFileStream = File.Open(filePath, FileMode.Create);

                IFormatter formatter = new BinaryFormatter();
                formatter.Serialize(SaveFileStream, data);

                SaveFileStream.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Counterpart of WriteData: returns the deserialized object, or null when the file is
        /// missing or reading fails; callers cast the result to the type they expect.
        /// </summary>
        public static object ReadData(string filePath = "")
        {
            try
            {
                if (string.IsNullOrWhiteSpace(filePath))
                {
                    filePath = OsSpecific.GetEnviromentPath(fileName);
                }

                if (File.Exists(filePath))
                {
                    Stream openFileStream = File.Open(filePath, FileMode.Open);

                    IFormatter formatter = new BinaryFormatter();
                    var data = formatter.Deserialize(openFileStream);

                    openFileStream.Close();
                    return data;
                }
                else return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Delete login credentials
        /// </summary>
        public static void DeleteLoginCredentials()
        {
            // Blanks the in-memory credentials and writes them to the credentials file, so the
            // next IsAuthenticated finds no login and sends no request. userDB fields are reset in
            // memory only, its file is not rewritten, and userDB must be non-null.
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

        #endregion //Write reading data

        #region Recording handling
        /// <summary>
        /// One queued download; each Download method sets exactly one of the three request
        /// properties, and Downloading calls the endpoint for whichever is set.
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
        /// Download Complete Event
        /// </summary>
        /// <param name="id">The item id which was downloaded SuccessFully</param>
        public delegate void OnDownloadCompleteDlg(string id);

        /// <summary>
        /// File name of the persisted download queue, resolved through OsSpecific.GetEnviromentPath
        /// like the other stored files.
        /// </summary>
        private static string RecordingDbFileName = "Recordings";
        /// <summary>
        /// The recording downloading items list
        /// </summary>
        private static List<DownloadItem> DownloadItems;

        /// <summary>
        /// Guards DownloadItems and the completion delegate changes; held only for short list
        /// operations, never during a download itself.
        /// </summary>
        private static object downloadingLock = new object();

        /// <summary>
        /// Registration for Recording Downloading Successfull Event
        /// </summary>
        /// <param name="onDownloadCompliteCalBack"></param>
        /// <returns></returns>
        public static List<String> RegisterDownloadComplitionCallBack(OnDownloadCompleteDlg onDownloadCompliteCalBack)
        {
            // The returned ids include the item being downloaded right now, since Downloading
            // removes an item only after it finishes. DownloadItems must have been created by
            // LoadDownloadingRecords.
            List<String> ids = new List<string>();
            lock (downloadingLock)
            {
                onDownloadComplite += onDownloadCompliteCalBack;

                // An item with none of the three requests set contributes no id.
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
        /// Unregistrtion for Recording Downloading Successfull Event
        /// </summary>
        /// <param name="onDownloadCompliteCalBack"></param>
        /// <returns></returns>
        public static void UnRegisterDownloadComplitionCallBack(OnDownloadCompleteDlg onDownloadCompliteCalBack)
        {
            try
            {
                lock (downloadingLock)
                {
                    // Removing a delegate that was never added leaves the invocation list
                    // unchanged.
                    onDownloadComplite -= onDownloadCompliteCalBack;
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Download PBX VoiceMail
        /// </summary>
        /// <param name="filePath">The path where well be saved</param>
        /// <param name="reqVoiceMail">The Request Object</param>
        public static void DownloadPbxVoiceMail(string filePath, ReqPbxVoiceMailGetMp3Raw reqVoiceMail)
        {
            // Only queues the download: the file is written later on the worker thread, and
            // completion is reported only through the registered callback.
            DownloadItem item = new DownloadItem();
            item.FilePath = filePath;
            item.ReqVoiceMail = reqVoiceMail;
            StartDownload(item);

        }

        /// <summary>
        /// Download PBX Call Recording
        /// </summary>
        /// <param name="filePath">The path where well be saved</param>
        /// <param name="reqpbxCallRecording">The Request Object</param>
        public static void DownloadPbxCallRecording(string filePath, ReqPbxCallRecordingGetMp3Raw reqpbxCallRecording)
        {
            DownloadItem item = new DownloadItem();
            item.FilePath = filePath;
            item.ReqPbxCallRecording = reqpbxCallRecording;
            StartDownload(item);
        }

        /// <summary>
        /// Download Conference Recording
        /// </summary>
        /// <param name="filePath">The path where well be saved</param>
        /// <param name="reqConferenceRecording">The Request Object</param>
        public static void DownloadConferenceRecording(string filePath, ReqConferenceRecordingGetMp3Raw reqConferenceRecording)
        {
            DownloadItem item = new DownloadItem();
            item.FilePath = filePath;
            item.ReqConferenceRecording = reqConferenceRecording;
            StartDownload(item);
        }

        /// <summary>
        /// Download onDownloadComplite
        /// </summary>
        private static OnDownloadCompleteDlg onDownloadComplite;

        /// <summary>
        /// Add item to download and start downlod if nessery
        /// </summary>
        /// <param name="item">The download item</param>
        private static void StartDownload(DownloadItem item)
        {
            // A worker starts only when the queue was empty before this add, because a non-empty
            // queue means a worker is already looping and will reach the new item. Example: queue
            // empty, adding A starts a worker; adding B while A downloads only appends.
            bool startdownlod = false;
            lock (downloadingLock)
            {
                // The emptiness test and the add share one lock, so two concurrent callers cannot
                // both see an empty queue and start two workers.
                if (DownloadItems.Count == 0)
                {
                    startdownlod = true;
                }
                DownloadItems.Add(item);
            }
            if (startdownlod)
            {
                Thread thread = new Thread(() =>
                {
                    Downloading();
                });

                thread.Start();
            }

        }
        /// <summary>
        /// Iterator for all download requests
        /// </summary>
        private static void Downloading()
        {
            // Takes the queue head and leaves it in the list while downloading, so the queue stays
            // non-empty and StartDownload does not start a second worker. The loop ends when the
            // list is empty after a removal.
            while (true)
            {
                DownloadItem nextItem;
                lock (downloadingLock)
                {
                    if (DownloadItems.Count > 0)
                    {
                        nextItem = DownloadItems[0];
                    }
                    else
                    {
                        break;
                    }
                }

                String downloadResult = string.Empty;
                String reqId = string.Empty;
                try
                {
                // With one request per item only one of these branches runs; reqId is the id later
                // passed to the completion callback.
                if (nextItem.ReqConferenceRecording != null)
                {
                    reqId = nextItem.ReqConferenceRecording.RecordingId;
                    downloadResult = GetConferenceRecording(nextItem.ReqConferenceRecording, nextItem.FilePath);
                }
                if (nextItem.ReqPbxCallRecording != null)
                {
                    reqId = nextItem.ReqPbxCallRecording.CallRecordingId;
                    downloadResult = GetPbxCallRecording(nextItem.ReqPbxCallRecording, nextItem.FilePath);
                }
                if (nextItem.ReqVoiceMail != null)
                {
                    reqId = nextItem.ReqVoiceMail.VoiceMailId;
                    downloadResult = GetPbxVoiceMail(nextItem.ReqVoiceMail, nextItem.FilePath);
                }
                }
                catch (System.Net.WebException webE)
                {
                    // The Get methods rethrow network errors; turning them into text here sends
                    // them to the failure branch below.
                    downloadResult = webE.ToString();
                }
                try
                {
                    // A non-empty result means failure, and any partly written file is deleted; an
                    // empty result means success, and the callback gets the item's id. Exceptions
                    // from the delete or the callback are swallowed.
                    if (!string.IsNullOrWhiteSpace(downloadResult))
                    {
                        //delete the file;
                        if (File.Exists(nextItem.FilePath))
                        {
                            File.Delete(nextItem.FilePath);
                        }
                    }
                    else
                    {
                        if (onDownloadComplite != null)
                        {
                            onDownloadComplite(reqId);
                        }
                    }
                }
                catch
                {
                }

                lock (downloadingLock)
                {
                    // Removal, saving the queue and the emptiness test share downloadingLock with
                    // StartDownload's test, so an add that arrives after the queue empties starts
                    // its own worker after this one breaks.
                    DownloadItems.Remove(nextItem);
                    nextItem = null;
                    UpadateRecordingDB();
                    if (DownloadItems.Count == 0)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Restores the queue at start-up without resuming it: the files of items left from a
        /// previous run are deleted, and the list is emptied and saved. Any read failure also
        /// leaves an empty list, so DownloadItems is non-null after this returns.
        /// </summary>
        private static void LoadDownloadingRecords()
        {
            string filePath = OsSpecific.GetEnviromentPath(RecordingDbFileName);

            if (File.Exists(filePath))
            {
                try
                {
                    Stream openFileStream = File.Open(filePath, FileMode.Open);

                    IFormatter formatter = new BinaryFormatter();
                    DownloadItems = (List<DownloadItem>)formatter.Deserialize(openFileStream);

                    openFileStream.Close();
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
            UpadateRecordingDB();
        }

        /// <summary>
        /// Saves the whole queue, replacing the file; failures are ignored, so only the in-memory
        /// list reflects the queue in that case. Downloading calls it while holding
        /// downloadingLock.
        /// </summary>
        private static void UpadateRecordingDB()
        {
            try
            {
                string filePath = OsSpecific.GetEnviromentPath(RecordingDbFileName);

                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }

                Stream SaveFileStream = File.Open(filePath, FileMode.Create);

                IFormatter formatter = new BinaryFormatter();
                formatter.Serialize(SaveFileStream, DownloadItems);

                SaveFileStream.Close();
            }
            catch
            {
            }
        }

        #endregion //Recording handling

        #region Live view Section



        /// <summary>
        /// Base URL for live-view endpoints, rebuilt from the current ServerAddress on each read;
        /// Register copies it into requstUrl.
        /// </summary>
        private static string requstBaseUrl
        {
            get
            {
                return ServerAddress + "/v11/LiveView/Request/";
            }
        }

        /// <summary>
        /// The live view request url
        /// </summary>
        private static string requstUrl = string.Empty;

        /// <summary>
        /// Conference reggistration request
        /// </summary>
        private static ReqConfRegister registerRequest = null;

        /// <summary>
        ///  Conference Registration
        /// </summary>
        /// <param name="conferenceId">Conference to which to be registered</param>
        /// <param name="serverFailerHandler">The Server Failure Handler</param>
        /// <param name="notifiHandler">The Notification handler with tyep</param>
        /// <returns>Registration responce</returns>
        public static ResConfRegister Register(string conferenceId, Action<object> serverFailerHandler, Dictionary<Type, Action<object>> notifiHandler)
        {
            // Registers for a running conference with the stored credentials; on Code None or
            // AlreadyWorking it keeps the registration id and handlers and starts the poll thread.
            // requstUrl and serverFailerHandler are set before the request, so they stay set even
            // when registration fails. The response is returned whatever its Code; exceptions
            // other than WebException give null.
            ResConfRegister response = null;
            try
            {
                Console.WriteLine("Register Called at " + DateTime.Now);
                // Every other live-view method builds its URL from requstUrl, so Register must run
                // before them.
                DAL.requstUrl = requstBaseUrl;
                DAL.serverFailerHandler = serverFailerHandler;
                DAL.registerRequest = new ReqConfRegister();
                registerRequest.ConferenceId = conferenceId;
                registerRequest.Email = DAL.userData.LoginId;
                registerRequest.PasswordMD5 = DAL.userData.Password;
                response = (ResConfRegister)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfRegister", registerRequest, typeof(ResConfRegister));
                // AlreadyWorking is accepted like success, so registering again for a conference
                // already registered still starts polling with the returned id.
                if (response.Code == ResponseCode.None || response.Code == ResponseCode.AlreadyWorking)
                {
                    Console.WriteLine("Register Sucssess at " + DateTime.Now +"Reg id = " +response.RegistrationId );
                    DAL.registrationId = response.RegistrationId;
                    DAL.notificationHandler = notifiHandler;
                    // The id and handlers are stored before the poll thread starts, so the first
                    // poll already uses them.
                    StartPollThread();
                }
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                e = null;
            }

            return response;
        }

        /// <summary>
        /// Conference Unregistration
        /// </summary>
        /// <param name="registrationId">register id used during registration</param>
        /// <returns>UnRegistration Responce</returns>
        public static RespBaseV11 UnRegiser(string registrationId)
        {

            // Stops and waits for the poll thread before the unregister request, so no poll runs
            // while the registration is being removed. The handlers are dropped only when the
            // server answers None.
            try
            {
                StopPollThread();
                ReqConfUnRegister request = new ReqConfUnRegister()
                {
                    RegistrationId = registrationId
                };
                // The given id replaces the stored one, which later live-view calls will use.
                DAL.registrationId = registrationId;
                RespBaseV11 responce = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfUnRegister", request, typeof(RespBaseV11));
                if (responce.Code == ResponseCode.None)
                {
                    DAL.notificationHandler = null;
                }
                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Subscribe Conference
        /// </summary>
        /// <param name="registrationId">Registration Id</param>
        /// <returns>Ushbscribe Responce</returns>
        public static ResConfSubscribe SubscribeConference(string registrationId)
        {
            // Also makes registrationId the current one for all later live-view calls.
            try
            {
                ReqConfSubscribe request = new ReqConfSubscribe();
                request.RegistrationId = registrationId;
                DAL.registrationId = registrationId;
                ResConfSubscribe responce = (ResConfSubscribe)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfSubscribe", request, typeof(ResConfSubscribe));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Start The Pollling
        /// </summary>
        private static void StartPollThread()
        {
            // The stop flag is cleared before the thread starts, so the loop's first check lets it
            // run.
            DAL.doStopPollNotification = false;
            DAL.pollThread = new Thread(new ThreadStart(ProcessConferenceNotification));
            DAL.pollThread.Start();
        }
        /// <summary>
        /// Stop the Polling
        /// </summary>
        private static void StopPollThread()
        {
            // Join blocks the caller until the loop sees the flag, which can take one full poll
            // request plus the one-second sleep.
            if(DAL.pollThread!=null)
            {
                DAL.doStopPollNotification = true;
                DAL.pollThread.Join();
            }
       }

        /// <summary>
        /// Thread running ProcessConferenceNotification; null until the first successful Register.
        /// </summary>
        private static Thread pollThread = null;

        /// <summary>
        /// The Notification handler with tyep
        /// </summary>
        private static Dictionary<Type, Action<object>> notificationHandler = null;
        /// <summary>
        /// The Server Failure Handler
        /// </summary>
        private static Action<object> serverFailerHandler = null;
        /// <summary>
        /// To start or stop the polling
        /// </summary>
        private static bool doStopPollNotification = false;
        /// <summary>
        /// Registration id
        /// </summary>
        private static string registrationId = string.Empty;
        /// <summary>
        /// Continous runnig position to process the notification from conference
        /// </summary>
        private static void ProcessConferenceNotification()
        {
            // Polls about once per second until doStopPollNotification is set. A network error
            // sets the flag, passes the WebException to serverFailerHandler and exits; a null
            // response or any Code other than None passes an UnauthorizedAccessException and exits
            // without setting the flag.
            while (!DAL.doStopPollNotification)
            {
                ResConfPollNotifications responce;
                try
                {
                    responce = GetConferenceNotification();
                }
                catch (System.Net.WebException webE)
                {
                    //Conneciton gone stop polling
                    DAL.doStopPollNotification = true;
                    responce = null;
                    serverFailerHandler(webE);
                    break;
                }

                if (responce != null && responce.Code == ResponseCode.None)
                {
                    if (responce.Notifications != null && notificationHandler != null)
                    {
                        // Each notification's exact runtime type is the dictionary key; a type
                        // with no handler is skipped, and handlers run on the poll thread.
                        foreach (NotifBaseV11 notif in responce.Notifications)
                        {
                            if (notificationHandler.ContainsKey(notif.GetType()))
                            {
                                notificationHandler[notif.GetType()](notif);
                            }
                        }
                    }
                }

                else
                {
                    serverFailerHandler(new UnauthorizedAccessException());
                    return;
                }
                // The pause sets the polling rate: one request, then one second, so each cycle
                // lasts the request time plus one second.
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Sends the current registrationId; a non-network failure returns null, which the poll
        /// loop handles like a rejected poll.
        /// </summary>
        public static ResConfPollNotifications GetConferenceNotification()
        {
            try
            {
                Console.WriteLine("Sending ConfPollNotifications at " + DateTime.Now + "Reg id = " + registrationId);
                ReqConfPollNotifications request = new ReqConfPollNotifications();
                request.RegistrationId = DAL.registrationId;
                ResConfPollNotifications responce = (ResConfPollNotifications)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfPollNotifications", request, typeof(ResConfPollNotifications));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Live-view commands share one pattern: the current registrationId identifies the session,
        /// no user credentials are sent, and the base response carries the result Code.
        /// </summary>
        public static RespBaseV11 RequestConferenceRecordingStart()
        {
            try
            {
                ReqConfRecordStart request = new ReqConfRecordStart();
                request.RegistrationId = DAL.registrationId;
                RespBaseV11 responce = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfRecordStart", request, typeof(RespBaseV11));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Stops recording in the registered conference; same registration-only pattern as the
        /// start request.
        /// </summary>
        public static RespBaseV11 RequestConferenceRecordingStop()
        {
            try
            {
                ReqConfRecordStop request = new ReqConfRecordStop();
                request.RegistrationId = DAL.registrationId;
                RespBaseV11 responce = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfRecordStop", request, typeof(RespBaseV11));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Locks the registered conference through the live-view API.
        /// </summary>
        public static RespBaseV11 RequestConferenceLock()
        {
            try
            {
                var request = new ReqConfLock();
                request.RegistrationId = DAL.registrationId;
                var responce = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfLock", request, typeof(RespBaseV11));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Reverses RequestConferenceLock for the registered conference.
        /// </summary>
        public static RespBaseV11 RequestConferenceUnLock()
        {
            try
            {
                var request = new ReqConfUnLock();
                request.RegistrationId = DAL.registrationId;
                var responce = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfUnLock", request, typeof(RespBaseV11));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Mutes all participants of the registered conference in one request.
        /// </summary>
        public static RespBaseV11 RequestConferenceMuteAll()
        {
            try
            {
                ReqConfMuteAll request = new ReqConfMuteAll();
                request.RegistrationId = DAL.registrationId;
                RespBaseV11 responce = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfMuteAll", request, typeof(RespBaseV11));
                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Reverses RequestConferenceMuteAll in one request.
        /// </summary>
        public static RespBaseV11 RequestConferenceUnMuteAll()
        {
            try
            {
                ReqConfUnMuteAll request = new ReqConfUnMuteAll();
                request.RegistrationId = DAL.registrationId;
                RespBaseV11 responce = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfUnMuteAll", request, typeof(RespBaseV11));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Sends ConfClose for the registered conference; the poll thread is not stopped here.
        /// </summary>
        public static RespBaseV11 RequestConferenceStop()
        {
            try
            {
                ReqConfClose request = new ReqConfClose();
                request.RegistrationId = DAL.registrationId;
                RespBaseV11 responce = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfClose", request, typeof(RespBaseV11));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Puts all participants of the registered conference on hold in one request.
        /// </summary>
        public static RespBaseV11 RequestConferenceHoldAll()
        {
            try
            {
                ReqConfHoldAll request = new ReqConfHoldAll();
                request.RegistrationId = DAL.registrationId;
                RespBaseV11 responce = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfHoldAll", request, typeof(RespBaseV11));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Reverses RequestConferenceHoldAll in one request.
        /// </summary>
        public static RespBaseV11 RequestConferenceUnHoldAll()
        {
            try
            {
                ReqConfUnHoldAll request = new ReqConfUnHoldAll();
                request.RegistrationId = DAL.registrationId;
                RespBaseV11 responce = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfUnHoldAll", request, typeof(RespBaseV11));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// callId picks the participant within the registered conference; the same holds for the
        /// other participant requests below.
        /// </summary>
        public static RespBaseV11 RequestPaticipantMute(string callId)
        {
            try
            {
                ReqConfMuteParticipant request = new ReqConfMuteParticipant();
                request.RegistrationId = DAL.registrationId;
                request.CallId = callId;
                RespBaseV11 response = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfMuteParticipant", request, typeof(RespBaseV11));
                return response;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Reverses RequestPaticipantMute for the participant named by callId.
        /// </summary>
        public static RespBaseV11 RequestPaticipantUnMute(string callId)
        {
            try
            {
                ReqConfUnMuteParticipant request = new ReqConfUnMuteParticipant();
                request.RegistrationId = DAL.registrationId;
                request.CallId = callId;
                RespBaseV11 response = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfUnMuteParticipant", request, typeof(RespBaseV11));
                return response;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Switches lecture mode on for the registered conference.
        /// </summary>
        public static RespBaseV11 RequestLectureModeStart()
        {
            try
            {
                ReqConfLectureModeOn request = new ReqConfLectureModeOn();
                request.RegistrationId = DAL.registrationId;
                RespBaseV11 response = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfLectureModeOn", request, typeof(RespBaseV11));
                return response;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Switches lecture mode off for the registered conference.
        /// </summary>
        public static RespBaseV11 RequestLectureModeStop()
        {
            try
            {
                ReqConfLectureModeOff request = new ReqConfLectureModeOff();
                request.RegistrationId = DAL.registrationId;
                RespBaseV11 response = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfLectureModeOff", request, typeof(RespBaseV11));
                return response;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Puts the participant named by callId on hold.
        /// </summary>
        public static RespBaseV11 RequestPaticipantHold(string callId)
        {
            try
            {
                ReqConfHoldParticipant request = new ReqConfHoldParticipant();
                request.RegistrationId = DAL.registrationId;
                request.CallId = callId;
                RespBaseV11 response = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfHoldParticipant", request, typeof(RespBaseV11));
                return response;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Reverses RequestPaticipantHold for the participant named by callId.
        /// </summary>
        public static RespBaseV11 RequestPaticipantUnHold(string callId)
        {
            try
            {
                ReqConfUnHoldParticipant request = new ReqConfUnHoldParticipant();
                request.RegistrationId = DAL.registrationId;
                request.CallId = callId;
                RespBaseV11 response = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfUnHoldParticipant", request, typeof(RespBaseV11));
                return response;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Drops the participant named by callId from the registered conference.
        /// </summary>
        public static RespBaseV11 RequestPaticipantDrop(string callId)
        {
            try
            {
                ReqConfDropParticipant request = new ReqConfDropParticipant();
                request.RegistrationId = DAL.registrationId;
                request.CallId = callId;
                RespBaseV11 response = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfDropParticipant", request, typeof(RespBaseV11));
                return response;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Sends the participant's current details from parti with only Name replaced, so the
        /// server receives a full record rather than just the new name; a null parti throws inside
        /// the try and gives null.
        /// </summary>
        public static RespBaseV11 RequestPaticipantRename(string callId, ConferenceLiveParticipant parti,string name)
        {
            try
            {
                ReqConfSetParticipantDetails request = new ReqConfSetParticipantDetails();
                request.RegistrationId = DAL.registrationId;
                request.CallId = callId;
                request.Name = name;
                request.Address = parti.Address;
                request.City = parti.City;
                request.Country = parti.Country;
                request.Custom1 = parti.Custom1;
                request.Custom2 = parti.Custom2;
                request.Department = parti.Department;
                request.Email = parti.Email;
                request.EmployeeId = parti.EmployeeId;
                request.Fax = parti.Fax;
                request.Organization = parti.Organization;
                request.Phone = parti.Phone;
                request.PhoneExtn = parti.PhoneExtn;
                request.StateCounty = parti.StateCounty;
                RespBaseV11 response = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfSetParticipantDetails", request, typeof(RespBaseV11));
                return response;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Asks for operator assistance for the participant named by callId.
        /// </summary>
        public static RespBaseV11 RequestPaticipantOpratorAssistence(string callId)
        {
            try
            {
                ReqConfOperatorAssistance request = new ReqConfOperatorAssistance();
                request.RegistrationId = DAL.registrationId;
                request.CallId = callId;
                RespBaseV11 response = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfOperatorAssistance", request, typeof(RespBaseV11));
                return response;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Caller-built settings request; only registrationId is filled in here.
        /// </summary>
        public static RespBaseV11 RequestRunningConferenceSettingChange(ReqConfSettingsEdit request)
        {
            try
            {
                request.RegistrationId = DAL.registrationId;
                RespBaseV11 response = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfSettingsEdit", request, typeof(RespBaseV11));
                return response;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Reads the settings of the registered running conference.
        /// </summary>
        public static ResConfSettingsGet RequestRunningConferenceSettingGet()
        {
            try
            {
                ReqConfSettingsGet request = new ReqConfSettingsGet();
                request.RegistrationId = DAL.registrationId;
                ResConfSettingsGet response = (ResConfSettingsGet)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfSettingsGet", request, typeof(ResConfSettingsGet));
                return response;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        /// <summary>
        /// Opens the participant gate of the registered conference.
        /// </summary>
        public static RespBaseV11 RequestConferenceParticipantGateOpen()
        {
            try
            {
                ReqConfOpenParticipantGate request = new ReqConfOpenParticipantGate();
                request.RegistrationId = DAL.registrationId;
                RespBaseV11 response = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfOpenParticipantGate", request, typeof(RespBaseV11));
                return response;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }

        /// <summary>
        /// Live-view dial-out identified by the registration, not by conference id and credentials
        /// as in ConferenceDailout.
        /// </summary>
        public static RespBaseV11 RequestConferenceDailoutOut(List<ConferenceParticipant> contacts)
        {
            try
            {
                ReqConfDialout request = new ReqConfDialout();
                request.RegistrationId = DAL.registrationId;
                request.Contacts = contacts;
                RespBaseV11 responce = (RespBaseV11)WebRequestHelper.MakeWebRequestZip(DAL.requstUrl + "ConfDialout", request, typeof(RespBaseV11));

                return responce;
            }
            catch (Exception e)
            {
                if (e.GetType() == typeof(System.Net.WebException))
                {
                    throw e;
                }
                return null;
            }
        }
        #endregion
    }
}
